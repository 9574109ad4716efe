/*
 * A research card selection counts as complete input only when the base player-ID checks pass and
 * SelectedCards is not null.
 */
using System;

using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

[Serializable]
public class SelectResearchCardsEventInputDoneCondition : InputDoneCondition<SelectResearchCardsEvent>
{
    public override bool IsEventValid(SelectResearchCardsEvent aInput)
    {
        return base.IsEventValid(aInput)
            && null != aInput.SelectedCards;
    }
}
