/*
 * Produces the PlayerChange that moves play to the next player in the game state's NextPlayers
 * list.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using System;
using System.Collections.Generic;

using LorvaTor;

// A RequestInputState that sends the next player to play.
[Serializable]
public class RequestPlayerChangeState : RequestInputState<PlayerChange>
{
    public override PlayerChange GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        // aPlayerID is the player who just played; the returned event is addressed to the new
        // player.
        int newPlayerID = GetNextPlayerLocalID( CurrentGameInfo.GameState.Base.NextPlayers, aPlayerID );

        return new PlayerChange( newPlayerID, aProxyPlayerID )
        {
            LastPlayingPlayerLocalID = aPlayerID
        };
    }

    /// <summary>
    /// Nothing is asked of any player; the PlayerChange built in GetDefaultInput stays the current
    /// event.
    /// </summary>
    public override void RequestInput()
    {
    }

    public virtual int GetNextPlayerLocalID( List<int> aNextPlayers, int aPreviousPlayerID )
    {
           int currentPlayerIdx = aNextPlayers.IndexOf(aPreviousPlayerID);
           // Wraps around. With [3,1,2] and previous 2: index 2 becomes (2+1)%3 = 0, giving 3. An
           // ID not in the list gives index -1, so the first entry is chosen.
           int nextPlayerIdx = (currentPlayerIdx + 1) % aNextPlayers.Count;

           return aNextPlayers[nextPlayerIdx];
    }
}
