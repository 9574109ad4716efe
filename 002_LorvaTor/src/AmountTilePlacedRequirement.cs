/*
 * Counts the tiles already on the board that match a tile type, optionally keeps only the current
 * local player's tiles and then only Mars slots, and passes when that count reaches Value. Both
 * filters narrow the same sequence before it is counted once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;

[Serializable]
public class AmountTilePlacedRequirement : TM_CardRequirement
{
    public EGridTileType TileType;
    public bool          OnlyFromOwner;
    public bool          OnMars = true;

    public override bool IsValid()
    {
        TM_GameBoardData gameBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.BoardData;
        // The requested type is widened to its derived types first, so placed tiles of any derived
        // type also count.
        List<EGridTileType> gridTileTypes = GridTileTypeHelper.GetDerivedTileTypes(TileType);
        IEnumerable<TM_GridSlotTileData> tileDatas = gameBoardData.GetPlacedTiles(gridTileTypes);
        if (OnlyFromOwner) {
            int localPlayerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
            tileDatas = BoardDataUtils.GetOwnedPlacedTiles(tileDatas, localPlayerId);
        }

        if (OnMars) {
            tileDatas = BoardDataUtils.GetMarsSlots(tileDatas);
        }

        int placedTileCount = tileDatas.Count();

        if (placedTileCount < Value) {
            return false;
        }

        return true;
    }

    public override bool CanFulfillRequirement()
    {
        return true;
    }
}
