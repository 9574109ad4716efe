/*
 * Grants one unit of a resource when the chosen board tile carries a placement bonus of the
 * matching type. The tile ID starts at -1, which yields 0, until SetTileID stores it both in the
 * action and in its event's TilePlacement. On handling, the tile is read back from the event
 * before the base class applies the quantity.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;

public class IncreaseResourceByTileBonusPlayerAction : BaseIncreaseResourcePlayerAction
{
    private int m_TileID = -1;

    public IncreaseResourceByTileBonusPlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProdResource) : base(aPlayerID, aResourceType, aIsProdResource)
    {
    }

    public override int Quantity
    {
        get
        {
            // The quantity is 1 whenever the tile's count for the matching bonus is above zero,
            // whatever the size of that count.
            int quantity = 0;
            if (m_TileID != -1)
            {
                var bonusToCheck = BonusTypeHelper.GetCorrespondingBonusType(ResourceType);
                var bonusDict = GameManager.Instance.Game.GameData.BoardData.GetGridElementByID(m_TileID).GetPlacementBonusesCounts();
                if (bonusDict.ContainsKey(bonusToCheck))
                {
                    if (bonusDict[bonusToCheck] > 0)
                    {
                        quantity = 1;
                    }
                }
            }
            return quantity;
        }
    }

    /// <summary>
    /// Writes the tile into the action event as well, so the chosen tile travels with the event.
    /// </summary>
    public void SetTileID(int aNewTileID)
    {
        m_TileID = aNewTileID;

        GameActionEvent actionEvent = GetActionEvent();
        actionEvent.TilePlacement.TileID = aNewTileID;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Takes the tile from the event so a replayed event uses the recorded tile.
        m_TileID = aGameActionEvent.TilePlacement.TileID;
        base.HandleGameActionEvent(aGameActionEvent, aCallback);
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent actionEvent = base.CreateActionEventSpecific();
        // Creates the TilePlacement with -1 so that SetTileID has an object to write into.
        actionEvent.TilePlacement = new RentaBex.PlayReal.Plugin.Domain.GameState.TilePlacementInfo
        {
            TileID = -1
        };
        return actionEvent;
    }
}
