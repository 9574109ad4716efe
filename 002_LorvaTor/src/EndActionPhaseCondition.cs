using RentaBex.PlayReal.Game.Domain.GameState.Events;
using UnityEngine;

/// <summary>
/// The action phase ends for a player only on a finish-turn action whose end type is a pass. A
/// finish without a pass does not count.
/// </summary>
public class EndActionPhaseCondition : EndMultiTurnPhaseCondition<GameActionEvent>
{
    protected override bool IsEndPhaseEvent(GameActionEvent aPhaseEvent)
    {
        return aPhaseEvent.ActionType == GameActionEvent.EGameActionType.GA_FINISH_TURN
               && aPhaseEvent.TurnEndType == GameActionEvent.EGameActionType.GA_END_PASS;
    }

    protected override void AttachListeners()
    {
        base.AttachListeners();
        HandleEventState<GameActionEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<GameActionEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
