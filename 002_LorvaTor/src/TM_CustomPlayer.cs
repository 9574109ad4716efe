/*
 * Describes one player's starting state for a custom game as serializable fields: color,
 * terraforming rating, victory points, six resource stocks with matching production values,
 * corporation, card ID lists, tag quantities and owned tiles. The two methods turn the stock
 * fields and the production fields into dictionaries keyed by EResourceType, each with the same
 * six keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Setup for a custom player
/// </summary>
[Serializable]
public class TM_CustomPlayer
{
	/***********************************************************************/
	/********************************GENERALINFO********************************/
	#region generalInfo
	[Header("Color")]
	public EPlayerColor Color;

	/// <summary>
	/// Header only adds a label above the field in the Unity inspector; it has no effect on the
	/// stored value.
	/// </summary>
	[Header("Terraforming Rating")]
	public int TerraformingRating;

	[Header("Victory Points")]
	public int VictoryPoints;
	#endregion

	/***********************************************************************/
	/********************************RESOURCESINFO******************************/
	#region resourcesInfo
	[Header("Resources")]
	public int NumMegaCredits;

	public int NumSteel;

	public int NumTitanium;

	public int NumPlants;

	public int NumEnergy;

	public int NumHeat;

	[Header("Production")]
	public int NumMegaCreditProduction;

	public int NumSteelProduction;

	public int NumTitaniumProduction;

	public int NumPlantProduction;

	public int NumEnergyProduction;

	public int NumHeatProduction;
	#endregion

	/***********************************************************************/
	/********************************CARDSINFO**********************************/
	#region cardsInfo
	[Header("Corporation")]
	public ECorporationType Corporation;

	[Header("Cards")]
	public bool SkipCardsSelection;

	/// <summary>
	/// The list fields start as empty lists, so a newly constructed player can be iterated without
	/// a null check.
	/// </summary>
	public List<int> CardIDs = new List<int>();

	[Header("Already Played Cards")]
	public List<int> PlayedCardIDs = new List<int>();

	[Header("Tags")]
	public List<TM_CustomTagQuantity> TagQuantities = new List<TM_CustomTagQuantity>();
	#endregion

	/***********************************************************************/
	/********************************TILESINFO**********************************/
	#region tilesInfo
	[Header("Tiles")]
	public List<TM_CustomTile> OwnedTiles = new List<TM_CustomTile>();
	#endregion

	/***********************************************************************/
	/********************************PUBLIC*************************************/
	#region public
	/// <summary>
	/// Returns resources dictionary
	/// </summary>
	/// <returns>Dictionary</returns>
	public Dictionary<EResourceType, int> GetResourceDictionary()
	{
		// Builds a new dictionary on each call from the int fields, so editing the result does not
		// change the player; a resource field left out of this initializer is simply absent from
		// the result.
		return new Dictionary<EResourceType, int>
		{
			{ EResourceType.MegaCredit, NumMegaCredits },
			{ EResourceType.Steel, NumSteel },
			{ EResourceType.Titanium, NumTitanium },
			{ EResourceType.Plant, NumPlants },
			{ EResourceType.Energy, NumEnergy },
			{ EResourceType.Heat, NumHeat }
		};
	}

	/// <summary>
	/// Returns production resources dictionary
	/// </summary>
	/// <returns>Dictionary</returns>
	public Dictionary<EResourceType, int> GetProductionResourceDictionary()
	{
		// Uses the same six keys as GetResourceDictionary but reads the production fields, so a
		// caller can pair stock and production by key, for example Steel giving NumSteel and
		// NumSteelProduction.
		return new Dictionary<EResourceType, int>
		{
			{ EResourceType.MegaCredit, NumMegaCreditProduction },
			{ EResourceType.Steel, NumSteelProduction },
			{ EResourceType.Titanium, NumTitaniumProduction },
			{ EResourceType.Plant, NumPlantProduction },
			{ EResourceType.Energy, NumEnergyProduction },
			{ EResourceType.Heat, NumHeatProduction }
		};
	}
	#endregion
}
