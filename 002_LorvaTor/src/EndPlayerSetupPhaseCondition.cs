/*
 * Ends the player setup phase on the base multi-turn rules; IsEndPhaseEvent keeps its default, so
 * every handled starting card event marks its sender.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using LorvaTor.StateMachine;
using UnityEngine;

public class EndPlayerSetupPhaseCondition : EndMultiTurnPhaseCondition<StartingCardEvent>
{
    protected override void AttachListeners()
    {
        base.AttachListeners();
        HandleEventState<StartingCardEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<StartingCardEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
