using System.Collections.Generic;

using RentaBex.PlayReal.Game.Domain.GameState.Events;

using LorvaTor;

using UnityEngine;

// A RequestPlayerChangeState that checks if all players are out of actions.
public class RequestActionPlayerChangeState : RequestPlayerChangeState
{
    [SerializeField]
    private StandardLastTurnCondition m_StandardLastTurnCondition;

    /// <summary>
    /// Passes are counted only from this generation's EndTurn events of type Pass, so each
    /// generation starts with nobody passed.
    /// </summary>
    public override int GetNextPlayerLocalID( List<int> aNextPlayers, int aPreviousPlayerID )
    {
        int playerCount = aNextPlayers.Count;
        int currentGenerationLevel = GetCurrentGame().GameData.GenerationLevel;

        // determine which players have passed up to this point
        List<GameActionEvent> gameEvents = _EventHistory.GetGenerationEventHistory<GameActionEvent>( currentGenerationLevel );
        HashSet<int> playersPassed = new HashSet<int>();
        for( int idx = 0; idx < gameEvents.Count; ++idx )
        {
            GameActionEvent gameEvent = gameEvents[idx];

            if( gameEvent.ActionType == (int)EActionType.EndTurn &&
                gameEvent.TurnEndType == (int)EEndTurnType.Pass )
            {
                playersPassed.Add( gameEvent.PlayerLocalID );
            }

        }

        // if all players have passed, then start production early.
        if( playersPassed.Count == playerCount )
        {
            // When everyone has passed, the returned ID depends on the last turn condition: the
            // first player in generation order if it is met, else the second.
            // GenerationPlayerOrder[1] needs at least two players.
            return m_StandardLastTurnCondition.IsSatisfied() ? CurrentGameInfo.GenerationPlayerOrder[0] : CurrentGameInfo.GenerationPlayerOrder[1];
        }

        // otherwise, determine the remaining action counts
        int selectableIdx = -1;
        
        // determine who played before this and skip the current player in the while loop below
        int previousIdx = aNextPlayers.IndexOf( aPreviousPlayerID );
        
        // track who we have evaluated so far to know if we've looped all the way around
        int checkCount = 0;
        
        // we want to have at least one selectable index, and we want to know if we've stepped all the way around to the start again
        int currentIdx = ( previousIdx + 1 ) % playerCount;
        // Walks at most once round the list, starting after the previous player. The previous
        // player is checked last, so they can play again if everyone else has passed.
        while( checkCount < playerCount &&
               selectableIdx == -1 )
        {
            int currentPlayerLocalID = aNextPlayers[currentIdx];

            // if the player at this location has passed...
            if( playersPassed.Contains( currentPlayerLocalID ) )
            {
                // ...skip this index
            }

            else
            {
                // ...otherwise set this as the selectable index
                selectableIdx = currentIdx;
            }
            checkCount++;
            currentIdx = ( currentIdx + 1 ) % playerCount;
        }

        // return the selectable index
        return aNextPlayers[selectableIdx];
    }
}
