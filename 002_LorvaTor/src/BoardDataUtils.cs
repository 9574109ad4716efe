/*
 * Filters sequences of board slot data for move selection and board queries, as LINQ extension
 * methods that chain onto one another. Each filter is deferred, so nothing is checked until the
 * result is enumerated. The adjacency filters read the board from the GameManager singleton when
 * the method is called, and at enumeration ask it for the slots within range 1 of each candidate.
 * GetPlacedTiles is the base that the typed, owned and opponent variants build on: it drops slots
 * still available to anyone and reservations.
 */
using System.Collections.Generic;
using System.Linq;

public static class BoardDataUtils
{
    /// <summary>
    /// True only when the data is non-null, the player is found by its local ID, its agent is a
    /// HumanAgent, and that ID equals the local player's ID. A missing player gives false, not an
    /// exception.
    /// </summary>
    public static bool IsLocalHumanPlayer(TM_PlayerBoardData aPlayerData)
    {
        if (aPlayerData == null)
        {
            return false;
        }
        TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(aPlayerData.PlayerLocalID);
        if (player == null)
        {
            return false;
        }
        bool isHuman = player.Agent is LorvaTor.EltaVio.HumanAgent;
        return isHuman && aPlayerData.PlayerLocalID == GameManager.Instance.Game.GameInfo.GetMyPlayerLocalId();
    }

    public static IEnumerable<TM_GridSlotTileData> GetMarsSlots(this IEnumerable<TM_GridSlotTileData> aSelf)
    {
        return aSelf.Where(tileSlot => tileSlot.IsOnMars());
    }

    public static IEnumerable<TM_GridSlotTileData> GetAvailableSlots(this IEnumerable<TM_GridSlotTileData> aSelf, int aPlayerID)
    {
        return aSelf.Where(tileSlot => tileSlot.IsAvailableForPlayer(aPlayerID));
    }

    public static IEnumerable<TM_GridSlotTileData> GetWaterSlots(this IEnumerable<TM_GridSlotTileData> aSelf)
    {
        return aSelf.Where(tileSlot => tileSlot.IsOfType(GridTileTypeHelper.WaterTileTypes));
    }

    public static IEnumerable<TM_GridSlotTileData> GetLandSlots(this IEnumerable<TM_GridSlotTileData> aSelf)
    {
        return aSelf.Where(tileSlot => tileSlot.IsOfType(GridTileTypeHelper.LandSlotTypes));
    }

    public static IEnumerable<TM_GridSlotTileData> GetNamedSlots(this IEnumerable<TM_GridSlotTileData> aSelf, EGridTileLocationName aGridTileLocationName)
    {
        return aSelf.Where(tileSlot => tileSlot.IsNamed(aGridTileLocationName));
    }

    /// <summary>
    /// Keeps a slot if IsNamed accepts it against the whole list; the list is handed on as is.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetNamedSlots(this IEnumerable<TM_GridSlotTileData> aSelf, List<EGridTileLocationName> aGridTileLocationNames)
    {
        return aSelf.Where(tileSlot => tileSlot.IsNamed(aGridTileLocationNames));
    }

    public static IEnumerable<TM_GridSlotTileData> GetSlotsWithBonusPlacement(this IEnumerable<TM_GridSlotTileData> aSelf, List<EBonusType> aBonusList)
    {
        return aSelf.Where(tileSlot => tileSlot.ContainsPlacementBonus(aBonusList));
    }

    /// <summary>
    /// Keeps a candidate if some slot within range 1 is owned by aPlayerID and is not a
    /// ReservedForPlayer placement, so a player's reservation does not count as an owned neighbour.
    /// Whether range 1 includes the candidate itself depends on GetTileSlotsInRange.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetSlotsNearOwnedTile(this IEnumerable<TM_GridSlotTileData> aSelf, int aPlayerID)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        return aSelf.Where(tileSlot =>
        {
            List<TM_GridSlotTileData> adjacentTileSlotList = boardData.GetTileSlotsInRange(tileSlot.TileID, 1);
            return adjacentTileSlotList.Any(adjacentTileSlot =>
                    !adjacentTileSlot.IsPlacementOfType(EGridTileType.ReservedForPlayer) &&
                    adjacentTileSlot.IsOwned(aPlayerID)
                );
        });
    }

    /// <summary>
    /// Keeps a candidate only when nothing in its range-1 neighbourhood counts as placed under
    /// GetPlacedTiles, so neighbours that are only reserved do not block it.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetSlotsWithoutAdjacentTile(this IEnumerable<TM_GridSlotTileData> aSelf)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        return aSelf.Where(tileSlot =>
        {
            IEnumerable<TM_GridSlotTileData> adjacentPlacedTileList = boardData.GetTileSlotsInRange(tileSlot.TileID, 1).GetPlacedTiles();
            return !adjacentPlacedTileList.Any();
        });
    }

    /// <summary>
    /// Same test as the overload above, but only placed tiles of the listed types block a
    /// candidate; an empty list blocks nothing.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetSlotsWithoutAdjacentTile(this IEnumerable<TM_GridSlotTileData> aSelf, List<EGridTileType> aTileTypeList)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        return aSelf.Where(tileSlot =>
        {
            IEnumerable<TM_GridSlotTileData> adjacentPlacedTileList = boardData.GetTileSlotsInRange(tileSlot.TileID, 1).GetPlacedTiles(aTileTypeList);
            return !adjacentPlacedTileList.Any();
        });
    }

    /// <summary>
    /// Counts neighbours whose placement is of aTileType and keeps the candidate when the count
    /// reaches aAmount. With aAmount 2 and two neighbouring tiles of that type the slot is kept,
    /// and with one it is dropped. An aAmount of 0 or less keeps every slot.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetSlotsAdjacentToTile(this IEnumerable<TM_GridSlotTileData> aSelf, EGridTileType aTileType, int aAmount)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        return aSelf.Where(tileSlot =>
        {
            List<TM_GridSlotTileData> adjacentTileSlotList = boardData.GetTileSlotsInRange(tileSlot.TileID, 1);
            return adjacentTileSlotList.Count(adjacentTileSlot =>
                adjacentTileSlot.IsPlacementOfType(aTileType)) >= aAmount;
        });
    }

    public static IEnumerable<TM_GridSlotTileData> GetSlotsAdjacentToTile(this IEnumerable<TM_GridSlotTileData> aSelf, List<EGridTileType> aTileTypeList, int aAmount)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        return aSelf.Where(tileSlot =>
        {
            List<TM_GridSlotTileData> adjacentTileSlotList = boardData.GetTileSlotsInRange(tileSlot.TileID, 1);
            return adjacentTileSlotList.Count(adjacentTileSlot =>
                adjacentTileSlot.IsPlacementOfType(aTileTypeList)) >= aAmount;
        });
    }

    /// <summary>
    /// A slot counts as placed when it is not available to anyone and its placement is not
    /// ReservedForPlayer, so reservations are excluded from every placed-tile query below.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf)
    {
        return aSelf.Where(tileSlot =>
            !tileSlot.IsAvailableForAnyone() &&
            !tileSlot.IsPlacementOfType(EGridTileType.ReservedForPlayer));
    }

    public static IEnumerable<TM_GridSlotTileData> GetPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf, EGridTileType aTileType)
    {
        return aSelf.GetPlacedTiles().Where(tileSlot => tileSlot.IsPlacementOfType(aTileType));
    }

    public static IEnumerable<TM_GridSlotTileData> GetPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf, List<EGridTileType> aTileTypeList)
    {
        return aSelf.GetPlacedTiles().Where(tileSlot => tileSlot.IsPlacementOfType(aTileTypeList));
    }

    /// <summary>
    /// Flattens the placed neighbours of each input slot with SelectMany, without Distinct. A tile
    /// next to two input slots appears twice, so use Distinct before counting unique tiles.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetAdjacentPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf, List<EGridTileType> aTileTypeList)
    {
        TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
        return aSelf.Select(tileSlot =>
        {
            IEnumerable<TM_GridSlotTileData> adjacentPlacedTileList = boardData.GetTileSlotsInRange(tileSlot.TileID, 1).GetPlacedTiles(aTileTypeList);
            return adjacentPlacedTileList;
        }).SelectMany(subAdjacentPlacedTile => subAdjacentPlacedTile);
    }

    public static IEnumerable<TM_GridSlotTileData> GetOwnedPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf, int aPlayerID)
    {
        return aSelf.GetPlacedTiles().Where(tileSlot => tileSlot.IsOwned(aPlayerID));
    }

    /// <summary>
    /// Keeps a placed tile if any listed player owns it. An empty ID list yields nothing.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetOwnedPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf, List<int> aPlayerIDList)
    {
        return aSelf.GetPlacedTiles().Where(tileSlot => aPlayerIDList.Any(playerID => tileSlot.IsOwned(playerID)));
    }

    /// <summary>
    /// A plain negation of IsOwned for this player. It does not check that some other player owns
    /// the tile.
    /// </summary>
    public static IEnumerable<TM_GridSlotTileData> GetOpponentsPlacedTiles(this IEnumerable<TM_GridSlotTileData> aSelf, int aPlayerID)
    {
        return aSelf.GetPlacedTiles().Where(tileSlot => !tileSlot.IsOwned(aPlayerID));
    }
}
