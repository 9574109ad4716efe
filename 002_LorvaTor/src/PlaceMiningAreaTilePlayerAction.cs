/*
 * Generic tile placement whose two children grant steel and titanium bonuses from the chosen tile.
 * Whenever a tile is known, the tile ID is pushed to both children: during AI valuation, after a
 * selection updates the event, and at handling when no input is needed. If the parent is a card
 * action, each child's settings are also copied into the matching production
 * IncreaseResourceAction of the card's data.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using System.Collections.Generic;
using System.Linq;
using System;

public class PlaceMiningAreaTilePlayerAction : PlaceGenericTilePlayerAction
{
    public PlaceMiningAreaTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction)
        :base(aPlayerID, aAddTileAction)
    {
        // There is one bonus child per resource type, steel then titanium, both for the acting
        // player.
        IncreaseResourceByTileBonusPlayerAction lIncreaseResourceByTileBonus = new IncreaseResourceByTileBonusPlayerAction(PlayerID, EResourceType.Steel, true);
        AddChildAction(lIncreaseResourceByTileBonus);
        lIncreaseResourceByTileBonus = new IncreaseResourceByTileBonusPlayerAction(PlayerID, EResourceType.Titanium, true);
        AddChildAction(lIncreaseResourceByTileBonus);
    }

    public override float EvaluateAIValueSpecific()
    {
        float lValue = base.EvaluateAIValueSpecific();
        // The base value is computed first; the tile from the current action event is then pushed
        // to the bonus children.
        int lTileID = GetActionEvent().TilePlacement.TileID;
        IEnumerable<IncreaseResourceByTileBonusPlayerAction> lBonusChildActions = ChildActions.OfType<IncreaseResourceByTileBonusPlayerAction>();
        foreach (IncreaseResourceByTileBonusPlayerAction lBonusChildAction in lBonusChildActions)
        {
            lBonusChildAction.SetTileID(lTileID);
        }

        return lValue;
    }

    protected override void UpdateActionEvent(GameActionEvent aActionEvent, TM_GridSlotTileData aTileSlot)
    {
        base.UpdateActionEvent(aActionEvent, aTileSlot);
        UpdateDataWithSelectedTile(aTileSlot.TileID);
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // When no input is required, the tile is taken from the event, and the children are
        // updated before the base handles the placement.
        if(!RequireInputToCompleteAction(aGameActionEvent))
        {
            UpdateDataWithSelectedTile(aGameActionEvent.TilePlacement.TileID);
        }
        base.HandleGameActionEvent(aGameActionEvent, aCallback);
    }

    private void UpdateDataWithSelectedTile(int aTileID)
    {
        IEnumerable<IncreaseResourceByTileBonusPlayerAction> lBonusChildActions = ChildActions.OfType<IncreaseResourceByTileBonusPlayerAction>();
        CardPlayerAction lParentCard = ParentAction as CardPlayerAction;
        foreach (IncreaseResourceByTileBonusPlayerAction lBonusChildAction in lBonusChildActions)
        {
            lBonusChildAction.SetTileID(aTileID);
            if(lParentCard != null)
            {
                // Picks the card's first IncreaseResourceAction that is flagged
                // DoNotCreatePlayerAction, is a production increase and has the child's resource
                // type, so the card data mirrors that bonus child.
                IncreaseResourceAction lAction = lParentCard.CardData.Actions.OfType<IncreaseResourceAction>().FirstOrDefault(action => action.DoNotCreatePlayerAction && action.ResourceType == lBonusChildAction.ResourceType && action.IsResourceProduction);
                string lDefaultMsg = string.Format("The card n°{0} doesn't have an {1} with the resource type {2}!", lParentCard.CardData.CardId, typeof(IncreaseResourceAction).Name, lBonusChildAction.ResourceType);
                lAction.CopyFromPlayerAction(lBonusChildAction);
            }
        }
    }
}
