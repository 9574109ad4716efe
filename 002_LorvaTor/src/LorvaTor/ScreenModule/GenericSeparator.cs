/*
 * Defines popup content data (presets, text terms, default-button flags and extra buttons) and the
 * GenericPopup screen that displays it. A static Show asks the ScreenManager for the GenericPopup
 * screen, wires the four default buttons to caller callbacks, sets the image, and then calls
 * SetData. SetData either looks up a preset by enum and fills in its title, message and
 * extra-button callbacks, or takes a GenericPopupData directly. It then localizes the text,
 * toggles the default buttons and builds one prefab instance per extra button. Each button
 * listener runs its callback and then Close, which either plays a close animation or hides the
 * screen through ScreenManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor.Localization;
using TMPro;

namespace LorvaTor.ScreenModule
{

    /// <summary>
    /// Pairs a preset enum value with its popup content; GenericPopup.FindPreset returns the first
    /// entry whose Preset matches.
    /// </summary>
    [System.Serializable]
    public class GenericPopupPresetData
    {
        public EGenericPopupPreset Preset;
        public GenericPopupData PopupData;
    }

    [Serializable]
    public class GenericPopupData
    {
        /// <summary>
        /// One prefab button is created for each entry when the data is applied; the preset
        /// overload of SetData assigns extra callbacks to these entries by index.
        /// </summary>
        public List<GenericPopupButton> GenericButtonList;

        /// <summary>
        /// Each flag sets whether the matching default button on the popup is active.
        /// </summary>
        public bool UseDefaultCloseButton;
        public bool UseDefaultYesButton;
        public bool UseDefaultNoButton;
        public bool UseDefaultOkButton;

        /// <summary>
        /// Passed through LocalizationInterface.GetLocalizedText before display; the preset
        /// overload of SetData overwrites both terms with the caller's title and message.
        /// </summary>
        public string TitleLocalizationTerm = string.Empty;
        public string MessageLocalizationTerm = string.Empty;

        /// <summary>
        /// Written to the button container's LayoutElement.preferredHeight.
        /// </summary>
        public float GenericButtonPanelHeight = 200;

        
    }
    [Serializable]
    public class GenericPopupButton
    {
        public string Text = string.Empty;
        public Action Callback = null;

        /// <summary>
        /// Applied as the instantiated button's anchorMin and anchorMax with zero offset and size,
        /// so the button fills this fraction of the container; for example (0,0) to (0.5,1) covers
        /// the left half.
        /// </summary>
        public Vector2 MinAnchors;
        public Vector2 MaxAnchors;

        public bool CloseOnClick;
    }


    public class GenericPopup : BaseScreen
    {
        /// <summary>
        /// Hidden in the inspector and searched in order by FindPreset.
        /// </summary>
        [HideInInspector]
        public List<GenericPopupPresetData> PresetData;
        public Image Image;
        public GameObject ImagePanel;
        public GameObject TitleSeparator;
        [Header("Text Related")]
        public TextMeshProUGUI Title;
        public TextMeshProUGUI Message;
        [Header("Buttons")]
        public Transform GenericButtonsContainer;
        public LayoutElement GenericButtonsContainerLayoutElement;
        public GameObject GenericButtonPrefab;
        [SerializeField]
        private GameObject DefaultCloseButton;
        [SerializeField]
        private GameObject DefaultYesButton;
        [SerializeField]
        private GameObject DefaultNoButton;
        [SerializeField]
        private GameObject DefaultOkButton;

        [Header("Animator")]
        [SerializeField]
        private Animator m_Animator;
        /// <summary>
        /// Animator trigger name fired by Close when m_HasExitButton is set and an animator is
        /// assigned.
        /// </summary>
        [SerializeField]
        private string CloseTrigger;
        /// <summary>
        /// Made non-interactable when the close animation starts, so its buttons cannot be pressed
        /// while it plays.
        /// </summary>
        [SerializeField]
        private CanvasGroup m_CanvasGroupButtons;
        [SerializeField]
        private bool m_HasExitButton = false;

        #region OverloadMethods

        #region DefaultButtonCallback
        /// <summary>
        /// Finds the Button on the object or, failing that, in its children, and does nothing if
        /// there is none. Existing listeners are removed first, so each call replaces the button's
        /// behaviour rather than adding to it. The new listener runs the callback if there is one,
        /// logs any exception it throws, and then always calls Close, so a null or failing callback
        /// still closes the popup.
        /// </summary>
        public void SetButtonCallback(GameObject aButton, Action aCallback)
        {
            var button = aButton.GetComponent<Button>();
            if (button == null)
            {
                button = aButton.GetComponentInChildren<Button>();
                if (button == null)
                {
                    return;
                }
            }
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                if (aCallback != null)
				{
					try
					{
						aCallback();
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				}
                Close();
            });
        }
        public void SetCloseButtonCallback(Action aOnCloseCallback)
        {
            SetButtonCallback(DefaultCloseButton, aOnCloseCallback);
        }
        public void SetYesButtonCallback(Action aOnYesButtonCallback)
        {
            SetButtonCallback(DefaultYesButton, aOnYesButtonCallback);
        }
        public void SetNoButtonCallback(Action aOnNoButtonCallback)
        {
            SetButtonCallback(DefaultNoButton, aOnNoButtonCallback);
        }
        public void SetOkButtonCallback(Action aOnOkButtonCallback)
        {
            SetButtonCallback(DefaultOkButton, aOnOkButtonCallback);
        }
        #endregion

        /// <summary>
        /// Does nothing when Image is unassigned; otherwise the image panel is shown only for a
        /// non-null sprite.
        /// </summary>
        public void SetImage(Sprite aSprite)
        {
            if(Image != null)
            {
                ImagePanel.SetActive(aSprite != null);
                Image.sprite = aSprite;
            }
        }
        #region ShowMethods
        /// <summary>
        /// A null aPopupInfo is replaced by a default GenericPopupInfo, and the title is passed as
        /// an empty string. Default-button callbacks are wired before SetData, which then decides
        /// which of those buttons are active.
        /// </summary>
        public static void Show(EGenericPopupPreset aPreset, string aMessage, GenericPopupInfo aPopupInfo = null)
        {
            if (aPopupInfo == null)
            {
                aPopupInfo = new GenericPopupInfo();
            }

            GenericPopup screen = (MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.GenericPopup, string.Empty, null) as GenericPopup);

            screen.SetCloseButtonCallback(aPopupInfo.CloseButtonCallback);
            screen.SetYesButtonCallback(aPopupInfo.YesButtonCallback);
            screen.SetNoButtonCallback(aPopupInfo.NoButtonCallback);
            screen.SetOkButtonCallback(aPopupInfo.OkButtonCallback);

            screen.SetImage(aPopupInfo.Sprite);

            screen.SetData(aPreset, string.Empty, aMessage, aPopupInfo.ExtraButtonCallbacks);
        }
        /// <summary>
        /// Same flow as the overload above but with a caller title; here aPopupInfo is read without
        /// a null check.
        /// </summary>
        public static void Show(EGenericPopupPreset aPreset, string aTitle, string aMessage, GenericPopupInfo aPopupInfo)
        {
            GenericPopup screen = (MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.GenericPopup, string.Empty, null) as GenericPopup);
            screen.SetCloseButtonCallback(aPopupInfo.CloseButtonCallback);
            screen.SetYesButtonCallback(aPopupInfo.YesButtonCallback);
            screen.SetNoButtonCallback(aPopupInfo.NoButtonCallback);
            screen.SetOkButtonCallback(aPopupInfo.OkButtonCallback);
            screen.SetImage(aPopupInfo.Sprite);
            screen.SetData(aPreset, aTitle, aMessage, aPopupInfo.ExtraButtonCallbacks);
        }
        /// <summary>
        /// Shows the popup from ready-made data without touching the default-button callbacks or
        /// the image.
        /// </summary>
        public static void Show(GenericPopupData aData)
        {
            GenericPopup screen = (MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.GenericPopup, string.Empty, null) as GenericPopup);
            screen.SetData(aData);
        }
        #endregion

        /// <summary>
        /// Set the popup with a specific preset.
        /// Use custom message if aMessage is not null.
        /// Use custom title if aTitle is not null.
        /// </summary>
        /// <param name="aPreset"></param>
        /// <param name="aMessage"></param>
        /// <param name="aTitle"></param>
        /// <param name="aCallbackList"></param>
        public void SetData(EGenericPopupPreset aPreset, string aTitle, string aMessage, List<Action> aCallbackList = null)
        {
            // FindPreset returns the object stored in PresetData itself, so the title, message and
            // callbacks assigned below are written into that preset and stay there for later uses
            // of it.
            GenericPopupData data = FindPreset(aPreset);
            data.TitleLocalizationTerm = aTitle;
            data.MessageLocalizationTerm = aMessage;

            if (aCallbackList != null)
            {
                // Callbacks go to extra buttons by position. For example, three callbacks for a
                // preset with two buttons fill indices 0 and 1; at i = 2 the index equals the
                // button count, so an error is logged and the third callback is dropped.
                for (int i = 0; i < aCallbackList.Count; i++)
                {
                    if (i == data.GenericButtonList.Count)
                    {
                        Debug.LogError("Generic Popup Error : Preset " + aPreset.ToString() + " has " + data.GenericButtonList.Count + "button. You gave him a list of " + aCallbackList.Count + " callback. Remaining callback will be ignored");
                        break;
                    }
                    data.GenericButtonList[i].Callback = aCallbackList[i];
                }
            }
            SetData(data);
        }
        /// <summary>
        /// Set the popup with a specific popup data.
        /// </summary>
        /// <param name="aData"></param>
        public virtual void SetData(GenericPopupData aData)
        {
            if (Title != null)
            {
                Title.text = LocalizationInterface.GetLocalizedText(aData.TitleLocalizationTerm);
            }
            if(TitleSeparator != null)
            {
                // The separator is visible only when the localized title is non-empty.
                TitleSeparator.SetActive(!string.IsNullOrEmpty(Title.text));
            }
            Message.text = LocalizationInterface.GetLocalizedText(aData.MessageLocalizationTerm);

            DefaultYesButton.SetActive(aData.UseDefaultYesButton);
            DefaultNoButton.SetActive(aData.UseDefaultNoButton);
            DefaultOkButton.SetActive(aData.UseDefaultOkButton);
            DefaultCloseButton.SetActive(aData.UseDefaultCloseButton);

            GenericButtonsContainerLayoutElement.preferredHeight = aData.GenericButtonPanelHeight;

            // Each extra button gets a fresh prefab instance parented with worldPositionStays
            // false, so it is laid out in the container's space rather than keeping its world
            // transform.
            for (int i = 0; i < aData.GenericButtonList.Count; i++)
            {
                GenericPopupButton genericPopupButton = aData.GenericButtonList[i];
                GameObject go = Instantiate(GenericButtonPrefab);
                go.transform.SetParent(GenericButtonsContainer, false);
                RectTransform rectTransform = go.GetComponent<RectTransform>();
                var button = go.GetComponent<Button>();

                // CloseOnClick wires Close as the callback. Because SetButtonCallback removes
                // earlier listeners, a non-null Callback below replaces it, and that new listener
                // closes the popup as well.
                if (genericPopupButton.CloseOnClick)
                {
                    SetButtonCallback(button.gameObject, new Action(Close));
                }

                if (genericPopupButton.Callback != null)
                {
                    SetButtonCallback(button.gameObject, genericPopupButton.Callback);
                }
                rectTransform.anchorMin = genericPopupButton.MinAnchors;
                rectTransform.anchorMax = genericPopupButton.MaxAnchors;
                // Zero position and size delta make the rect match the anchor box exactly.
                rectTransform.anchoredPosition3D = Vector3.zero;
                rectTransform.sizeDelta = Vector2.zero;
                rectTransform.localScale = Vector3.one;
               
                go.GetComponentInChildren<TextMeshProUGUI>().text = genericPopupButton.Text;
                go.gameObject.SetActive(true);
            }
        }
        #endregion

        #region Privates
        private GenericPopupData FindPreset(EGenericPopupPreset aPreset)
        {
            for (int i = 0; i < PresetData.Count; i++)
            {
                var preset = PresetData[i];
                if(preset.Preset != aPreset)
                {
                    continue;
                }
                return preset.PopupData;
            }
            Debug.LogError("Generic Popup Error : Preset " + aPreset + " not found");
            return null;
        }
        /// <summary>
        /// With m_HasExitButton set and an animator assigned, Close only fires CloseTrigger and
        /// locks the buttons; the screen is hidden through ScreenManager only in the other branch.
        /// </summary>
        private void Close()
        {
            if (m_HasExitButton && m_Animator != null)
            {
                m_Animator.SetTrigger(CloseTrigger);
                m_CanvasGroupButtons.interactable = false;
            }
            else
            {
                MonoSingleton<ScreenManager>.Instance.HideScreen(this, false);
            }
        }

        /// <summary>
        /// Tries the default Close, then No, then Yes button and invokes the first one that is
        /// active in the hierarchy; the Ok button is not tried. Returns true when a button was
        /// invoked and false when none is active.
        /// </summary>
        public override bool OnBackButtonClick()
        {
            if (TryButtonTrigger(DefaultCloseButton))
            {
                return true;
            }

            if (TryButtonTrigger(DefaultNoButton))
            {
                return true;
            }

            if (TryButtonTrigger(DefaultYesButton))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up the Button with GetComponent on the object itself, not its children as
        /// SetButtonCallback can. Invoking onClick runs the same listener a tap would.
        /// </summary>
        private bool TryButtonTrigger(GameObject aButtonObject)
        {
            if (aButtonObject.activeInHierarchy)
            {
                aButtonObject.GetComponent<Button>().onClick.Invoke();
                return true;
            }
            return false;
        }
        #endregion
    }
}
