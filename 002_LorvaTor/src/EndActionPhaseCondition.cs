/*
 * Ends the action phase on the shared multi-turn rules, where only an end-turn action of type pass
 * counts as a player's closing event.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using UnityEngine;

public class EndActionPhaseCondition : EndMultiTurnPhaseCondition<GameActionEvent>
{
    protected override bool IsEndPhaseEvent(GameActionEvent aPhaseEvent)
    {
        // An EndTurn action with any other end-turn type does not mark the player.
        return aPhaseEvent.ActionType == (int)EActionType.EndTurn
               && aPhaseEvent.TurnEndType == (int)EEndTurnType.Pass;
    }

    protected override void AttachListeners()
    {
        base.AttachListeners();
        // Routes handled game action events into the base per-player tracking.
        HandleEventState<GameActionEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<GameActionEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
