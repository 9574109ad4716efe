/*
 * Input-done condition for final plant conversion events: besides the base player-ID checks, the
 * event must carry a non-null list of greenery tile positions.
 */
using System;

using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

[Serializable]
public class FinalPlantConversionEventInputDoneCondition : InputDoneCondition<FinalPlantConversionEvent>
{
    public override bool IsEventValid(FinalPlantConversionEvent aInput)
    {
        return base.IsEventValid(aInput)
            && null != aInput.GreeneryTilePositions;
    }
}
