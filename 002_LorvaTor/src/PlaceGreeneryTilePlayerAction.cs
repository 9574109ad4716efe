/*
 * Places a greenery tile with a child action that raises the oxygen level by 1 on every
 * constructor path. Two constructors set the greenery placement rule and tile type themselves,
 * while the AddTileAction constructor leaves both to the base. When the AI picks a slot, each
 * candidate is scored up for the acting player's adjacent city tiles and down for opponents'
 * adjacent city tiles.
 */
using System.Collections.Generic;
using UnityEngine;
using RentaBex.PlayReal.Game.Domain.GameState;
using LorvaTor;
using RentaBex.PlayReal;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using System.Linq;

public class PlaceGreeneryTilePlayerAction : PlaceTilePlayerAction {
    public PlaceGreeneryTilePlayerAction(int aPlayerID)
        :base(aPlayerID)
    {
        CreateChildAction();
        _TilePlacementRule = ETilePlacementRules.GreeneryRules;
        _GridTileType = EGridTileType.Greenery;
    }

    public PlaceGreeneryTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction)
        :base(aPlayerID, aAddTileAction)
    {
        CreateChildAction();
    }

    public PlaceGreeneryTilePlayerAction(int aPlayerID, int aTileID)
        :base(aPlayerID, aTileID)
    {
        CreateChildAction();
        _TilePlacementRule = ETilePlacementRules.GreeneryRules;
        _GridTileType = EGridTileType.Greenery;
    }

    private void CreateChildAction()
    {
        IncreaseGlobalParameterPlayerAction lResourceTransformation = new IncreaseGlobalParameterPlayerAction(PlayerID, EGlobalParameter.OxygenLevel, 1);
        AddChildAction(lResourceTransformation);
    }

    protected override void UpdateTilePositionValues(Dictionary<TM_GridSlotTileData, float> aAvailableTilePositions)
    {

        TM_GameBoardData lGameBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.BoardData;
        List<EGridTileType> lCityTiles = GridTileTypeHelper.CityTileTypes;
        for (int i = 0; i < aAvailableTilePositions.Keys.Count; i++)
        {
            TM_GridSlotTileData lGridSlotTileData = aAvailableTilePositions.Keys.ElementAt(i);
            // Each city-type tile the acting player owns within range 1 adds VictoryPointValue.
            List<TM_GridSlotTileData> lNeighborTilesWithGreenery = lGameBoardData.GetOwnedTilesInRange(lGridSlotTileData.TileID, lCityTiles, PlayerID, 1);
            aAvailableTilePositions[lGridSlotTileData] += lNeighborTilesWithGreenery.Count * m_PlayerDynamicValues.VictoryPointValue;
            // Each opponent's city-type tile subtracts the same amount: with 2 own cities, 1
            // opponent city and a value of 1, the slot gains a net 1.
            List<TM_GridSlotTileData> lNeighborTilesWithCity = lGameBoardData.GetOpponentsTilesInRange(lGridSlotTileData.TileID, lCityTiles, PlayerID, 1);
            aAvailableTilePositions[lGridSlotTileData] -= lNeighborTilesWithCity.Count * m_PlayerDynamicValues.VictoryPointValue;
        }
    }
}
