/*
 * Finds and highlights the board slots where one player may place a tile. The player id is fixed
 * at construction and passed to each board query. GetTilesByRule maps a placement rule to one
 * TM_GameBoardData query, and an overload can narrow the result to named locations. The
 * HighlightTiles overloads resolve a rule against the current game's board data and then call
 * HexagonalBoard.HighlightTile for each slot. During an active tutorial with a setup, slots
 * forbidden for an AI-controlled player are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TilePlacementController
{
    private readonly int m_PlayerID;

    public TilePlacementController(int aPlayerID)
    {
        m_PlayerID = aPlayerID;
    }

    public List<TM_GridSlotTileData> GetTilesByRule(ETilePlacementRules aPlacementRules, TM_GameBoardData aBoardData)
    {
        // Each rule calls one board query; AnywhereButNoctisRules and AnywhereButWater share the
        // same land query.
        switch (aPlacementRules)
        {
            case ETilePlacementRules.GreeneryRules:
                return aBoardData.GetAvailableGreenerySlots(m_PlayerID);
            case ETilePlacementRules.OceanRules:
                return aBoardData.GetAvailableOceanSlots();
            case ETilePlacementRules.CityRules:
                return aBoardData.GetAvailableCitySlots(m_PlayerID);
            case ETilePlacementRules.AnywhereButNoctisRules:
            case ETilePlacementRules.AnywhereButWater:
                return aBoardData.GetAvailableLandSlots(m_PlayerID);
            case ETilePlacementRules.MiningAreaRules:
                return aBoardData.GetAvailableMiningRightsSlots(m_PlayerID);
            case ETilePlacementRules.MiningAreaAdjacentToYouRules:
                return aBoardData.GetAvailableMiningAreaSlots(m_PlayerID);
            case ETilePlacementRules.NoAdjacentTilesRules:
                return aBoardData.GetAvailableLandSlotsWithoutAdjacentTile(m_PlayerID);
            case ETilePlacementRules.AdjacentToCity:
                // The last argument is the number of matching neighbouring tiles required, 1 here
                // and 2 for AdjacentToTwoCities.
                return aBoardData.GetAvailableLandSlotsNear(m_PlayerID, GridTileTypeHelper.CityTileTypes, 1);
            case ETilePlacementRules.AdjacentToTwoCities:
                return aBoardData.GetAvailableLandSlotsNear(m_PlayerID, GridTileTypeHelper.CityTileTypes, 2);
            case ETilePlacementRules.AdjacentToGreenery:
                return aBoardData.GetAvailableLandSlotsNear(m_PlayerID, EGridTileType.Greenery, 1);
            case ETilePlacementRules.GanymedeRule:
                return aBoardData.GetAvailableNamedSlots(m_PlayerID, EGridTileLocationName.GanymedeColony);
            case ETilePlacementRules.PhobosRule:
                return aBoardData.GetAvailableNamedSlots(m_PlayerID, EGridTileLocationName.PhobosSpaceHaven);
            case ETilePlacementRules.AllAvailableRules:
                return aBoardData.GetAvailableSlots(m_PlayerID);
            // An unhandled rule is logged and gives an empty list, so no slot gets highlighted.
            default:
                Debug.LogError("[TilePlacementController] placement rules of type " + aPlacementRules +
                               " are not handled");
                return new List<TM_GridSlotTileData>();
        }
    }

    public List<TM_GridSlotTileData> GetTilesByRule(ETilePlacementRules aPlacementRules,
        TM_GameBoardData aBoardData, List<EGridTileLocationName> aGridTileLocationNames)
    {
        var currentTiles = GetTilesByRule(aPlacementRules, aBoardData);
        // An empty name list means no filter at all, not "no slots"; a null list makes Any() throw
        // ArgumentNullException.
        if (aGridTileLocationNames.Any())
        {
            currentTiles = currentTiles.GetNamedSlots(aGridTileLocationNames).ToList();
        }

        return currentTiles;
    }

    public void HighlightTiles(List<TM_GridSlotTileData> aTiles)
    {
        bool isTutorialState = false;
        var tutorial = TM_TutorialManager.Instance.CurrentTMTutorial;
        // The player is looked up only while a tutorial with a setup is active.
        if (TM_TutorialManager.Instance.IsTutorialActive() && tutorial.Setup != null)
        {
            TM_Player currentPlayer = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(m_PlayerID);
            // Filtering applies only when this controller's player is driven by a TM_AIAgent.
            if (currentPlayer.Agent is TM_AIAgent)
            {
                isTutorialState = true;
            }
        }

        HexagonalBoard board = GameManager.Instance.Game.Board;
        foreach (TM_GridSlotTileData data in aTiles)
        {
            if (isTutorialState) {
                // Slots whose TileID appears in NonAllowedAITilePlacement are not highlighted; all
                // other slots are.
                if(tutorial != null && tutorial.Setup.NonAllowedAITilePlacement.Contains(data.TileID))
                {
                    continue;
                }
            }
                
            board.HighlightTile(data.TileID);
        }
    }

    public void HighlightTiles(ETilePlacementRules aTilePlacementRules)
    {
        List<TM_GridSlotTileData> currentTiles = GetTilesByRule(aTilePlacementRules, GameManager.Instance.Game.GameData.BoardData);
        HighlightTiles(currentTiles);
    }

    public void HighlightTiles(ETilePlacementRules aTilePlacementRules, List<EGridTileLocationName> aGridTileLocationNames)
    {
        List<TM_GridSlotTileData> currentTiles = GetTilesByRule(aTilePlacementRules, 
                                                                GameManager.Instance.Game.GameData.BoardData,
                                                                aGridTileLocationNames);
        HighlightTiles(currentTiles);
    }

    /// <summary>
    /// Takes raw tile ids and highlights every one of them, with no rule lookup or tutorial
    /// filtering.
    /// </summary>
    public void HighlightTiles(List<int> aTiles)
    {
        for (int i = 0; i < aTiles.Count; i++)
        {
            GameManager.Instance.Game.Board.HighlightTile(aTiles[i]);
        }
    }
}
