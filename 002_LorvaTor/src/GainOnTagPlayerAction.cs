/*
 * Turns a gain-on-tag card effect into child actions that grant resources or terraforming rating.
 * While active, it also shifts the AI's tag bonuses. The action itself changes nothing: its
 * handler only calls back, and its AI cost and value are 0. A conditional effect is playable only
 * when the player holds enough of the required tags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class GainOnTagPlayerAction : PlayerAction
{
	private ETagType m_RequiredTags;
	private readonly GainOnTagEffect m_GainOnTagEffect;

	public GainOnTagPlayerAction(int aPlayerID, GainOnTagEffect aGainOnTagEffect) : base(aPlayerID)
	{
		m_GainOnTagEffect = aGainOnTagEffect;

		m_RequiredTags = m_GainOnTagEffect.RequiredTags;

		foreach (TM_CardEffect lEffect in m_GainOnTagEffect.GainedEffects)
		{
			switch(lEffect.EffectType)
			{
				case ECardEffect.IncreaseResource:
					IncreaseResourceEffect lIncreaseResourceEffect = lEffect as IncreaseResourceEffect;

					// With CalculateWithTags, the child works out its amount from tag counts;
					// otherwise it grants the effect's fixed Value.
					if (m_GainOnTagEffect.CalculateWithTags)
					{
						IncreaseResourceByTagPlayerAction lChildAction = new IncreaseResourceByTagPlayerAction(PlayerID, lIncreaseResourceEffect.ResourceType,
							lIncreaseResourceEffect.IsResourceProduction, m_RequiredTags, m_GainOnTagEffect.AmountRequired, m_GainOnTagEffect.Target);
						AddChildAction(lChildAction);
					}
					else
					{
						AddChildAction(new IncreaseResourcePlayerAction(aPlayerID, lIncreaseResourceEffect.ResourceType, lIncreaseResourceEffect.IsResourceProduction, lIncreaseResourceEffect.Value));
					}

					break;

				case ECardEffect.IncreaseTerraformingRating:
					IncreaseTerraformingRatingEffect lIncreaseTerraformingRatingEffect = lEffect as IncreaseTerraformingRatingEffect;

					// The terraforming child always receives the required tags and target along
					// with the value.
					AddChildAction(new IncreaseTerraformingRatingPlayerAction(aPlayerID, m_RequiredTags, m_GainOnTagEffect.Target, lIncreaseTerraformingRatingEffect.Value));
					break;

				// Unsupported effect types are logged and get no child action.
				default:
					Debug.LogError("Effect of type " + lEffect.EffectType + " has not yet been implemented in GainOnTagPlayerAction.");
					break;
			}
		}
	}

	protected override void AddDyamicValuesModifiers()
	{
		foreach (GainOnTagEffect.TagBonus lBonus in m_GainOnTagEffect.TagBonuses)
		{
			// Each bonus is added here and subtracted in the removal hook, so the two calls cancel
			// out.
			m_PlayerDynamicValues.IncrementTagBonusValue(lBonus.TagType, lBonus.BonusValue);
		}
	}

	protected override void RemoveDyamicValuesModifiers()
	{
		foreach (GainOnTagEffect.TagBonus lBonus in m_GainOnTagEffect.TagBonuses)
		{
			m_PlayerDynamicValues.IncrementTagBonusValue(lBonus.TagType, -lBonus.BonusValue);
		}
	}

	protected override bool EvaluateCanPlayActionSpecific()
	{
		if(m_GainOnTagEffect.Conditionnal)
		{
			// Only this player's own tags are counted; for example, 2 tags with AmountRequired 3
			// makes the action unplayable.
			int lTargetTagCount = PlayerActionQuantityCalculator.CalculateQuantityByPlayerTags(m_RequiredTags, new List<int> { PlayerID });
			return lTargetTagCount >= m_GainOnTagEffect.AmountRequired;
		}

		return true;
	}

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		return false;
	}

	protected override float EvaluateAICostSpecific()
	{
		return 0;
	}

	public override float EvaluateAIValueSpecific()
	{
		return 0;
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, 16)
		{
			TagType = (int)m_RequiredTags
		};

		return lGameActionEvent;
	}

	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		if(aCallback != null)
		{
			aCallback();
		}
	}
}
