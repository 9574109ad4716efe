// Part of the stand-in of the game engine: ColorUtility (colours as HTML hex strings).
namespace UnityEngine
{
	public static class ColorUtility
	{
		/// <summary>
		/// The colour as "RRGGBBAA" in upper-case hex, as rich-text colour tags take it.
		/// </summary>
		public static string ToHtmlStringRGBA(Color color)
		{
			return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2") + ToByte(color.a).ToString("X2");
		}

		public static string ToHtmlStringRGB(Color color)
		{
			return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
		}

		private static byte ToByte(float aValue)
		{
			return (byte)Mathf.Clamp(Mathf.RoundToInt(aValue * 255f), 0, 255);
		}
	}
}
