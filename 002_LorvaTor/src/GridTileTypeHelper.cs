/*
 * Groups grid tile types into land, city and water families. Each property builds a fresh list on
 * every access.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GridTileTypeHelper
{
    public static List<EGridTileType> LandSlotTypes { get { return new List<EGridTileType>() { EGridTileType.Normal, EGridTileType.ReservedForPlayer }; } }
    public static List<EGridTileType> CityTileTypes { get { return new List<EGridTileType>() { EGridTileType.Capital, EGridTileType.City }; } }
    public static List<EGridTileType> WaterTileTypes { get { return new List<EGridTileType>() { EGridTileType.Ocean, EGridTileType.Flooding }; } }

    /// <summary>
    /// Expands a base type into its family: Normal gives Normal and ReservedForPlayer, City gives
    /// Capital and City, and Ocean gives Ocean and Flooding. Any other type gives a list holding
    /// just itself.
    /// </summary>
    public static List<EGridTileType> GetDerivedTileTypes(EGridTileType aBaseTileType)
    {
        switch (aBaseTileType)
        {
            case EGridTileType.Normal:
                return LandSlotTypes;
            case EGridTileType.City:
                return CityTileTypes;
            case EGridTileType.Ocean:
                return WaterTileTypes;
            default:
                return new List<EGridTileType>() { aBaseTileType };
        }
    }
}
