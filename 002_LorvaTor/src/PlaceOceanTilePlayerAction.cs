/*
 * Places an ocean tile with a child action that raises the ocean level by 1. Once the ocean level
 * has reached its maximum, the action cannot be played and needs no input, and its sub-events are
 * cleared. Handling then skips placement and only invokes the callback. Only the player-ID-only
 * constructor sets the ocean placement rule and tile type here.
 */
using UnityEngine;
using RentaBex.PlayReal.Game.Domain.GameState;
using LorvaTor;
using RentaBex.PlayReal;
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class PlaceOceanTilePlayerAction : PlaceTilePlayerAction {
    public PlaceOceanTilePlayerAction(int aPlayerID) : base(aPlayerID)
    {
        CreateChildAction();
        _TilePlacementRule = ETilePlacementRules.OceanRules;
        _GridTileType = EGridTileType.Ocean;
    }

    public PlaceOceanTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction)
        : base(aPlayerID, aAddTileAction)
    {
        CreateChildAction();
    }

    private void CreateChildAction()
    {
        IncreaseGlobalParameterPlayerAction lResourceTransformation = new IncreaseGlobalParameterPlayerAction(PlayerID, EGlobalParameter.OceanLevel, 1);
        AddChildAction(lResourceTransformation);
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        return !MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.HasReachedMaxValue() && base.EvaluateCanPlayActionSpecific();
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        if (MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.HasReachedMaxValue())
        {
            if (aGameActionEvent != null)
            {
                // Clearing the sub-events drops the ocean-level child from the event, since no
                // tile will be placed.
                aGameActionEvent.SubActionEvents.Clear();
            }
            return false;
        }
        return base.RequireInputToCompleteAction(aGameActionEvent);
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Checked again at handling, so an event arriving at max level completes without running
        // the base placement.
        if (MonoSingleton<GameManager>.Instance.Game.GameData.OceanLevel.HasReachedMaxValue())
        {
            if (aCallback != null)
            {
                aCallback.Invoke();
            }
            return;
        }
        base.HandleGameActionEvent(aGameActionEvent, aCallback);

    }
}
