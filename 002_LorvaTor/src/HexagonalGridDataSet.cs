/*
 * Asset holding the hex grid's size and its tile descriptions. Changing the size discards the
 * tiles that fall outside the new bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class HexagonalGridDataSet : ScriptableObject
{
    public int GridSize;
    public bool ShowGridTiles;
    public List<HexagonalGridTileInfo> GridTiles = new List<HexagonalGridTileInfo>();

    public void ChangeGridSize(int aNewGridSize)
    {
        // Only a changed, odd, non-negative size is accepted. An odd size keeps a centre tile with
        // equal reach on every side.
        if(GridSize == aNewGridSize || aNewGridSize % 2 != 1 || aNewGridSize < 0)
        {
            return;
        }

        GridSize = aNewGridSize;
        var lCeilRoofSize = aNewGridSize / 2;
        // Iterates backwards so that RemoveAt does not shift tiles not yet checked. Example: a new
        // size of 5 gives a limit of 2, so a tile at (3, -1, -2) is removed.
        for (var lTileIndex = GridTiles.Count - 1; lTileIndex >= 0; lTileIndex--)
        {
            if(Mathf.Abs(GridTiles[lTileIndex].TilePosition.x) > lCeilRoofSize
                || Mathf.Abs(GridTiles[lTileIndex].TilePosition.y) > lCeilRoofSize
                || Mathf.Abs(GridTiles[lTileIndex].TilePosition.z) > lCeilRoofSize)
            {
                GridTiles.RemoveAt(lTileIndex);
            }
        }
    }
}

[System.Serializable]
public class HexagonalGridTileInfo
{
    public int TileID;
    public Vector3 TilePosition;
    public EGridTileType TileType;
    public EGridTileLocationName LocationName;
    public List<EBonusType> Bonuses = new List<EBonusType>();
}
