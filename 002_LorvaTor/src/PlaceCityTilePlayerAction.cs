/*
 * Places a city tile and, when the AI picks a slot, raises each candidate slot's score by its
 * adjacent greenery. The player-ID-only constructor sets the city placement rule and tile type
 * itself, while the AddTileAction constructor leaves both to the base.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class PlaceCityTilePlayerAction : PlaceTilePlayerAction{

    public PlaceCityTilePlayerAction(int aPlayerID) 
        :   base(aPlayerID)
    {
       
        _TilePlacementRule = ETilePlacementRules.CityRules;
        _GridTileType = EGridTileType.City;
    }


    public PlaceCityTilePlayerAction(int aPlayerID, AddTileAction aAddTileAction) 
        :   base(aPlayerID, aAddTileAction)
    {

    }

    protected override void UpdateTilePositionValues(Dictionary<TM_GridSlotTileData, float> aAvailableTilePositions)
    {
        TM_GameBoardData lGameBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.BoardData;
        for (int i = 0; i < aAvailableTilePositions.Keys.Count; i++)
        {
            TM_GridSlotTileData lGridSlotTileData = aAvailableTilePositions.Keys.ElementAt(i);
            List<TM_GridSlotTileData> lNeighborTilesWithGreenery = lGameBoardData.GetTileSlotsInRange(lGridSlotTileData.TileID, EGridTileType.Greenery, 1);
            // Each candidate gains VictoryPointValue per greenery slot within range 1: two
            // adjacent greeneries with a value of 1.5 add 3.
            aAvailableTilePositions[lGridSlotTileData] += lNeighborTilesWithGreenery.Count * m_PlayerDynamicValues.VictoryPointValue;
        }
    }
}
