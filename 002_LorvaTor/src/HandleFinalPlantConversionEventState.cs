/*
 * Handles a final plant conversion event. When its first greenery position is still open to the
 * player, it replays the event as a game action. Otherwise it only marks the event as handled.
 */
using System;

using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor.StateMachine;

/// <summary>
/// Handle a regular final greenery conversion.
/// </summary>
[Serializable]
public class HandleFinalPlantConversionEventState : HandleEventState<FinalPlantConversionEvent>
{
    public HandleFinalPlantConversionEventState()
    {
    }

    public override void HandleEvent(FinalPlantConversionEvent aEventToHandle)
    {
        var player = _GameInfo.GetPlayerWithLocalId(aEventToHandle.PlayerLocalID);
        var shouldReplay = DoReplay(aEventToHandle);

        if (shouldReplay)
        {
            var gameAction = player.CreateLastPlantConversionAction(aEventToHandle.GreeneryTilePositions);
            // IsReplay stays true for the whole asynchronous PlayAll and is cleared in the
            // completion callback, before UpdateEventStatus runs.
            _CurrentGame.GameFlow.IsReplay = true;
            _CurrentGame.GetGameActionEventPlayer().PlayAll(gameAction, () =>
            {
                _CurrentGame.GameFlow.IsReplay = false;
                UpdateEventStatus();
            });
            // Returns early so UpdateEventStatus is called once, from the callback, and not a
            // second time here.
            return;
        }

        UpdateEventStatus();
    }

    private bool DoReplay(FinalPlantConversionEvent aEventToHandle)
    {
        // An empty position list means no greenery was placed, so nothing is replayed.
        if (aEventToHandle.GreeneryTilePositions.Count == 0)
        {
            return false;
        }

        var id = aEventToHandle.GreeneryTilePositions[0];
        var gridSlot = _GameData.BoardData.GetGridElementByID(id);
        // Only the first listed position is tested, and its availability decides for the whole
        // list.
        return gridSlot.IsAvailableForPlayer(aEventToHandle.PlayerLocalID);
    }
}
