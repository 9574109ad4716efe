/*
 * Extends ocean placement with a child StealResourcePlayerAction aimed at opponents. Once a tile
 * is chosen, UpdateActionEvent records as victims each opponent who owns a tile within range 1 of
 * it. HandleGameActionEvent passes that list to the steal action before the ocean placement runs.
 */
using LorvaTor;
using LorvaTor.Localization;
using System.Collections.Generic;
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class PlaceFloodingTilePlayerAction : PlaceOceanTilePlayerAction
{
    private StealResourcePlayerAction m_StealAction;

	public PlaceFloodingTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction)
        :   base(aPlayerID, aAddTileAction)
    {
        m_StealAction = new StealResourcePlayerAction(PlayerID, EResourceType.MegaCredit, false, -4, false, ECardTarget.Opponents);
        AddChildAction(m_StealAction);
    }

    /// <summary>
    /// Builds the list of opponents by removing the acting player, then adds each neighbor tile's
    /// owner once; two neighbor tiles owned by the same opponent list that opponent once.
    /// </summary>
    private List<int> GetVictimsFromTilePlacement(int aTileID)
    {
        TM_Game lGame = MonoSingleton<GameManager>.Instance.Game;
        List<TM_GridSlotTileData> lNeighborTiles = lGame.GameData.BoardData.GetTileSlotsInRange(aTileID, 1);
        List<int> lVictimPlayersLocalID = new List<int>(lGame.GameInfo.GetPlayersLocalIDs());
        lVictimPlayersLocalID.Remove(PlayerID);
        List<int> lPlayersImpacted = new List<int>(lVictimPlayersLocalID.Count);

        foreach(TM_GridSlotTileData lNeighborTileSlot in lNeighborTiles)
        {
            if (lNeighborTileSlot.IsOwned(lVictimPlayersLocalID) && !lPlayersImpacted.Contains(lNeighborTileSlot.PlacedTile.OwnerID))
            {
                lPlayersImpacted.Add(lNeighborTileSlot.PlacedTile.OwnerID);
            }
        }

        return lPlayersImpacted;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent lGameActionEvent = base.CreateActionEventSpecific();
        // Starts with an empty victim list, so the event has one even before a tile is picked.
        lGameActionEvent.VictimsPlayerIDs = new List<int>();
        return lGameActionEvent;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Must be set before the base handles the event, so the steal child sees the victims
        // recorded for the chosen tile.
        m_StealAction.PossibleVictims = aGameActionEvent.VictimsPlayerIDs;
        base.HandleGameActionEvent(aGameActionEvent, aCallback);
    }

    protected override void UpdateActionEvent(GameActionEvent aActionEvent, TM_GridSlotTileData aTileSlot)
    {
        base.UpdateActionEvent(aActionEvent, aTileSlot);
        aActionEvent.VictimsPlayerIDs = GetVictimsFromTilePlacement(aTileSlot.TileID);
    }
}
