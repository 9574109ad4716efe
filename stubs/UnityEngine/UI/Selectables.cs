// Part of the stand-in of the game engine's UI kit: controls (Selectable, Button, Toggle, Slider, Scrollbar, ScrollRect, InputField, Dropdown).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color selectedColor;
		public Color disabledColor;
		public float colorMultiplier;
		public float fadeDuration;

		public static ColorBlock defaultColorBlock
		{
			get
			{
				// Every state is white here, while Unity's default greys the highlighted, pressed
				// and disabled states and makes the disabled one partly transparent.
				return new ColorBlock
				{
					normalColor = Color.white,
					highlightedColor = Color.white,
					pressedColor = Color.white,
					selectedColor = Color.white,
					disabledColor = Color.white,
					colorMultiplier = 1f,
					fadeDuration = 0.1f,
				};
			}
		}
	}

	/// <summary>
	/// Base of the UI controls: interactable state (with the CanvasGroups above) and colours.
	/// </summary>
	public class Selectable : UIBehaviour
	{
		#region Fields
		[SerializeField]
		private bool m_Interactable = true;
		[SerializeField]
		private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField]
		private Graphic m_TargetGraphic;
		#endregion

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		/// <summary>
		/// Only stored: Unity tints targetGraphic with these colours as the state changes, which
		/// nothing here does.
		/// </summary>
		public ColorBlock colors
		{
			get { return m_Colors; }
			set { m_Colors = value; }
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		/// <summary>
		/// Interactable, and not switched off by a CanvasGroup above it.
		/// </summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
			{
				return false;
			}
			for (Transform lParent = transform; lParent != null; lParent = lParent.parent)
			{
				CanvasGroup lGroup = lParent.GetComponent<CanvasGroup>();
				if (lGroup != null && lGroup.enabled)
				{
					if (!lGroup.interactable)
					{
						return false;
					}
					if (lGroup.ignoreParentGroups)
					{
						break;
					}
				}
			}
			return true;
		}

		public virtual void Select()
		{
			if (EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}
		}
	}

	/// <summary>
	/// A button: a click (from the host) calls onClick when active and interactable.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// eventData is ignored, so a click with any pointer button invokes onClick; Unity's
			// Button answers only the left button.
			if (IsActive() && IsInteractable())
			{
				m_OnClick.Invoke();
			}
		}
	}

	/// <summary>
	/// A toggle: setting isOn raises onValueChanged and, in a group, switches the others off.
	/// </summary>
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		#region Fields
		[SerializeField]
		private bool m_IsOn;
		[SerializeField]
		private ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();
		public Graphic graphic;
		#endregion

		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		public ToggleGroup group
		{
			get { return m_Group; }
			set { m_Group = value; }
		}

		public void SetIsOnWithoutNotify(bool value)
		{
			Set(value, false);
		}

		private void Set(bool aValue, bool aNotify)
		{
			if (m_IsOn == aValue)
			{
				return;
			}
			if (!aValue && m_Group != null && !m_Group.allowSwitchOff && m_Group.IsOnlyOn(this))
			{
				return;
			}
			// graphic is never touched, where Unity fades it in or out as isOn changes.
			m_IsOn = aValue;
			if (aValue && m_Group != null)
			{
				m_Group.NotifyToggleOn(this, aNotify);
			}
			if (aNotify)
			{
				onValueChanged.Invoke(m_IsOn);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// As in Button, the pointer button is not checked here, unlike Unity, which flips the
			// toggle only on a left click.
			if (IsActive() && IsInteractable())
			{
				isOn = !isOn;
			}
		}
	}

	/// <summary>
	/// Group of toggles where at most one is on.
	/// </summary>
	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;

		private IEnumerable<Toggle> Members()
		{
			// Members are found by scanning for Toggles whose group is this one; Unity's group
			// instead keeps a list that toggles join through their group setter.
			foreach (Toggle lToggle in FindObjectsOfType<Toggle>())
			{
				if (lToggle.group == this)
				{
					yield return lToggle;
				}
			}
		}

		internal bool IsOnlyOn(Toggle aToggle)
		{
			foreach (Toggle lToggle in Members())
			{
				if (lToggle != aToggle && lToggle.isOn)
				{
					return false;
				}
			}
			return true;
		}

		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			foreach (Toggle lToggle in Members())
			{
				if (lToggle != toggle && lToggle.isOn)
				{
					if (sendCallback)
					{
						lToggle.isOn = false;
					}
					else
					{
						lToggle.SetIsOnWithoutNotify(false);
					}
				}
			}
		}

		public bool AnyTogglesOn()
		{
			foreach (Toggle lToggle in Members())
			{
				if (lToggle.isOn)
				{
					return true;
				}
			}
			return false;
		}

		public void SetAllTogglesOff(bool sendCallback = true)
		{
			bool lAllow = allowSwitchOff;
			allowSwitchOff = true;
			foreach (Toggle lToggle in Members())
			{
				if (sendCallback)
				{
					lToggle.isOn = false;
				}
				else
				{
					lToggle.SetIsOnWithoutNotify(false);
				}
			}
			allowSwitchOff = lAllow;
		}
	}

	/// <summary>
	/// A slider: value is clamped (and rounded for whole numbers); a change raises onValueChanged.
	/// </summary>
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		#region Fields
		[SerializeField]
		private float m_MinValue;
		[SerializeField]
		private float m_MaxValue = 1f;
		[SerializeField]
		private bool m_WholeNumbers;
		[SerializeField]
		private float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();
		#endregion

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; Set(m_Value, true); }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; Set(m_Value, true); }
		}

		public bool wholeNumbers
		{
			get { return m_WholeNumbers; }
			set { m_WholeNumbers = value; Set(m_Value, true); }
		}

		public virtual float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value, true); }
		}

		public float normalizedValue
		{
			get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		public virtual void SetValueWithoutNotify(float input)
		{
			Set(input, false);
		}

		private void Set(float aInput, bool aNotify)
		{
			float lNew = Mathf.Clamp(aInput, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers)
			{
				lNew = Mathf.Round(lNew);
			}
			if (m_Value == lNew)
			{
				return;
			}
			m_Value = lNew;
			if (aNotify)
			{
				onValueChanged.Invoke(lNew);
			}
		}
	}

	/// <summary>
	/// A scrollbar: value in 0..1; a change raises onValueChanged.
	/// </summary>
	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float> { }

		#region Fields
		[SerializeField]
		private float m_Value;
		[SerializeField]
		private float m_Size = 0.2f;
		public ScrollEvent onValueChanged = new ScrollEvent();
		#endregion

		public float value
		{
			// Returned as stored: Unity's Scrollbar rounds the value to numberOfSteps positions
			// when that is above 1, which this stub ignores.
			get { return m_Value; }
			set
			{
				float lNew = Mathf.Clamp01(value);
				if (m_Value != lNew)
				{
					m_Value = lNew;
					onValueChanged.Invoke(lNew);
				}
			}
		}

		public float size
		{
			get { return m_Size; }
			set { m_Size = Mathf.Clamp01(value); }
		}

		public int numberOfSteps { get; set; }
	}

	/// <summary>
	/// A scroll view: keeps its normalized position (shown on its scrollbars); no movement.
	/// </summary>
	public class ScrollRect : UIBehaviour
	{
		public enum MovementType
		{
			Unrestricted,
			Elastic,
			Clamped,
		}

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		#region Fields
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f;
		public bool inertia = true;
		public float decelerationRate = 0.135f;
		public float scrollSensitivity = 1f;
		public Scrollbar horizontalScrollbar;
		public Scrollbar verticalScrollbar;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		[SerializeField]
		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
		#endregion

		public Vector2 velocity { get; set; }

		/// <summary>
		/// Stored and returned as set; Unity derives it from where the content sits in the viewport
		/// and raises onValueChanged when the content moves.
		/// </summary>
		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set
			{
				if (m_NormalizedPosition == value)
				{
					return;
				}
				m_NormalizedPosition = value;
				if (horizontalScrollbar != null)
				{
					horizontalScrollbar.value = value.x;
				}
				if (verticalScrollbar != null)
				{
					verticalScrollbar.value = value.y;
				}
				onValueChanged.Invoke(value);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
		}

		public void StopMovement()
		{
			velocity = Vector2.zero;
		}
	}

	/// <summary>
	/// What InputField and TextMeshPro's TMP_InputField share: the text (cut to characterLimit,
	/// shown on the text component, a change raising onValueChanged), focus, caret and the end of
	/// an edit, which the host raises with EndEdit.
	/// </summary>
	public abstract class InputFieldBase : Selectable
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

		#region Fields
		[SerializeField]
		private string m_Text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit = new SubmitEvent();
		public Graphic placeholder;
		public int characterLimit;
		public ContentType contentType;
		private bool m_Focused;
		#endregion

		/// <summary>Shows the new text on the field's text component, if it has one.</summary>
		protected abstract void ShowText(string aText);

		public string text
		{
			get { return m_Text; }
			set
			{
				// contentType is not applied: Unity's field drops characters its content type
				// rejects, such as letters in an IntegerNumber field, while this only cuts to
				// characterLimit.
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
				ShowText(lNew);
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
			// Focus comes at once here; Unity's field takes it on its next update.
			m_Focused = true;
		}

		public void DeactivateInputField()
		{
			m_Focused = false;
		}

		public void MoveTextEnd(bool shift)
		{
			// shift is ignored: Unity, given true, extends the selection to the end instead of
			// only moving the caret.
			caretPosition = m_Text.Length;
		}

		public void MoveTextStart(bool shift)
		{
			caretPosition = 0;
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

	/// <summary>
	/// A text input on a UI text.
	/// </summary>
	public class InputField : InputFieldBase
	{
		public Text textComponent;

		protected override void ShowText(string aText)
		{
			if (textComponent != null)
			{
				textComponent.text = aText;
			}
		}
	}

	/// <summary>
	/// A drop-down list: options and the chosen index; a change raises onValueChanged.
	/// </summary>
	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public string text;
			public Sprite image;

			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(Sprite image) { this.image = image; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		#region Fields
		[SerializeField]
		private List<OptionData> m_Options = new List<OptionData>();
		[SerializeField]
		private int m_Value;
		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		#endregion

		public List<OptionData> options
		{
			get { return m_Options; }
			set { m_Options = value; RefreshShownValue(); }
		}

		public int value
		{
			get { return m_Value; }
			set
			{
				int lNew = Mathf.Clamp(value, 0, Mathf.Max(0, m_Options.Count - 1));
				if (m_Value == lNew)
				{
					return;
				}
				m_Value = lNew;
				RefreshShownValue();
				onValueChanged.Invoke(lNew);
			}
		}

		public void RefreshShownValue()
		{
			if (captionText != null)
			{
				captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
			}
		}

		public void AddOptions(List<string> options)
		{
			foreach (string lOption in options)
			{
				m_Options.Add(new OptionData(lOption));
			}
			RefreshShownValue();
		}

		public void ClearOptions()
		{
			m_Options.Clear();
			m_Value = 0;
			RefreshShownValue();
		}
	}
}
