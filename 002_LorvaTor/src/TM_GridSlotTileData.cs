/*
 * Models one slot on the hex board: a fixed identity (ID, position, location name, placement
 * bonuses) plus the tile currently placed on it. PlaceTile replaces the slot's TileType with the
 * placed tile's type, and RemoveTile restores the type the slot was built with, so type queries
 * follow the placement. Ownership, reservation and availability queries all read the placed
 * TM_GridTileData. The static TilePlaced event is shared by every slot and fires only through
 * RaiseTilePlacedEvent, never from PlaceTile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TM_GridSlotTileData : BaseData
{
    public int                       TileID          { get; private set; }
    public Vector3                   GridPosition    { get; private set; }
    public EGridTileType             TileType        { get; private set; }
    public EGridTileLocationName     LocationName    { get; private set; }
    public List<EBonusType>          PlacementBonuses { get; private set; }
    public TM_GridTileData           PlacedTile      { get; private set; }

    public static event Action<TM_GridSlotTileData> TilePlaced;

    public static void RaiseTilePlacedEvent(TM_GridSlotTileData aTileSlotData)
    {
        TilePlaced?.Invoke(aTileSlotData);
    }
    
    /// <summary>
    /// The type given at construction; RemoveTile restores TileType to it.
    /// </summary>
    private EGridTileType InitialTileType;
    
    public TM_GridSlotTileData(int aTileID, Vector3 aGridPosition, EGridTileType aType, EGridTileLocationName aLocationName = EGridTileLocationName.None, List<EBonusType> aPlacementBonuses = null)
    {
        TileID = aTileID;
        GridPosition = aGridPosition;
        TileType = InitialTileType = aType;
        LocationName = aLocationName;
        // A supplied list is kept by reference, so later changes to the caller's list show up
        // here.
        PlacementBonuses = (aPlacementBonuses == null) ? new List<EBonusType>() : aPlacementBonuses;
    }

    protected override BaseData Copy()
    {
        // The constructor receives the current TileType, which it would also store as
        // InitialTileType. The initializer therefore re-sets InitialTileType from the original, so
        // a copied slot with a placed tile still reverts to its base type after RemoveTile. The
        // placed tile goes through its own Copy<T>.
        return new TM_GridSlotTileData(TileID, GridPosition, TileType, LocationName, new List<EBonusType>(PlacementBonuses))
        {
            TileID            = TileID,
            GridPosition      = GridPosition,
            TileType          = TileType,
            LocationName      = LocationName,
            PlacementBonuses  = new List<EBonusType>(PlacementBonuses),
            PlacedTile        = PlacedTile == null ? null : PlacedTile.Copy<TM_GridTileData>(),
            InitialTileType   = InitialTileType
        };
    }

    public Dictionary<EBonusType, int> GetPlacementBonusesCounts()
    {
        // Groups equal bonuses and counts them: [A, A, B] gives {A: 2, B: 1}, and an empty list
        // gives an empty dictionary.
        Dictionary<EBonusType, int> placementBonuses = PlacementBonuses.GroupBy(bonus => bonus).ToDictionary(groupedList => groupedList.First(), groupedList => groupedList.Count());
        return placementBonuses;
    }

    public void PlaceTile(TM_GridTileData aTileToPlace)
    {
        TileType = aTileToPlace.TileType;
        PlacedTile = aTileToPlace;
    }

    public void RemoveTile()
    {
        TileType = InitialTileType;
        PlacedTile = null;
    }

    public bool IsAvailableForAnyone()
    {
        return PlacedTile == null;
    }

    public bool IsAvailableForPlayer(int aPlayerID)
    {
        // True for an empty slot, or for one holding a ReservedForPlayer tile owned by this
        // player.
        return IsAvailableForAnyone() || IsReservedForPlayer(aPlayerID);
    }

    public bool IsOfType(EGridTileType aGridTileType)
    {
        return TileType == aGridTileType;
    }
    
    public bool IsOfType(List<EGridTileType> aGridTileTypes)
    {
        return aGridTileTypes.Contains(TileType);
    }

    public bool IsPlacementOfType(EGridTileType aGridTileType)
    {
        return PlacedTile != null && PlacedTile.TileType == aGridTileType;
    }
    
    public bool IsPlacementOfType(List<EGridTileType> aGridTileTypes)
    {
        return PlacedTile != null && aGridTileTypes.Contains(PlacedTile.TileType);
    }

    public bool IsNamed(EGridTileLocationName aGridTileLocationName)
    {
        return LocationName == aGridTileLocationName;
    }
    
    public bool IsNamed(List<EGridTileLocationName> aGridTileLocationNames)
    {
        return aGridTileLocationNames.Contains(LocationName);
    }

    public bool IsOwned(int aPlayerID)
    {
        // Water tile types never count as owned, whatever OwnerID they carry.
        return PlacedTile != null && !IsPlacementOfType(GridTileTypeHelper.WaterTileTypes) && PlacedTile.OwnerID == aPlayerID;
    }

    public bool IsOwned(List<int> aPlayerIDList)
    {
        // False for an empty list.
        return aPlayerIDList.Any(playerId => IsOwned(playerId));
    }

    public bool IsReservedForGame()
    {
        return GridTileLocationNameHelper.GameReservedTiles.Contains(LocationName);
    }
    
    public bool IsReservedForPlayer(int aPlayerID)
    {
        return IsPlacementOfType(EGridTileType.ReservedForPlayer) && IsOwned(aPlayerID);
    }

    public bool IsOnMars()
    {
        // Any location other than these two, including None, counts as on Mars.
        return LocationName != EGridTileLocationName.GanymedeColony && 
               LocationName != EGridTileLocationName.PhobosSpaceHaven;
    }

    public bool ContainsPlacementBonus(EBonusType aBonusType)
    {
        return PlacementBonuses.Contains(aBonusType);
    }
    
    public bool ContainsPlacementBonus(List<EBonusType> aBonusTypes)
    {
        // True if at least one of the given bonuses is present; false for an empty list.
        return aBonusTypes.Any(bonusType => PlacementBonuses.Contains(bonusType));
    }
}
