using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using System;
using System.Collections.Generic;

using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.StateMachine;

using UnityEngine;

// A RequestInputState that ask a player to play a generic game action.
[Serializable]
public class RequestGameActionEventState : RequestInputState<GameActionEvent>
{
    public override GameActionEvent GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        return new GameActionEvent( aPlayerID, aProxyPlayerID, -1 );
    }

    public override void RequestInput()
    {
        IEvent currentEvent = _EventProvider.CurrentEvent;

        TM_Player player = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.PlayerLocalID );
        TM_Player proxyPlayer = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.ProxyPlayerLocalID );

        player.NbActionsLeft = GetRemainingActionsCount( player );

        player.SelectAction( proxyPlayer );
    }

    /// <summary>
    /// Counts back from the newest event in this generation, one action per event, stopping at a
    /// PlayerChange or at another player's event. Example: with a maximum of 2 and one own action
    /// since the last change, 1 is left. Any EndTurn gives 0.
    /// </summary>
    protected virtual int GetRemainingActionsCount( TM_Player aPlayer )
    {
        int generationLevel = CurrentGameData.GenerationLevel;
        List<IEvent> currentGenerationHistory = _EventHistory.GetGenerationEventHistory( generationLevel, TM_EventHistory.EStatus.None );

        int availableActions = GameManager.Instance.DataSet.MaxNbActionPerTurn;
        int playerLocalID = aPlayer.LocalID;

        // Starting at the most recent event...
        for( int i = currentGenerationHistory.Count - 1; i >= 0 && availableActions > 0; --availableActions, --i )
        {
            IEvent eventInHistory = currentGenerationHistory[i];

            // if a player has passed or the event is not from player, then we have completed counting back.
            if( eventInHistory is PlayerChange ||
                eventInHistory.PlayerLocalID != playerLocalID )
            {
                break;
            }

            if( eventInHistory is GameActionEvent )
            {
                GameActionEvent gameAction = (GameActionEvent)eventInHistory;

                // ...and the record is an end turn event where the player passed then they will no longer be able to play any actions this turn
                if( gameAction.ActionType == (int)EActionType.EndTurn )
                {
                    return 0;
                }

                // Otherwise, if it was a card action, standard action or pass, the player will lose an action (repeated behaviour).
            }
        }

        return availableActions;
    }
}
