// Part of the stand-in of the game engine: the immediate-mode GUI (OnGUI) and the on-screen keyboard; nothing is drawn.
using System;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress,
	}

	/// <summary>
	/// The on-screen keyboard: none on this machine.
	/// </summary>
	public class TouchScreenKeyboard
	{
		public string text { get; set; }

		public static bool isSupported
		{
			get { return false; }
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return new TouchScreenKeyboard { text = text };
		}
	}
}
