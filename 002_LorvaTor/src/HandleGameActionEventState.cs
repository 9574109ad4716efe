using System;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor.LoggerModule;
using LorvaTor.StateMachine;

/// <summary>
/// Handle a regular game action, for example a city upgrade.
/// When an action is done,
/// a plethora of 'call events' are launched, for example the oxygen level has increased,
/// a tile has been placed on the board...
/// 
/// All the gameobjects on the game scene which are listening to
/// the events will be updated...
/// </summary>
[Serializable]
public class HandleGameActionEventState : HandleEventState<GameActionEvent>
{
    public HandleGameActionEventState()
    {
    }

    public override void HandleEvent(GameActionEvent aEventToHandle)
    {
        // Logged before playback, while completion is logged after it in OnActionEventEnded.
        _CurrentGame.PlayerLogger.LogPlayerAction(aEventToHandle);

        // Playback is asynchronous, so the event stays in handling status until the callback runs.
        _CurrentGame.GetGameActionEventPlayer().PlayAll(aEventToHandle, () => OnActionEventEnded(aEventToHandle));
    }

    private void OnActionEventEnded(GameActionEvent aGameActionEvent)
    {
        // Goes through the global game instance rather than _CurrentGame; the status is updated
        // only after the logger finishes.
        GameManager.Instance.Game.PlayerLogger.OnActionDone(aGameActionEvent, () =>
        {
            var message = "Action Phase has finished handling event of type: " + (EActionType)aGameActionEvent.ActionType;
            Logger.Log(message, ELogType.StateMachine);

            UpdateEventStatus();
        });
    }
}
