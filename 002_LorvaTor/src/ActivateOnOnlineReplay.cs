/*
 * Suppresses the base replay reaction whenever the game state's next event belongs to the local
 * player, so only other players' events reach ActivateOnReplay.
 */
using LorvaTor;
using UnityEngine;

public class ActivateOnOnlineReplay : ActivateOnReplay
{
    protected override void OnReplayStatusChanged(object aSender, GameReplayStatusChangedArgs aArgs)
    {
        TM_GameInfo gameInfo = MonoSingleton<GameManager>.Instance.Game.GameInfo;
        int localPlayerID = gameInfo.GetMyPlayerLocalId();
        var nextEvent = gameInfo.GameState.GetNextEvent();
       
        // A PlayerChange is judged by the player who last played; a PlayerChange from another
        // player goes straight to the base call.
        if(nextEvent is RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange)
        {
            if(((RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange)nextEvent).LastPlayingPlayerLocalID == localPlayerID)
            {
                return;  
            }
        }
        else if (nextEvent != null && nextEvent.PlayerLocalID == localPlayerID)
        {
            return;
        }

        base.OnReplayStatusChanged(aSender, aArgs);
    }
}
