/*
 * Ends a draft sub-phase on the base multi-turn rules; unlike the draft phase condition it
 * compares no card counts, so any handled draft card event marks its sender.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class EndSubDraftPhaseCondition : EndMultiTurnPhaseCondition<DraftCardEvent>
{
    protected override void AttachListeners()
    {
        base.AttachListeners();
        HandleEventState<DraftCardEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<DraftCardEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
