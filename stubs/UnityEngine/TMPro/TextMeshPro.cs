// Part of the stand-in of TextMeshPro (the engine's text kit): texts keep their text so the host can show it; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257,
		Top = 258,
		TopRight = 260,
		Left = 513,
		Center = 514,
		Right = 516,
		BottomLeft = 1025,
		Bottom = 1026,
		BottomRight = 1028,
	}

	[Flags]
	public enum FontStyles
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		LowerCase = 8,
		UpperCase = 16,
	}

	public class TMP_FontAsset : ScriptableObject
	{
	}

	/// <summary>
	/// Base of TextMeshPro's texts: keeps the text and its look.
	/// </summary>
	public class TMP_Text : MaskableGraphic
	{
		[SerializeField]
		protected string m_text = "";

		public virtual string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public TMP_FontAsset font { get; set; }
		public float fontSize { get; set; } = 36f;
		public FontStyles fontStyle { get; set; }
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public bool enableAutoSizing { get; set; }
		public bool richText { get; set; } = true;
		public bool enableWordWrapping { get; set; } = true;
		public int maxVisibleCharacters { get; set; } = 99999;
		public float preferredWidth { get { return 0f; } }
		public float preferredHeight { get { return 0f; } }

		public void SetText(string sourceText)
		{
			text = sourceText;
		}

		public void ForceMeshUpdate() { }
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
	}

	/// <summary>
	/// TextMeshPro's text input on a TextMeshPro text.
	/// </summary>
	public class TMP_InputField : InputFieldBase
	{
		[Serializable]
		public class SelectionEvent : UnityEvent<string> { }

		public SubmitEvent onSubmit = new SubmitEvent();
		public SelectionEvent onSelect = new SelectionEvent();
		public SelectionEvent onDeselect = new SelectionEvent();
		public TMP_Text textComponent;
		public TouchScreenKeyboardType keyboardType;

		protected override void ShowText(string aText)
		{
			if (textComponent != null)
			{
				textComponent.text = aText;
			}
		}
	}
}
