using System;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
	/// <summary>
	/// Where a tile goes: the board slot (TileID), its named location (an EGridTileLocationName as
	/// int) and the kind of tile (an EGridTileType as int).
	/// </summary>
	[Serializable]
	public class TilePlacementInfo
	{
		/// <summary>
		/// Tile kinds as the int TileType holds.
		/// </summary>
		public static class Type
		{
			public const int Greenery = (int)EGridTileType.Greenery;
		}

		public int TileID { get; set; }
		public int TileLocationName { get; set; }
		public int TileType { get; set; }

		public TilePlacementInfo() { }

		public TilePlacementInfo(int aTileID, int aTileType)
		{
			TileID = aTileID;
			TileType = aTileType;
		}

		public TilePlacementInfo CreateCopy()
		{
			return (TilePlacementInfo)MemberwiseClone();
		}
	}
}
