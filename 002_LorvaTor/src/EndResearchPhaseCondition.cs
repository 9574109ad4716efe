/*
 * Ends the research phase on the base multi-turn rules; every handled select research cards event
 * marks its sending player as done.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class EndResearchPhaseCondition : EndMultiTurnPhaseCondition<SelectResearchCardsEvent>
{
    protected override void AttachListeners()
    {
        base.AttachListeners();
        HandleEventState<SelectResearchCardsEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<SelectResearchCardsEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
