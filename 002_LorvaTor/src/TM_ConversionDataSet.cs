using System;
using UnityEngine;

/// <summary>
/// Conversion data set
/// </summary>
[Serializable]
public class TM_ConversionDataSet
{
	/***********************************************************************/
	/**********************************PUBLIC***********************************/
	#region public
	/// <summary>
	/// Plant resource
	/// </summary>
	public int PlantConversionQuantity;

	/// <summary>
	/// Heat resource
	/// </summary>
	public int HeatConversionQuantity;

	/// <summary>
	/// Steel to megacredits conversion
	/// </summary>
	public int SteelToMegaCredit = 2;

	/// <summary>
	/// Titanium to megacredits conversion
	/// </summary>
	public int TitaniumToMegaCredit = 3;

	/// <summary>
	/// Heat to megacredits conversion
	/// </summary>
	public int HeatToMegaCredit = 1;

	/// <summary>
	/// Returns the conversion by resource type
	/// </summary>
	/// <param name="aResourceType">Resource type</param>
	/// <returns>Conversion rate</returns>
	public int GetMegaCreditConversionByResourceType(EResourceType aResourceType)
	{
		// Only Heat, Steel and Titanium convert to MegaCredits. Any other type logs an error and
		// returns 0, so callers get no money from it.
		switch (aResourceType)
		{
			case EResourceType.Heat: return HeatToMegaCredit;
			case EResourceType.Steel: return SteelToMegaCredit;
			case EResourceType.Titanium: return TitaniumToMegaCredit;
			default: 
				UnityEngine.Debug.LogError("Requested MC conversion quantity for resource that is not allowed for conversion (" + aResourceType + ")");
				return 0;
		}
	}

	/// <summary>
	/// Returns the conversion quantity by resource type
	/// </summary>
	/// <param name="aResouceType">Resource type</param>
	/// <returns>Conversion quantity</returns>
	public int GetConversionQuantityByResourceType(EResourceType aResouceType)
	{
		switch(aResouceType)
		{
			case EResourceType.Plant: return PlantConversionQuantity;
			case EResourceType.Heat: return HeatConversionQuantity;
			// For Steel and Titanium the conversion quantity is their MegaCredit rate, by default
			// 2 and 3.
			case EResourceType.Steel: return SteelToMegaCredit;
			case EResourceType.Titanium: return TitaniumToMegaCredit;
			default:
				// Types other than Plant, Heat, Steel and Titanium log an error and return 0.
				UnityEngine.Debug.LogError("Requested conversion quantity for resource that is not allowed for conversion (" + aResouceType + ")");
				return 0;
		}
	}
	#endregion
}
