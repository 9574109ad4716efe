/*
 * Lists the three game-reserved tile locations, building a new list on every access, so a caller
 * can change its copy without affecting others.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GridTileLocationNameHelper
{
    public static List<EGridTileLocationName> GameReservedTiles { get { return new List<EGridTileLocationName>() { EGridTileLocationName.NoctisCity, EGridTileLocationName.GanymedeColony, EGridTileLocationName.PhobosSpaceHaven }; } }
}
