/*
 * A PlayerChange counts as complete input only when the base player-ID checks pass and
 * LastPlayingPlayerLocalID is not -1.
 */
using System;

using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

[Serializable]
public class PlayerChangeInputDoneCondition : InputDoneCondition<PlayerChange>
{
    public override bool IsEventValid(PlayerChange aInput)
    {
        return base.IsEventValid(aInput)
            && -1 != aInput.LastPlayingPlayerLocalID;
    }
}
