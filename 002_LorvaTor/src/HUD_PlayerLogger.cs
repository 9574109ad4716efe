using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Container for the Game Action Logger.
/// </summary>
public class HUD_PlayerLogger : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [Header("Prefabs")]
    public PlayerLoggerElement LoggerElement;
    public PlayerLogger_GenerationLog GenerationLogPrefab;
    [Header("References")]
    public Transform PlayerLoggerElementContainer;
    public CanvasGroup CanvasGroup;
    public ScrollRect ScrollRect;
    /// <summary>
    /// Set to true before Hide so its early return does not skip the first hide.
    /// </summary>
    private bool m_isVisible;
    private ShowPlayerLogCardScreen m_currentCardPopup;
    private PlayerLoggerActionPlayed m_currentCardPopupAction;

    private List<PlayerLoggerElement> m_LogElements = new List<PlayerLoggerElement>();


    //============================================================================================
    // UNITY FUNCTIONS
    //============================================================================================
    private void Awake()
    {
        m_isVisible = true;
        this.Hide();

        // Logs the current generation at once so the log always starts with a generation marker.
        GameManager.Instance.Game.GameData.OnGenerationLevelChanged += LogGenerationIncrement;
        LogGenerationIncrement(GameManager.Instance.Game.GameData.GenerationLevel);
    }


    private void OnDestroy()
    {
        // During shutdown GameManager or its game may already be gone, so unsubscribe only when
        // they still exist.
        if (GameManager.IsInstantiated && null != GameManager.Instance.Game && GameManager.Instance.Game.GameData != null)
        {
            GameManager.Instance.Game.GameData.OnGenerationLevelChanged -= LogGenerationIncrement;
        }
    }


    //============================================================================================
    // PUBLIC FUNCTIONS
    //============================================================================================

    /// <summary>
    /// This function is called when we're assigned a GameActionEvent, usually, this is because a player has done
    /// something. We want to display the action in a log.
    /// </summary>
    /// <param name="aGameActionEvent"></param>
    public void LogGameActionEvent(GameActionEvent aGameActionEvent)
    {
        // Consecutive actions by the same player go into one element; a new player, or a previous
        // Pass, starts a new element.
        var actionPassed = aGameActionEvent.ActionType == (int)EActionType.EndTurn;

        // A Pass that also ends the turn by passing is not logged.
        if (actionPassed && aGameActionEvent.TurnEndType == (int)EEndTurnType.Pass)
        {
            // This is a pass action ending the players turn, but this is not the first time the player has passed. We don't want to log this.
            return;
        }

        if ( m_LogElements.Count > 0 )
        {
            PlayerLoggerElement loggerElement = m_LogElements.Last();

            if (loggerElement.PlayerLocalID == aGameActionEvent.PlayerLocalID)
            {
                // After a logged Pass, the same player's next action opens a new element rather
                // than adding to the old one.
                if (loggerElement.m_ActionPlayedLog.Last().Value.GameActionEvent.ActionType != (int)EActionType.EndTurn )
                {
                    // If we don't have a count for the new pass action, we do that, but if we are between two actions, we add a new element
                    // And we don't want to log more than 1 pass action started by a turnEndType == Pass (2 actions a turn)
                    loggerElement.AddGameActionEventToPlayerLog(aGameActionEvent, OnPlayerLoggerActionClicked);
                    return;
                }
            }
        }

        PlayerLoggerElement newLoggerElement = Instantiate(this.LoggerElement, PlayerLoggerElementContainer);
        // Log entries and generation markers share a container, so sibling order keeps them
        // chronological.
        newLoggerElement.transform.SetAsLastSibling();
        // Scale is reset after parenting under the container.
        newLoggerElement.transform.localScale = Vector3.one;
        newLoggerElement.Initialize(aGameActionEvent.PlayerLocalID);
        newLoggerElement.AddGameActionEventToPlayerLog(aGameActionEvent, OnPlayerLoggerActionClicked);

        m_LogElements.Add(newLoggerElement);
    }


    public void LogGenerationIncrement(int aGenerationLevel)
    {
        PlayerLogger_GenerationLog newGenerationLog = Instantiate(this.GenerationLogPrefab, PlayerLoggerElementContainer);
        newGenerationLog.Initialize(aGenerationLevel);
        newGenerationLog.transform.SetAsLastSibling();
        newGenerationLog.transform.localScale = Vector3.one;
    }


    /// <summary>
    /// Called when loading a replay to make sure that what happened in the replay can still be shown when clicking on a logger element.
    /// </summary>
    public void UpdateLoggerEventsForReplay()
    {
        // Walks backwards so RemoveAt does not shift unvisited entries; generation markers are not
        // in m_LogElements and are left in place.
        int replayIndex = GameManager.Instance.Game.GameInfo.GameState.CurrentEventIndex;

        // We need to remove all loggers evenets that are after this event
        for( int eventIndex = m_LogElements.Count - 1; eventIndex >= 0; eventIndex-- )
        {
            PlayerLoggerElement element = m_LogElements[ eventIndex ];

            var shouldDelete = element.ValidatePlayerActionsForReplay( replayIndex);

            if (shouldDelete)
            {
                PlayerLoggerElement toCleanElement = element;
                m_LogElements.RemoveAt( eventIndex );
                Destroy(toCleanElement.gameObject);
            }
        }

    }

    //============================================================================================
    // CALLBACK FUNCTIONS
    //============================================================================================

    public void OnLoggerButtonPressed(bool aShow)
    {
        if (aShow)
        {
            this.Show();
        }
        else
        {
            this.Hide();
        }
    }


    public void Show()
    {
        if (m_isVisible)
        {
            return;
        }

        m_isVisible = true;
        this.CanvasGroup.alpha = 1.0f;
        this.CanvasGroup.blocksRaycasts = this.CanvasGroup.interactable = true;
        // Scrolls to the bottom, where the newest entries are, each time the log is shown.
        this.ScrollRect.normalizedPosition = new Vector2( ScrollRect.normalizedPosition.x, 0 );
    }


    public void Hide()
    {
        if (!m_isVisible)
        {
            return;
        }

        m_isVisible = false;
        this.CanvasGroup.alpha = 0.0f;
        this.CanvasGroup.blocksRaycasts = this.CanvasGroup.interactable = false;

        // Also hides the card popup if visible
        HideCardPopup();
    }

    /// <summary>
    /// Closes any open card popup first so only one is shown.
    /// </summary>
    private void OnPlayerLoggerActionClicked(PlayerLoggerActionPlayed aLogItem)
    {
       if (m_currentCardPopup != null)
        {
            m_currentCardPopup.HideScreen();
        }
       
        ShowCardPopup(aLogItem, aLogItem.GameActionEvent);
    }

    public void ShowCardPopup( PlayerLoggerActionPlayed aLogItem, GameActionEvent actionEvent)
    {
        // Show the card that was played in a screen


        if( actionEvent.Cards == null || actionEvent.Cards.Count == 0 )
        {
            // Cant show the card
            return;
        }

        // Only the first card of the event is shown.
        TM_CardData card = GameManager.Instance.DataSet.CardDataSet.GetCardById( actionEvent.Cards[0] );

        if( card == null )
        {
            return;
        }

        // Stored so OnCardPopupComplete can clear this entry's highlight.
        m_currentCardPopupAction = aLogItem;

        ShowOpponentCardInitInfo showCardScreenInfo = new ShowOpponentCardInitInfo(actionEvent.PlayerLocalID, card.CardId, false, string.Empty, OnCardPopupComplete );
        m_currentCardPopup = ScreenManager.Instance.ShowScreen( EScreen.ShowPlayerLogCardScreen, string.Empty, showCardScreenInfo) as ShowPlayerLogCardScreen;
        // Fade anything in the background
        GameManager.Instance.Game.HUD.GameOptions.ShowBlackOverlay();

        aLogItem.BackgroundActive.gameObject.SetActive(true);

    }
    public void HideCardPopup()
    {
        if( m_currentCardPopup == null)
        {
            return;
        }

        // Closes the popup through its own click handler, which is expected to lead to
        // OnCardPopupComplete.
        m_currentCardPopup.OnPointerClick( null );
    }

    /// <summary>
    /// Clears the overlay, highlight and references so the next click starts fresh.
    /// </summary>
    private void OnCardPopupComplete()
    {
        GameManager.Instance.Game.HUD.GameOptions.HideBlackOverlay();

        if( m_currentCardPopupAction != null)
        {
            m_currentCardPopupAction.BackgroundActive.gameObject.SetActive(false);
            m_currentCardPopupAction = null;
        }

        m_currentCardPopup = null;
    }


}
