/*
 * Shows a one-line log of a player's action on a banner in that player's colour, fading it in and
 * out. ShowPlayerLog builds the text, stores it and enters Showing. Update then runs a small state
 * machine: Showing fades in and returns to Idle, a pending hide request moves Idle to Hiding, and
 * Hiding fades out after the minimum display time. When the fade-out ends, it clears the stored
 * entry and runs the caller's callback. m_AnimTriggered stops Update from starting a second tween
 * while one is running.
 */
using UnityEngine;
using LorvaTor;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using TMPro;
using LorvaTor.Localization;
using System;
using System.Text;

public class HUD_PlayerLogDescription : MonoBehaviour
{
    #region Classes/Structs/Enums

    /// <summary>
    /// Bundles the banner text, its background colour and the event it describes.
    /// </summary>
    private class PlayerLogDescriptionInfo
    {
        #region Members
        public string Text;
        public Color BackgroundColor;
        public GameActionEvent GameActionEvent;
        #endregion Members

        #region Methods
        public PlayerLogDescriptionInfo( string aText, Color aBackgroundcolor, GameActionEvent aActionEvent )
        {
            Text = aText;
            BackgroundColor = aBackgroundcolor;
            GameActionEvent = aActionEvent;
        }
        #endregion Methods
    }

    private enum ELogDescriptionState
    {
        Idle,
        Showing,
        Hiding
    }
    #endregion Classes/Structs/Enums

    #region Members

    [Header( "Parameters" )]
    [SerializeField]
    private ScaledFloat m_PlayerLogMinTime = new ScaledFloat( 3.0f, ApplicationManager.FeedbackDurationScaler );

    [SerializeField]
    private ScaledFloat m_AnimTime = new ScaledFloat( 0.5f, ApplicationManager.FeedbackDurationScaler );

    [Header( "References" )]
    [SerializeField]
    private TextMeshProUGUI LogText;

    [SerializeField]
    private CanvasGroup CanvasGroup;

    [SerializeField]
    private UnityEngine.UI.Image BackgroundImage;

    private PlayerLogDescriptionInfo m_CurrentPlayerInfoDescDisplayed;

    private Action m_HideDescriptionCallback;

    private ELogDescriptionState m_State;

    private ELogDescriptionState State
    {
        get
        {
            return m_State;
        }
        set
        {
            // Assigning the current state does nothing, so only real transitions are logged.
            if( m_State == value )
            {
                return;
            }
            Debug.Log( "Changing Player log Description state to: " + value.ToString() );
            m_State = value;
        }
    }

    /// <summary>
    /// Time.time when the current entry was set; Hiding measures the minimum display time from
    /// here.
    /// </summary>
    private float m_LogDescriptionStartTime;

    /// <summary>
    /// Set by HidePlayerLog and consumed only in Idle. A hide requested during the fade-in
    /// therefore waits until the fade-in tween finishes.
    /// </summary>
    private bool m_WaitingToGoIntoHidingState;

    /// <summary>
    /// True while a fade tween is running; the tween's final callback clears it.
    /// </summary>
    private bool m_AnimTriggered;

    #endregion Members

    #region MonoBehaviour Methods
    public void Start()
    {
        // Starts invisible and not catching input; this component never turns interaction back on.
        CanvasGroup.interactable = CanvasGroup.blocksRaycasts = false;
        CanvasGroup.alpha = 0.0f;
    }

    public void Update()
    {
        // Without an entry there is nothing to animate, and no hide can be pending because
        // HidePlayerLog runs the callback directly.
        if( m_CurrentPlayerInfoDescDisplayed == null )
        {
            return; // nothing to do
        }

        switch( State )
        {
            case ELogDescriptionState.Idle:
                if( m_WaitingToGoIntoHidingState )
                {
                    m_WaitingToGoIntoHidingState = false;
                    // Returns after switching, so the fade-out check starts on the next frame at
                    // the earliest.
                    State = ELogDescriptionState.Hiding;
                    return;
                }
                break;

            case ELogDescriptionState.Showing:
                if( !m_AnimTriggered )
                {
                    m_AnimTriggered = true;
                    // The tween starts from the current alpha. If a new log replaces a fully
                    // visible one, the alpha stays at 1 for the fade duration before the state
                    // returns to Idle.
                    DG.Tweening.DOTween.Sequence()
                        .Append( DG.Tweening.DOTween.To( ( a ) => CanvasGroup.alpha = a, CanvasGroup.alpha, 1.0f, m_AnimTime ) )
                        .AppendCallback( () =>
                         {
                             State = ELogDescriptionState.Idle;
                             m_AnimTriggered = false;
                         } );
                }
                break;

            case ELogDescriptionState.Hiding:
                // For example, with a scaled minimum of 3 s and a log shown at t = 10, a hide
                // requested at t = 11 cannot begin fading before t = 13.
                if( Time.time - m_LogDescriptionStartTime > m_PlayerLogMinTime && !m_AnimTriggered )
                {
                    m_AnimTriggered = true;
                    DG.Tweening.DOTween.Sequence()
                        .Append( DG.Tweening.DOTween.To( ( a ) => CanvasGroup.alpha = a, CanvasGroup.alpha, 0.0f, m_AnimTime ) )
                        .AppendCallback( () =>
                         {
                             // The entry is cleared and the state set to Idle before the callback
                             // runs. A callback that calls ShowPlayerLog therefore sets a fresh
                             // entry and Showing state that are not overwritten afterwards.
                             m_CurrentPlayerInfoDescDisplayed = null;
                             State = ELogDescriptionState.Idle;
                             if( m_HideDescriptionCallback != null )
                             {
                                 m_HideDescriptionCallback();
                                 // The callback is cleared after running so it fires only once.
                                 m_HideDescriptionCallback = null;
                             }
                             m_AnimTriggered = false;
                         } );
                }
                break;
        }
    }

    #endregion MonoBehaviour Methods

    #region Methods

    private void SetCurrentPlayerInfoDescription( PlayerLogDescriptionInfo aNewCurrentInfoDesc )
    {
        m_CurrentPlayerInfoDescDisplayed = aNewCurrentInfoDesc;
        BackgroundImage.color = m_CurrentPlayerInfoDescDisplayed.BackgroundColor;
        LogText.text = m_CurrentPlayerInfoDescDisplayed.Text;
        State = ELogDescriptionState.Showing;
        // Each new log restarts the minimum display time.
        m_LogDescriptionStartTime = Time.time;
    }

    public void ShowPlayerLog( GameActionEvent aGameActionEvent )
    {
        TM_Game game = GameManager.Instance.Game;
        TM_GameDataSet gameDataSet = GameManager.Instance.DataSet;

        TM_Player currentPlayer = game.GameInfo.GetPlayerWithLocalId( aGameActionEvent.PlayerLocalID );
        PlayerColorDefinition playerColorDef = gameDataSet.ColorBank.GetPlayerColorDefinition( currentPlayer.PlayerColor );

        // The colour name is localized from the colour definition's id and inserted into the
        // "Log/Player" format.
        string colorNameLocString = LocalizationInterface.GetLocalizedText( playerColorDef.LocalizationId );

        StringBuilder sb = new StringBuilder();
        sb.Append(string.Format( LocalizationInterface.GetLocalizedText( "Log/Player" ), colorNameLocString ));

        PlayerAction playerAction = PlayerAction.GetPlayerActionByPathID( aGameActionEvent.GameActionID, aGameActionEvent.PlayerLocalID );
        // Corporation actions log a forced-action label with the localized corporation name
        // instead of the action's own log text.
        if( playerAction.IsCorporationAction )
        {
            TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData( aGameActionEvent.PlayerLocalID );
            TM_CorporationDataInfo corporationDataInfo = gameDataSet.CorporationDataSet.GetDataInfoByCorporationType( playerBoardData.Corporation );
            sb.AppendFormat( "{0} ({1})", LocalizationInterface.GetLocalizedText( "Log/ForcedAction" ), LocalizationInterface.GetLocalizedText( corporationDataInfo.CorporationNameLocalizationId ) );
        }
        else
        {
            // Other actions append their own log string, preceded by a space.
            sb.AppendFormat( " {0}", playerAction.GetPlayerLogString( aGameActionEvent ) );
        }

        PlayerLogDescriptionInfo infoDesc = new PlayerLogDescriptionInfo( sb.ToString(), playerColorDef.MainColor, aGameActionEvent );
        SetCurrentPlayerInfoDescription( infoDesc );
    }

    public void HidePlayerLog( GameActionEvent aGameActionEvent, Action aCallback )
    {
        // With nothing displayed, the callback runs immediately and no state changes.
        if( m_CurrentPlayerInfoDescDisplayed == null )
        {
            aCallback();
            return;
        }

        // A second hide before the first finishes replaces the stored callback.
        m_HideDescriptionCallback = aCallback;
        m_WaitingToGoIntoHidingState = true;
    }

    #endregion Methods
}
