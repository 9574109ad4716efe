using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;


/// <summary>
/// Popup with to display a simple text message.
/// Ok button is used to dismiss this message.
/// </summary>
public class HUD_SimpleTextPopup : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [Tooltip("The Localization ID for the text we want to display on the popup.")]
    [SerializeField]
    private string m_PopupTextLocalizationId;

    [Tooltip("If enabled, the gameobject that this script is attached to will be destroyed, otherwise it will be set inactive.")]
    [SerializeField]
    private bool m_DestroyAfterConfirmation = false;

    [Tooltip("If enabled, will pause the current game's GameFlow, until the popup is dismissed.")]
    [SerializeField]
    private bool m_PauseGameflowUntilConfirmation = false;


    //============================================================================================
    // UNITY FUNCTIONS
    //============================================================================================

    private void OnEnable()
    {
        // Before the game flow has started, the object stays active with no popup, so no callback
        // runs and no pause is taken.
        if (!GameManager.Instance.Game.GameFlow.IsStarted)
        {
            // We don't want to show the popup while going from the pre-game screens into the HUD.
            return;
        }

        // While reloading, the popup is treated as already confirmed, so it is dismissed or
        // destroyed right away.
        if (GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            // We don't want to show the popup while reloading the game.
            PopupCallback();
            return;
        }

        DisplayPopup();
    }


    /// <summary>
    /// Resumes the flow whenever the object is disabled or destroyed, including when no pause was
    /// taken; the checks guard against the game being torn down first.
    /// </summary>
    private void OnDisable()
    {
        if (m_PauseGameflowUntilConfirmation && GameManager.IsInstantiated && null != GameManager.Instance.Game)
        {
            GameManager.Instance.Game.GameFlow.Resume(false);
        }
    }


    //============================================================================================
    // PRIVATE FUNCTIONS
    //============================================================================================

    private void PopupCallback()
    {
        if (m_DestroyAfterConfirmation)
            Destroy(gameObject);
        else
        {
            gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Displays the popup with the localized message.
    /// </summary>
    private void DisplayPopup()
    {
        GenericPopupInfo popupInfo = new GenericPopupInfo();
        popupInfo.OkButtonCallback = PopupCallback;
        
        // Get the Localized text
        string localizedPopupText = GetLocalizedText(m_PopupTextLocalizationId);
        // Display the popup
        GenericPopup.Show(EGenericPopupPreset.YesOnly, localizedPopupText, popupInfo);

        // Pausing comes after the popup is shown; the matching resume is in OnDisable, which the
        // Ok callback triggers.
        if (m_PauseGameflowUntilConfirmation)
        {
            GameManager.Instance.Game.GameFlow.Pause();
        }
    }


    //============================================================================================
    // VIRTUAL FUNCTIONS
    //============================================================================================

    protected virtual string GetLocalizedText(string aLocalizationId)
    {
        return LocalizationInterface.GetLocalizedText(aLocalizationId);
    }
}
