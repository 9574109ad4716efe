/*
 * Static checks that tell whether a card effect or action object is of the runtime class named by
 * an enum value. Matching uses the is operator, so subclasses also match and a null object never
 * matches.
 */
using UnityEngine;

public class CardUtils 
{
	/// <summary>
	/// Only five effect kinds are mapped; any other enum value returns false whatever the effect's
	/// class.
	/// </summary>
	public static bool IsEffectOfType(TM_CardEffect aEffect, ECardEffect aType)
	{
		switch(aType)
		{
			case ECardEffect.IncreaseResource:
				return aEffect is IncreaseResourceEffect;

			case ECardEffect.AddCard:
				return aEffect is AddCardEffect;

			case ECardEffect.SpendToGain:
				return aEffect is SpendToGainEffect;

			case ECardEffect.ChangeCardRequirement:
				return aEffect is ChangeRequirementEffect;

			case ECardEffect.IncreaseTerraformingRating:
				return aEffect is IncreaseTerraformingRatingEffect;
		}

		return false;

	}

	/// <summary>
	/// Twelve action kinds are mapped, and some names differ from their classes. SpendForAction
	/// checks SpendForResourceAction, ConvertAnyResource checks ConvertResourceAction, and
	/// IncreaseTerraforming checks IncreaseTerraformingRatingAction. Unlisted values return false.
	/// </summary>
	public static bool IsActionOfType(TM_CardAction aAction, ECardAction aType)
	{
		switch(aType)
		{
			case ECardAction.SpendForAction:
				return aAction is SpendForResourceAction;

			case ECardAction.IncreaseGlobalParameter:
				return aAction is IncreaseGlobalParameterAction;

			case ECardAction.IncreaseResource:
				return aAction is IncreaseResourceAction;

			case ECardAction.DrawCard:
				return aAction is DrawCardAction;

			case ECardAction.AddTile:
				return aAction is AddTileAction;

			case ECardAction.LookAtCard:
				return aAction is LookAtCardAction;

			case ECardAction.IncreaseTerraforming:
				return aAction is IncreaseTerraformingRatingAction;

			case ECardAction.GainForTilesInPlay:
				return aAction is GainForTilesInPlayAction;

			case ECardAction.AddResourceToCard:
				return aAction is AddResourceToCardAction;

			case ECardAction.ConvertCardResource:
				return aAction is ConvertCardResourceAction;

			case ECardAction.ConvertAnyResource:
				return aAction is ConvertResourceAction;

			case ECardAction.PeekAndGainOnTagCard:
				return aAction is PeekAndGainOnTagCardAction;

		}

		return false;

	}

	public static Color GetCardColor(ECardColor aColor)
	{
		switch(aColor)
		{
			case ECardColor.Blue:
				GUI.color = Color.cyan;
				break;

			case ECardColor.Red:
				GUI.color = new Color(1.0f, 0.3f, 0.2f);
				break;

			case ECardColor.Green:
				GUI.color = Color.green;
				break;
		}

		return Color.white;
	}
}
