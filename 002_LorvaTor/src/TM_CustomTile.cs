using System;
using UnityEngine;

/// <summary>
/// Setup for custom tiles
/// </summary>
[Serializable]
public class TM_CustomTile
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/	
	#region public
	public int TileID;

	/// <summary>
	/// The grid tile type placed on TileID.
	/// </summary>
	public EGridTileType GridTileType;
	#endregion
}
