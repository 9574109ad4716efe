/*
 * Pauses the current game's flow and shows an OK-only popup with the localized text for a key set
 * in the inspector. Pressing OK resumes the flow. Update and End are empty, so the pause lasts
 * until the button is pressed, not until the state ends.
 */
using System;

using UnityEngine;

using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.StateMachine;

/// <summary>
/// A state used to display a popup to the player.
/// </summary>
public class DisplayPopupState : USerializableState
{
    //============================================================
    // Fields
    //============================================================
    // @Serialized
    [SerializeField, Tooltip("The localization key to display in the popup.")]
    private string m_LocalizationKey;

    //============================================================
    // Constructor
    //============================================================
    public DisplayPopupState()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        GameFlow gameFlow = aServiceProvider.GetCurrentGame()
                                            .GameFlow;

        // TM_StateMachine.CannotUpdate returns true while GameFlow.IsPaused, so the state machine
        // stops updating until the popup is dismissed.
        gameFlow.Pause();

        var popupInfo = new GenericPopupInfo
        {
            OkButtonCallback = () =>
                               {
                                   // The lambda captures gameFlow, so it resumes the same flow
                                   // that was paused, even after this state has ended.
                                   gameFlow.Resume(false);
                               }
        };

        // The key is resolved to text when Begin runs, with the localization active at that
        // moment.
        GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText(m_LocalizationKey), popupInfo);
    }

    //------------------------------------------------------------

    public override void Update()
    {
    }

    //------------------------------------------------------------

    public override void End()
    {
    }
}
