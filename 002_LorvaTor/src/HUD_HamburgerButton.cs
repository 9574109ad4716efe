/*
 * Drives the in-game hamburger menu: a main window shown or hidden through its CanvasGroup,
 * settings and rules sub-windows, and a list of menu buttons. The selected button is tinted and
 * made non-interactable. Each menu handler first selects its button, which also closes both
 * sub-windows, then opens a sub-window or a yes/no confirmation popup; answering "No" clears the
 * selection. m_IsOpened and m_CurrentButton are the shared state, and closing the main window
 * always clears the selection. Confirmed leave, forfeit and quit answers log stop events through
 * the Amplitude manager before leaving the match or the application.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LorvaTor.ScreenModule;
using LorvaTor.Localization;

public class HUD_HamburgerButton : MonoBehaviour
{
    #region MemberVariables

    [Header("Windows")]
    [SerializeField]
    private CanvasGroup Window;

    [SerializeField]
    private CanvasGroup SettingsSubWindow;

    [SerializeField]
    private CanvasGroup RulesSubWindow;

    [Header( "Buttons" )]
    [SerializeField]
    private List<Button> Buttons;

    [Header( "Colors" )]
    [SerializeField]
    private Color SelectedColor;

    [SerializeField]
    private Color UnselectedColor;

    [SerializeField]
    private Color OnColor;

    [SerializeField]
    private Color OffColor;

    /// <summary>
    /// Tracks main window visibility so OnHamburgerPress can ignore requests that match the current
    /// state.
    /// </summary>
    private bool m_IsOpened;

    /// <summary>
    /// SelectButton(null) restores this button's look but keeps the reference. Later selections
    /// therefore reset that same button again until another button is selected.
    /// </summary>
    private Button m_CurrentButton;

    #endregion MemberVariables

    #region External Methods

    private void Awake()
    {
        // Starting closed also deactivates both sub-windows, because CloseWindow calls
        // SelectButton(null).
        CloseWindow();

        // Puts every button in the unselected colour and makes it clickable.
        DisableAllButtons();
    }

    private void DisableAllButtons()
    {
        for( int i = 0; i < Buttons.Count; i++ )
        {
            // Each button needs a TextMeshProUGUI child. Without one, GetComponentInChildren
            // returns null and the colour assignment throws.
            Buttons[i].GetComponentInChildren<TMPro.TextMeshProUGUI>().color = UnselectedColor;
            Buttons[i].interactable = true;
        }
    }

    private void SelectButton( Button aButton )
    {
        // Close other windows if they're opened
        CloseSubWindow( SettingsSubWindow );
        CloseSubWindow( RulesSubWindow );

        // The previous button is restored before the new one is marked, so selecting the same
        // button twice still leaves it selected.
        if( m_CurrentButton != null )
        {
            m_CurrentButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().color = UnselectedColor;
            m_CurrentButton.interactable = true;
        }

        // A null argument only clears the previous button's look; m_CurrentButton is not reset.
        if( aButton != null )
        {
            aButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().color = SelectedColor;
            // A selected button stays non-interactable until another selection or a reset makes it
            // clickable again.
            aButton.interactable = false;
            m_CurrentButton = aButton;
        }
    }

    private void OpenWindow()
    {
        // The window's GameObject stays active. Alpha, interactable and blocksRaycasts together
        // make it visible and clickable, or hidden and click-through when closing.
        Window.alpha = 1.0f;
        Window.interactable = true;
        Window.blocksRaycasts = true;
        m_IsOpened = true;
    }

    private void CloseWindow()
    {
        // Clearing the selection here also closes both sub-windows, so hiding the main menu never
        // leaves settings or rules showing.
        SelectButton( null );

        Window.alpha = 0.0f;
        Window.interactable = false;
        Window.blocksRaycasts = false;
        m_IsOpened = false;
    }

    private void OpenSubWindow( CanvasGroup aSubWindow )
    {
        // Opening activates the object before raising alpha; closing lowers alpha and then
        // deactivates.
        aSubWindow.gameObject.SetActive( true );
        aSubWindow.alpha = 1.0f;
    }

    private void CloseSubWindow( CanvasGroup aSubWindow )
    {
        aSubWindow.alpha = 0.0f;
        aSubWindow.gameObject.SetActive( false );
    }

    private void QuitGame( bool aIsForfeit )
    {
        // aIsForfeit set to true logs "resign" and false logs "quit". The same flag is then passed
        // on to Game.QuitGame.
        string stopReason = aIsForfeit ? "resign" : "quit";
        LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent( stopReason, GameManager.Instance.Game.ScoreManager.GetMyRank() );
        LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent( stopReason, string.Empty );

        // Passes the forfeit flag and EScreen.BackgroundScreen to the game's QuitGame.
        GameManager.Instance.Game.QuitGame( aIsForfeit, EScreen.BackgroundScreen );
    }

    #endregion External Methods

    #region HUD EventHandling

    public void OnHamburgerPress( bool aShowWindow )
    {
        // Requests that match the current state return early. For example, OnHamburgerPress(true)
        // while the menu is open does nothing.
        if( m_IsOpened == aShowWindow )
        {
            return;
        }

        // At this point aShowWindow differs from m_IsOpened, so toggling on the current state is
        // the same as following the argument.
        if( m_IsOpened )
        {
            CloseWindow();
        }
        else
        {
            OpenWindow();
        }
    }

    public void OnSettings( Button aBtn )
    {
        SelectButton( aBtn );
        // Selecting first has already closed the rules sub-window, so only settings is shown.
        OpenSubWindow( SettingsSubWindow );
        LorvaTor.Audio.AudioInterface.PlaySound( "SFX_MENU_CONFIRM" );
    }

    public void OnMainMenu( Button aBtn )
    {
        SelectButton( aBtn );
        LorvaTor.Audio.AudioInterface.PlaySound( "SFX_POPUP_OPEN" );

        GenericPopupInfo popupInfo = new GenericPopupInfo();
        // Confirming logs "quit" stop events, then leaves the match without forfeiting.
        popupInfo.YesButtonCallback = () =>
            {
                LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent( "quit", GameManager.Instance.Game.ScoreManager.GetMyRank() );
                LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent( "quit", string.Empty );

                QuitGame( false );
            };
        // Declining only clears the button selection; the main window stays open.
        popupInfo.NoButtonCallback = () =>
            {
                SelectButton( null );
            };

        GenericPopup.Show( EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText( "Popup/LeaveGameConfirm" ), popupInfo );
    }

    public void OnViewOtherGames( Button aBtn )
    {
        // Only marks the button as selected; no window or popup is opened.
        SelectButton( aBtn );
    }

    public void OnForfeit( Button aBtn )
    {
        SelectButton( aBtn );
        LorvaTor.Audio.AudioInterface.PlaySound( "SFX_POPUP_OPEN" );

        GenericPopupInfo popupInfo = new GenericPopupInfo();
        // Confirming logs "resign" stop events and leaves the match as a forfeit.
        popupInfo.YesButtonCallback = () =>
        {
            LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent( "resign", GameManager.Instance.Game.ScoreManager.GetMyRank() );
            LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent( "resign", string.Empty );

            QuitGame( true );
        };
        popupInfo.NoButtonCallback = () =>
        {
            SelectButton( null );
        };

        GenericPopup.Show( EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText( "Popup/ForfeitGameConfirm" ), popupInfo );
    }

    public void OnQuit( Button aBtn )
    {
        SelectButton( aBtn );
        LorvaTor.Audio.AudioInterface.PlaySound( "SFX_POPUP_OPEN" );

        GenericPopupInfo popupInfo = new GenericPopupInfo();
        popupInfo.YesButtonCallback = () =>
        {
            LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogMatchStopEvent( "quit", GameManager.Instance.Game.ScoreManager.GetMyRank() );
            LorvaTor.MonoSingleton<TM_AmplitudeManager>.Instance.LogTableStopEvent( "quit", string.Empty );

            // Application.Quit closes the built player; it has no effect in the editor.
            Application.Quit();
        };
        popupInfo.NoButtonCallback = () =>
        {
            SelectButton( null );
        };

        GenericPopup.Show( EGenericPopupPreset.YesNo, LocalizationInterface.GetLocalizedText( "Popup/QuitAppConfirm" ), popupInfo );
    }

    public void OnRulesClick( Button aButton )
    {
        SelectButton( aButton );
        OpenSubWindow( RulesSubWindow );
        LorvaTor.Audio.AudioInterface.PlaySound( "SFX_MENU_CONFIRM" );
    }

    public void OnRulesExit()
    {
        // Clearing the selection also closes both sub-windows before rules is closed explicitly.
        SelectButton( null );
        CloseSubWindow( RulesSubWindow );
    }

    #endregion HUD EventHandling
}
