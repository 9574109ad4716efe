/*
 * A starting card event counts as complete input only when the base checks pass, SelectedCards is
 * not null and Corporation is not -1.
 */
using System;

using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

[Serializable]
public class StartingCardEventInputDoneCondition : InputDoneCondition<StartingCardEvent>
{
    public override bool IsEventValid(StartingCardEvent aInput)
    {
        return base.IsEventValid(aInput)
            && null != aInput.SelectedCards
            && -1 != aInput.Corporation;
    }
}
