// Stand-in of the UniGif GIF decoder: the engine stand-in's texture keeps the image bytes, so the
// "first frame" is a texture loaded from the whole GIF.
using UnityEngine;

public static class UniGif
{
	public class GifTexture
	{
		public Texture2D m_texture2d;
		public float m_delaySec;

		public GifTexture(Texture2D aTexture, float aDelaySec)
		{
			m_texture2d = aTexture;
			m_delaySec = aDelaySec;
		}
	}

	/// <summary>The GIF's first frame as a texture with the filter and wrap modes asked for.</summary>
	public static GifTexture GetTextureList(byte[] bytes, FilterMode filterMode = FilterMode.Bilinear, TextureWrapMode wrapMode = TextureWrapMode.Clamp, bool debugLog = false)
	{
		Texture2D lTexture = new Texture2D(2, 2);
		lTexture.LoadImage(bytes);
		lTexture.filterMode = filterMode;
		lTexture.wrapMode = wrapMode;
		return new GifTexture(lTexture, 0.1f);
	}
}
