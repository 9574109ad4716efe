/// <summary>
/// A tile placed into a board slot, holding its type and the local ID of its owning player. OwnerID
/// -1, set by the single-argument constructor, means no owner.
/// </summary>
public class TM_GridTileData : BaseData
{
    public EGridTileType TileType;
    public int OwnerID = -1;

    public TM_GridTileData(EGridTileType aTileType)
    {
        TileType = aTileType;
        OwnerID = -1;
    }
    
    public TM_GridTileData(EGridTileType aTileType, int aOwnerLocalID)
    {
        TileType = aTileType;
        OwnerID = aOwnerLocalID;
    }

    protected override BaseData Copy()
    {
        return new TM_GridTileData(TileType)
        {
            OwnerID      = OwnerID,
            TileType     = TileType,
        };
    }
}
