/*
 * A starting corporation event counts as complete input only when the base player-ID checks pass
 * and Corporation is not -1.
 */
using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public class StartingCorporationEventInputDoneCondition : InputDoneCondition<StartingCorporationEvent>
{
    public override bool IsEventValid(StartingCorporationEvent aInput)
    {
        return base.IsEventValid(aInput)
            && -1 != aInput.Corporation;
    }
}
