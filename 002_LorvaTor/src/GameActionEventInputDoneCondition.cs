/*
 * A game action event counts as complete input only when the base player-ID checks pass and
 * ActionType is not -1.
 */
using System;

using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

[Serializable]
public class GameActionEventInputDoneCondition : InputDoneCondition<GameActionEvent>
{
    public override bool IsEventValid(GameActionEvent aInput)
    {
        return base.IsEventValid(aInput)
            && -1 != aInput.ActionType;
    }
}
