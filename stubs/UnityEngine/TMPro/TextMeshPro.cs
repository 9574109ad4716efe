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
	/// TextMeshPro's text input: setting text raises onValueChanged; the host ends an edit with EndEdit.
	/// </summary>
	public class TMP_InputField : Selectable
	{
		public enum ContentType
		{
			Standard,
			Autocorrected,
			IntegerNumber,
			DecimalNumber,
			Alphanumeric,
			Name,
			EmailAddress,
			Password,
			Pin,
			Custom,
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[Serializable]
		public class SelectionEvent : UnityEvent<string> { }

		#region Fields
		[SerializeField]
		protected string m_Text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public SubmitEvent onSubmit = new SubmitEvent();
		public SelectionEvent onSelect = new SelectionEvent();
		public SelectionEvent onDeselect = new SelectionEvent();
		public TMP_Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		public ContentType contentType;
		public TouchScreenKeyboardType keyboardType;
		private bool m_Focused;
		#endregion

		public string text
		{
			get { return m_Text; }
			set
			{
				string lNew = value ?? "";
				if (characterLimit > 0 && lNew.Length > characterLimit)
				{
					lNew = lNew.Substring(0, characterLimit);
				}
				if (m_Text == lNew)
				{
					return;
				}
				m_Text = lNew;
				if (textComponent != null)
				{
					textComponent.text = lNew;
				}
				onValueChanged.Invoke(lNew);
			}
		}

		public bool isFocused
		{
			get { return m_Focused; }
		}

		public int caretPosition { get; set; }

		public void ActivateInputField()
		{
			m_Focused = true;
		}

		public void DeactivateInputField()
		{
			m_Focused = false;
		}

		public void MoveTextEnd(bool shift)
		{
			caretPosition = m_Text.Length;
		}

		/// <summary>
		/// Host-facing: ends the edit as leaving the field would, raising onEndEdit.
		/// </summary>
		public void EndEdit()
		{
			m_Focused = false;
			onEndEdit.Invoke(m_Text);
		}
	}
}
