/*
 * Drives the tutorial overlay: it picks which popup to show for a tutorial step, toggles a
 * blocking image over the rest of the screen, and shows or hides the whole overlay through a
 * CanvasGroup. Calls to the public handler methods are re-raised as OnBlockerTriggered and
 * OnButtonTriggered. On each step change it resets shortcuts and input binding, then disables
 * shortcuts and enables the binding only for steps that show a button. The back button asks
 * whether to skip the tutorial, then either quits the game or restores the overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine.UI;
using LorvaTor.Localization;
using LorvaTor.TutorialModule;
using LorvaTor.InputMapping;


public class TutorialScreen : BaseScreen
{
    #region Fields

    [Header("References")]
    public Transform ArrowContainer;
    public Transform ContentPanel;

    [Header("Popup Map")]
    [SerializeField]
    private List<PopupByType> m_Popups;

    [SerializeField]
    private RectTransform m_Arrow;

    [Header("Blocker")]
    [SerializeField]
    private GameObject m_Blocker;
    [SerializeField]
    private Image BlockerImage;
    [SerializeField]
    private Color BlockerBlackOpacity;
    [SerializeField]
    private Color BlockerTransparentOpacity;
    [SerializeField]
    private CanvasGroup m_CanvasGroup;

    [SerializeField]
    private ShortcutsDisabler m_ShortcutsDisabler;

    [SerializeField]
    private InputBindingBehaviour m_InputBindingBehaviour;
    /// <summary>
    /// Popup last chosen by SelectPopup; it stays set after HidePopup, which only hides the canvas
    /// group.
    /// </summary>
    private TutorialPopup m_CurrentPopup = null;

    #endregion

    #region Events

    public event System.Action OnBlockerTriggered;

    /// <summary>
    /// The null check avoids an exception when nothing has subscribed.
    /// </summary>
    private void RaiseOnBlockerTriggered()
    {
        if (OnBlockerTriggered != null)
            OnBlockerTriggered();
    }

    public event System.Action OnButtonTriggered;

    private void RaiseOnButtonTriggered()
    {
        if (OnButtonTriggered != null)
            OnButtonTriggered();
    }

    #endregion

    #region Methods

    public void ShowTutorial(TM_TutorialStep aStep)
    {
        SelectPopup(aStep);
    }

    /// <summary>
    /// Example: a step with OverrideForMobile true and a MobilePopupType other than None uses the
    /// mobile type, but if MobilePopupType is None the regular PopupType is used. Every map entry
    /// of the chosen type is shown and becomes current in turn, so with duplicates the last one is
    /// initialized; all other entries are hidden.
    /// </summary>
    void SelectPopup(TM_TutorialStep aStep)
    {
        ETutorialPopupType type = ETutorialPopupType.None;

        type = (aStep.OverrideForMobile && aStep.MobilePopupType != ETutorialPopupType.None) ? aStep.MobilePopupType : aStep.PopupType;

        if (m_CurrentPopup != null)
            m_CurrentPopup.gameObject.SetActive(false);

        foreach (var x in m_Popups)
        {
            if (x.PopupType == type)
            {
                m_CurrentPopup = x.Popup;
                m_CurrentPopup.Show();
            }
            else
            {
                x.Popup.Hide();
            }
        }

        if (m_CurrentPopup != null)
            m_CurrentPopup.Initialize(aStep);
    }
    
    public void ShowBlocker(bool aUseBlackOpacity)
    {
        m_Blocker.SetActive(true);
        BlockerImage.color = aUseBlackOpacity ? BlockerBlackOpacity : BlockerTransparentOpacity;
    }

    public void HideBlocker()
    {
        m_Blocker.SetActive(false);
    }

    /// <summary>
    /// Unlike ShowTutorial, this also makes the canvas group visible and clickable again after
    /// HidePopup or a back press.
    /// </summary>
    public void ShowPopup(TM_TutorialStep aStep)
    {
        m_CanvasGroup.alpha = 1;
        m_CanvasGroup.blocksRaycasts = m_CanvasGroup.interactable = true;
        SelectPopup(aStep);
    }

    public void HidePopup()
    {
        m_Arrow.gameObject.SetActive(false);
        m_CanvasGroup.alpha = 0;
        m_CanvasGroup.blocksRaycasts = m_CanvasGroup.interactable = false;
    }

    #endregion

    #region Event Handlers

    public void OnBlockerTriggeredHandler()
    {
        RaiseOnBlockerTriggered();
    }

    public void OnButtonTriggeredHandler()
    {
        RaiseOnButtonTriggered();
    }

    public override bool OnBackButtonClick()
    {
        // The overlay is hidden while the confirmation popup is open; the No and close callbacks
        // turn it back on.
        m_CanvasGroup.alpha = 0;
        m_CanvasGroup.interactable = m_CanvasGroup.blocksRaycasts = false;

        var info = new GenericPopupInfo
        {
            YesButtonCallback = () =>
            {
                MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent("resign", MonoSingleton<GameManager>.Instance.Game.ScoreManager.GetMyRank());
                MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent("resign", string.Empty);
                MonoSingleton<GameManager>.Instance.Game.QuitGame(true, EScreen.BackgroundScreen);
            },
            NoButtonCallback = () =>
            {
                m_CanvasGroup.alpha = 1;
                m_CanvasGroup.interactable = m_CanvasGroup.blocksRaycasts = true;
            }
        };
        info.CloseButtonCallback = info.NoButtonCallback;

        GenericPopup.Show(EGenericPopupPreset.YesNoCancel, LocalizationInterface.GetLocalizedText("Menus/SkipTutorial"), info);
        return true;
    }

    public void OnTutorialStepChange(UnityEngine.Object aSender, UnityEngine.Object aArgs)
    {
        TutorialBehaviour tutorialBehaviour = aSender as TutorialBehaviour;
        if (tutorialBehaviour == null)
            return;

        TutorialStepChangeEventArgs tutorialStepChangeData = aArgs as TutorialStepChangeEventArgs;
        if (tutorialStepChangeData == null)
            return;

        // Reverting first puts every step back to shortcuts on and input binding off, so a step
        // without a button, or a next step of another type, leaves them that way.
        m_ShortcutsDisabler.RevertDisableShortcuts();
        m_InputBindingBehaviour.enabled = false;

        TM_TutorialStep step = tutorialStepChangeData.NextStep as TM_TutorialStep;
        if (step != null)
        {
            if (step.ShowButton)
            {
                m_ShortcutsDisabler.DisableShortcuts();
                m_InputBindingBehaviour.enabled = true;
            }
        }
    }
    #endregion
}
