/*
 * Computes card costs in MegaCredits from static card data and the player's passive discounts. The
 * two-argument GetCardCost subtracts a flat discount, a per-tag discount for each of the card's
 * tags and a temporary discount. The five-argument overload starts from that result and subtracts
 * the worth of the steel, titanium and heat spent. Both clamp at zero, so overpaying never gives a
 * negative cost.
 */
using RentaBex.PlayReal.Game.Domain.GameState;
using LorvaTor;
using UnityEngine;

public static class ActionCostEvaluator
{
	/// <summary>
	/// Printed cost with no discounts applied.
	/// </summary>
	public static int GetCardBaseCost(int aCardID)
	{
		TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
		return cardData.Cost;
	}

	public static int GetCardCost(int aPlayerID, int aCardID)
	{
		TM_CardData cardData = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID);
		TM_PassiveValues passiveValues = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID).PassiveValues;
		int cost = cardData.Cost;
		cost -= passiveValues.CardDiscount;

        // A card with several tags gets every tag discount. For example, cost 20, flat discount 2,
        // tag discounts 1 and 3, and temporary discount 2 give 12.
        foreach (ETagType tagType in cardData.Tags)
        {
			cost -= passiveValues.CardDiscountOnTag[tagType];
        }

        cost -= passiveValues.TemporaryCardDiscount;

        return Mathf.Max(0, cost);
	}

	public static int GetCardCost(int aPlayerID, int aCardID, int aNumSteelResources, int aNumTitaniumResources, int aNumHeatResources)
	{
		TM_PassiveValues passiveValues = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerID).PassiveValues;
		int cost = ActionCostEvaluator.GetCardCost(aPlayerID, aCardID);

		if (aNumSteelResources > 0)
		{
			// Steel and titanium are each worth their conversion rate plus the player's bonus for
			// that resource. For example, 3 titanium at rate 3 with bonus 1 lowers the cost by 12.
			cost -= aNumSteelResources * (MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.SteelToMegaCredit + passiveValues.GetResourceBonusValue(EResourceType.Steel));
		}

		if (aNumTitaniumResources > 0)
		{
			cost -= aNumTitaniumResources * (MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.TitaniumToMegaCredit + passiveValues.GetResourceBonusValue(EResourceType.Titanium));
		}

		if (aNumHeatResources > 0)
		{
			// Heat uses only its base rate, with no passive bonus.
			cost -= aNumHeatResources * MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.HeatToMegaCredit;
		}

		return Mathf.Max(0, cost);
	}
}
