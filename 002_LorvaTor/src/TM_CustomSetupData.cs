/*
 * Serializable asset describing a custom game start: oxygen, temperature, ocean and generation
 * values, one setup entry per player, tiles already placed on the board, and tiles listed as
 * unavailable for the AI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Custom setup data
/// </summary>
public class TM_CustomSetupData : ScriptableObject 
{
	/***********************************************************************/
	/********************************GLOBALPARAMS*******************************/	
	#region globalParams
	[Header("Global Parameters")]
	public int Oxygen;

	public int Temperature;

	public int Ocean;

	public int Generation;
	#endregion

	/***********************************************************************/
	/********************************PLAYERSPECIFICS****************************/	
	#region playerSpecifics
	[Header("Players Specifics")]
	public List<TM_CustomPlayer> CustomPlayers = new List<TM_CustomPlayer>();
	#endregion

	/***********************************************************************/
	/********************************TILESPECIFICS******************************/	
	#region tileSpecifics
	[Header("Tiles Specifics")]
	public List<TM_CustomTile> PlacedTiles = new List<TM_CustomTile>();

	/// <summary>
	/// Kept apart from PlacedTiles although both hold TM_CustomTile entries, so a tile's role comes
	/// from the list it sits in.
	/// </summary>
	[Tooltip("Tile unavailable for the AI to use")]
	public List<TM_CustomTile> UnavailableTiles = new List<TM_CustomTile>();
    #endregion
}
