/*
 * Models a hexagonal game board: tile slots from a data set are placed in GridData, and two extra
 * city slots are kept outside it. The class answers queries about tile positions, neighbours,
 * connectivity and which slots are free, owned or already placed. The constructor and Copy both
 * end by rebuilding m_AllTileSlots, a flat list of every slot. ID lookups and the board-wide
 * filters read that list. Range queries instead walk cube-coordinate offsets around a position and
 * read the grid directly. Most public methods chain filter extensions over one of these two
 * sources and return a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

[Serializable]
public class TM_GameBoardData : BaseData
{
	public const int INVALID_TILE_ID = -1;

	/// <summary>
	/// These two slots do not live in GridData, so code that walks the grid array, such as
	/// GetGridElementByLocationName, checks them separately.
	/// </summary>
	public TM_GridSlotTileData PhobosSpaceHaven;
	public TM_GridSlotTileData GanymedeColony;

	public HexagonalGrid<TM_GridSlotTileData> GridData;
    /// <summary>
    /// Holds the same slot objects as GridData plus the two extra slots, so changes to a slot's own
    /// state show through. If GridData or either extra slot is replaced, ResetAllTileSlots must run
    /// again. The list is left out of JSON.
    /// </summary>
    [JsonIgnore]
    private List<TM_GridSlotTileData> m_AllTileSlots = new List<TM_GridSlotTileData>();

    /// <summary>
    /// Leaves GridData and the two extra slots null and the cache empty; Copy fills them in
    /// afterwards.
    /// </summary>
    public TM_GameBoardData() { }

	public TM_GameBoardData(HexagonalGridDataSet aGridDataSet)
	{
		GridData = new HexagonalGrid<TM_GridSlotTileData>(aGridDataSet.GridSize);

        // Tracks the largest TileID in the data set, starting from 0, so the two extra slots get
        // IDs no grid tile uses. For example, grid IDs 0 to 60 give Phobos 61 and Ganymede 62; an
        // empty data set gives 1 and 2.
        int tileID = 0;
        foreach(HexagonalGridTileInfo tileInfo in aGridDataSet.GridTiles)
        {
            if (tileInfo.TileID > tileID)
                tileID = tileInfo.TileID;

            TM_GridSlotTileData tileData = new TM_GridSlotTileData(tileInfo.TileID, tileInfo.TilePosition, tileInfo.TileType, tileInfo.LocationName, tileInfo.Bonuses);
            GridData.AddGridElement(tileInfo.TilePosition, tileData, false);
        }

        tileID++;
        // The grid position is built by putting the new ID on all three axes.
        PhobosSpaceHaven = new TM_GridSlotTileData(tileID, new Vector3(tileID, tileID, tileID), EGridTileType.City, EGridTileLocationName.PhobosSpaceHaven, null);
        tileID++;
        GanymedeColony = new TM_GridSlotTileData(tileID, new Vector3(tileID, tileID, tileID), EGridTileType.City, EGridTileLocationName.GanymedeColony, null);

        // Must run after both extra slots are assigned, because it appends them to the cache.
        ResetAllTileSlots();
    }

    protected override BaseData Copy()
    {
        TM_GameBoardData copy = new TM_GameBoardData();

        // Each part is copied on its own. ResetAllTileSlots is called last so that the copy's
        // cache refers to the copied slots, not to the source's.
        copy.PhobosSpaceHaven = PhobosSpaceHaven.Copy<TM_GridSlotTileData>();
        copy.GanymedeColony = GanymedeColony.Copy<TM_GridSlotTileData>();
        copy.GridData = GridData.Copy();
        copy.ResetAllTileSlots();

        return copy;
    }

    void ResetAllTileSlots() {
        m_AllTileSlots.Clear();

        // OfType flattens the three-dimensional array in index order and already drops null
        // entries. Grid slots therefore come before the two extra slots in the cache.
        IEnumerable<TM_GridSlotTileData> gridTiles = GridData.Grid.OfType<TM_GridSlotTileData>().Where(tileSlot => tileSlot != null);
        if (gridTiles.Any())
            m_AllTileSlots.AddRange(gridTiles);
        m_AllTileSlots.AddNonNull(PhobosSpaceHaven);
        m_AllTileSlots.AddNonNull(GanymedeColony);
    }

    /// <summary>
    /// Does a linear scan of the cache and returns the first slot with a matching ID. It returns
    /// null for an unknown ID, or when the cache has not been filled.
    /// </summary>
    public Vector3? GetGridPositionByID(int id)
    {
        for (int i = 0; i < m_AllTileSlots.Count; i++)
        {
            TM_GridSlotTileData tileSlot = m_AllTileSlots[i];
            if (tileSlot.TileID == id)
                return tileSlot.GridPosition;
        }
        return null;
    }

    /// <summary>
    /// Scans the raw grid array rather than the cache, in i, j, k order, and then the two extra
    /// slots. The first slot with the name wins; null means no match.
    /// </summary>
    public TM_GridSlotTileData GetGridElementByLocationName(EGridTileLocationName aLocationName)
    {
        TM_GridSlotTileData tileSlot;

        TM_GridSlotTileData[,,] elementGrid = GridData.Grid;
        int x = elementGrid.GetLength(0);
        int y = elementGrid.GetLength(1);
        int z = elementGrid.GetLength(2);
        for (int i = 0; i < x; i++)
        {
            for (int j = 0; j < y; j++)
            {
                for (int k = 0; k < z; k++)
                {
                    tileSlot = elementGrid[i, j, k];
                    if (tileSlot != null && tileSlot.LocationName == aLocationName)
                        return tileSlot;
                }
            }
        }

        if (PhobosSpaceHaven.LocationName == aLocationName)
            return PhobosSpaceHaven;
        if (GanymedeColony.LocationName == aLocationName)
            return GanymedeColony;

        return null;
    }

    /// <summary>
    /// Uses the same lookup as GetGridPositionByID but returns the slot itself; FirstOrDefault
    /// gives null when no ID matches.
    /// </summary>
    public TM_GridSlotTileData GetGridElementByID(int aTileID)
    {
        TM_GridSlotTileData gridElement = m_AllTileSlots.FirstOrDefault(tileSlot => tileSlot.TileID == aTileID);

        return gridElement;
    }

    /// <summary>
    /// Runs a breadth-first search from the start tile, stepping only to neighbours whose slots
    /// appear in aTileIDList. The start tile itself need not be in the list, and start equal to
    /// finish returns true at once. For example, with start 5, finish 9 and list [6, 9], it finds 9
    /// only if 6 neighbours 5 and 9 neighbours 6, or 9 neighbours 5 directly.
    /// </summary>
    public bool AreTilesConnected(int aStartGridTileID, int aFinishGridTileID, List<int> aTileIDList)
    {
        // IDs are mapped to slots lazily, so each Intersect below looks them up again. Intersect
        // keeps neighbours that equal a mapped slot under the slot type's default equality.
        IEnumerable<TM_GridSlotTileData> tileList = aTileIDList.Select(tileID => GetGridElementByID(tileID));

        Queue<int> tileIDsToCheck = new Queue<int>();
        List<int> checkedTileIDs = new List<int>();

        tileIDsToCheck.Enqueue(aStartGridTileID);

        while (tileIDsToCheck.Any())
        {
            int checkedTileID = tileIDsToCheck.Dequeue();

            if (checkedTileID == aFinishGridTileID)
                return true;

            // A tile is marked only when it is dequeued, so it can sit in the queue more than
            // once. The loop still ends, because marked tiles are never enqueued again.
            checkedTileIDs.Add(checkedTileID);

            IEnumerable<TM_GridSlotTileData> adjacentTiles = GetTileSlotsInRange(checkedTileID, 1, false).Intersect(tileList);

            adjacentTiles.ToList().ForEach(gridTile => {
                if (!checkedTileIDs.Contains(gridTile.TileID))
                    tileIDsToCheck.Enqueue(gridTile.TileID);
            });
        }

        return false;
    }

    /// <summary>
    /// Resolves the ID through the cache first; an unknown ID gives an empty list rather than null.
    /// </summary>
    public List<TM_GridSlotTileData> GetTileSlotsInRange(int aGridTileID, int aRange = 1, bool aIncludeMiddleTile = true)
    {
        Vector3? gridTilePosition = GetGridPositionByID(aGridTileID);

        if(gridTilePosition == null)
            return new List<TM_GridSlotTileData>();

        return GetTileSlotsInRange((Vector3)gridTilePosition, aRange, aIncludeMiddleTile);
    }

    /// <summary>
    /// Visits every cube offset whose three deltas each lie within aRange and sum to zero. A range
    /// of 1 gives 7 positions (the centre plus 6), a range of 2 gives 19, a range of 0 gives only
    /// the centre, and a negative range gives none.
    /// </summary>
    public List<TM_GridSlotTileData> GetTileSlotsInRange(Vector3 aGridPosition, int aRange = 1, bool aIncludeMiddleTile = true)
	{
        List<TM_GridSlotTileData> tileSlots = new List<TM_GridSlotTileData>();

        //https://www.redblobgames.com/grids/hexagons/#distances
        //https://www.redblobgames.com/grids/hexagons/#rings
        for (int deltaX = -aRange; deltaX <= aRange; deltaX++)
        {
            // These bounds keep deltaZ within range as well. With range 1 and deltaX 1, deltaY
            // runs from -1 to 0, giving deltaZ values of 0 and -1.
            for (int deltaY = Mathf.Max(-aRange, -deltaX - aRange); deltaY <= Mathf.Min(aRange, -deltaX + aRange); deltaY++)
            {
                int deltaZ = -deltaX - deltaY;

                Vector3 gridPosition = new Vector3(aGridPosition.x + deltaX, aGridPosition.y + deltaY, aGridPosition.z + deltaZ);
                // Offsets that resolve to no slot are dropped by the null check below.
                TM_GridSlotTileData tileSlot = GridData.GetElementAtGridPosition(gridPosition);

                // Only the all-zero offset reproduces the centre coordinates exactly, so this
                // float comparison is exact.
                bool isMiddleTile = aGridPosition.x == gridPosition.x && aGridPosition.y == gridPosition.y && aGridPosition.z == gridPosition.z;
                if (tileSlot != null && (!isMiddleTile || aIncludeMiddleTile))
                    tileSlots.Add(tileSlot);
            }
        }

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetTileSlotsInRange(int aTileID, EGridTileType aTileType, int aRange = 1, bool aIncludeMiddleTile = true)
    {
        // Filters the neighbourhood down to placed tiles of one type, with the same centre and
        // range rules as the position overload.
        List<TM_GridSlotTileData> tileSlots = GetTileSlotsInRange(aTileID, aRange, aIncludeMiddleTile).GetPlacedTiles(aTileType).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetTileSlotsInRange(int aTileID, List<EGridTileType> aTileTypeList, int aRange = 1, bool aIncludeMiddleTile = true)
    {
        List<TM_GridSlotTileData> tileSlots = GetTileSlotsInRange(aTileID, aRange, aIncludeMiddleTile).GetPlacedTiles(aTileTypeList).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableTilesInRange(int aGridTileID, int aPlayerID, int aRange = 1, bool aIncludeMiddleTile = true)
    {
        List<TM_GridSlotTileData> tileSlots = GetTileSlotsInRange(aGridTileID, aRange, aIncludeMiddleTile).GetAvailableSlots(-1).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetOwnedTilesInRange(int aTileID, List<EGridTileType> aTileTypeList, int aPlayerID, int aRange = 1, bool aIncludeMiddleTile = true)
	{
        // Narrows typed placed tiles in range to those the player owns; GetOpponentsTilesInRange
        // below keeps the other players' tiles instead.
        List<TM_GridSlotTileData> tileSlots = GetTileSlotsInRange(aTileID, aTileTypeList, aRange, aIncludeMiddleTile).GetOwnedPlacedTiles(aPlayerID).ToList();

        return tileSlots;
	}

    public List<TM_GridSlotTileData> GetOpponentsTilesInRange(int aTileID, List<EGridTileType> aTileTypeList, int aPlayerID, int aRange = 1, bool aIncludeMiddleTile = true)
    {
        List<TM_GridSlotTileData> tileSlots = GetTileSlotsInRange(aTileID, aTileTypeList, aRange, aIncludeMiddleTile).GetOpponentsPlacedTiles(aPlayerID).ToList();

        return tileSlots;
    }

    /// <summary>
    /// Reads the cache, so the two off-grid city slots are candidates along with the grid slots.
    /// </summary>
    public List<TM_GridSlotTileData> GetAvailableSlots(int aPlayerID)
    {
        List<TM_GridSlotTileData> tileSlots = m_AllTileSlots.GetAvailableSlots(aPlayerID).ToList();

        return tileSlots;
    }

	public List<TM_GridSlotTileData> GetAvailableLandSlots(int aPlayerID)
	{
        List<TM_GridSlotTileData> tileSlots = GetAvailableSlots(aPlayerID).GetLandSlots().ToList();

		return tileSlots;
	}

	public List<TM_GridSlotTileData> GetAvailableOceanSlots()
	{
        List<TM_GridSlotTileData> tileSlots = GetAvailableSlots(-1).GetWaterSlots().ToList();

        return tileSlots;
	}

	public List<TM_GridSlotTileData> GetAvailableMiningRightsSlots(int aPlayerID)
	{
		// Mining slots are the player's available land slots, filtered by the bonus-placement
		// extension against this Steel and Titanium list.
		List<EBonusType> bonuses = new List<EBonusType> { EBonusType.Steel, EBonusType.Titanium };
        List<TM_GridSlotTileData> tileSlots = GetAvailableLandSlots(aPlayerID).GetSlotsWithBonusPlacement(bonuses).ToList();

		return tileSlots;
	}

    public List<TM_GridSlotTileData> GetAvailableMiningAreaSlots(int aPlayerID)
    {
        // Narrows the mining-rights slots further to those near a tile the player owns.
        List<TM_GridSlotTileData> tileSlots = GetAvailableMiningRightsSlots(aPlayerID).GetSlotsNearOwnedTile(aPlayerID).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableLandSlotsWithoutAdjacentTile(int aPlayerID)
	{
        List<TM_GridSlotTileData> tileSlots = GetAvailableLandSlots(aPlayerID).GetSlotsWithoutAdjacentTile().ToList();

		return tileSlots;
	}

    public List<TM_GridSlotTileData> GetAvailableCitySlots(int aPlayerID = -1)
    {
        // Takes available land slots and drops those that the extension reports as having an
        // adjacent city-type tile.
        List<TM_GridSlotTileData> tileSlots = GetAvailableLandSlots(aPlayerID).GetSlotsWithoutAdjacentTile(GridTileTypeHelper.CityTileTypes).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableNamedSlots(int aPlayerID, EGridTileLocationName aGridTileLocationName)
    {
        List<TM_GridSlotTileData> tileSlots = GetAvailableSlots(aPlayerID).GetNamedSlots(aGridTileLocationName).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableNamedSlots(int aPlayerID, List<EGridTileLocationName> aGridTileLocationNames)
    {
        List<TM_GridSlotTileData> tileSlots = GetAvailableSlots(aPlayerID).GetNamedSlots(aGridTileLocationNames).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableGreenerySlots(int aPlayerID)
    {
        // Prefers land slots near a tile the player owns. If there is none, for instance before
        // the player has placed anything, it falls back to every available land slot.
        List<TM_GridSlotTileData> tileSlots = GetAvailableLandSlots(aPlayerID);
        IEnumerable<TM_GridSlotTileData> landSlotsNearOwnedTile = tileSlots.GetSlotsNearOwnedTile(aPlayerID);

        if (landSlotsNearOwnedTile.Any())
            tileSlots = landSlotsNearOwnedTile.ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableSlotsNear(int aPlayerID, EGridTileType aTileType, int aAmount)
    {
        // aAmount is passed through to the adjacency extension, which decides how it is applied to
        // tiles of aTileType.
        List<TM_GridSlotTileData> tileSlots = GetAvailableSlots(aPlayerID).GetSlotsAdjacentToTile(aTileType, aAmount).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableLandSlotsNear(int aPlayerID, EGridTileType aTileType, int aAmount)
    {
        List<TM_GridSlotTileData> tileSlots = GetAvailableLandSlots(aPlayerID).GetSlotsAdjacentToTile(aTileType, aAmount).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetAvailableLandSlotsNear(int aPlayerID, List<EGridTileType> aTileTypeList, int aAmount)
    {
        List<TM_GridSlotTileData> tileSlots = GetAvailableLandSlots(aPlayerID).GetSlotsAdjacentToTile(aTileTypeList, aAmount).ToList();

        return tileSlots;
    }

    public List<TM_GridSlotTileData> GetPlacedTiles(int aPlayerID)
	{
        // All placed-tile queries read the cache, so tiles on the two off-grid city slots are
        // counted too.
        List<TM_GridSlotTileData> tiles = m_AllTileSlots.GetOwnedPlacedTiles(aPlayerID).ToList();
		return tiles;
	}

    public List<TM_GridSlotTileData> GetPlacedTiles(EGridTileType aTileType)
    {
        List<TM_GridSlotTileData> tiles = m_AllTileSlots.GetPlacedTiles(aTileType).ToList();
        return tiles;
    }

    public List<TM_GridSlotTileData> GetPlacedTiles(List<EGridTileType> aTileTypeList)
    {
        List<TM_GridSlotTileData> tiles = m_AllTileSlots.GetPlacedTiles(aTileTypeList).ToList();
        return tiles;
    }

    public List<TM_GridSlotTileData> GetPlacedTiles(EGridTileType aTileType, int aPlayerID)
    {
        // Filters by type first and by owner second.
        List<TM_GridSlotTileData> tiles = m_AllTileSlots.GetPlacedTiles(aTileType).GetOwnedPlacedTiles(aPlayerID).ToList();
        return tiles;
    }

    public List<TM_GridSlotTileData> GetPlacedTiles(List<EGridTileType> aTileTypeList, int aPlayerID)
    {
        List<TM_GridSlotTileData> tiles = m_AllTileSlots.GetPlacedTiles(aTileTypeList).GetOwnedPlacedTiles(aPlayerID).ToList();
        return tiles;
    }
}
