/*
 * Ends the final plant conversion phase on the base multi-turn rules; IsEndPhaseEvent keeps its
 * default, so any handled final plant conversion event marks its sending player.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class EndFinalPlantConversionPhaseCondition : EndMultiTurnPhaseCondition<FinalPlantConversionEvent>
{
    protected override void AttachListeners()
    {
        base.AttachListeners();
        HandleEventState<FinalPlantConversionEvent>.GameStateEventHandled += OnGenericEventHandled;
    }

    protected override void DetachListeners()
    {
        base.DetachListeners();
        HandleEventState<FinalPlantConversionEvent>.GameStateEventHandled -= OnGenericEventHandled;
    }
}
