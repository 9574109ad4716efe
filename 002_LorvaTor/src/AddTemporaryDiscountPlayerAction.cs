/*
 * Sets a one-off discount on cards or on global parameters for the acting player. Building the
 * event stores the amount and discount type, and no input is needed. Handling writes the amount
 * into the player's passive values, replacing any earlier temporary discount of that type.
 * ActionCostEvaluator.GetCardCost subtracts the card discount.
 */
using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using System;

public class AddTemporaryDiscountPlayerAction : PlayerAction
{
	ETemporaryDiscountType m_TemporaryDiscountType;
	int m_Amount;

	public AddTemporaryDiscountPlayerAction(int aPlayerID, ETemporaryDiscountType aTemporaryDiscountType, int aAmount) : base(aPlayerID)
	{
		m_TemporaryDiscountType = aTemporaryDiscountType;
		m_Amount = aAmount;
	}

	/// <summary>
	/// Always playable, and the AI values it at zero.
	/// </summary>
	protected override bool EvaluateCanPlayActionSpecific()
	{
		return true;
	}

	public override float EvaluateAIValueSpecific()
	{
		return 0f;
	}

	protected override float EvaluateAICostSpecific()
	{
		return 0f;
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent actionEvent = new GameActionEvent(PlayerID, MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.AddTemporaryDiscount)
		{
			Quantity = m_Amount,
			TemporaryDiscountType = (int) m_TemporaryDiscountType
		};

		return actionEvent;
	}

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		return false;
	}


	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		TM_PlayerBoardData aPlayerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

		// Any other discount type changes nothing, but the callback still runs.
		switch ((ETemporaryDiscountType)aGameActionEvent.TemporaryDiscountType)
		{
			case ETemporaryDiscountType.Card:
				aPlayerBoardData.PassiveValues.TemporaryCardDiscount = aGameActionEvent.Quantity;
				break;

			case ETemporaryDiscountType.GlobalParameter:
				aPlayerBoardData.PassiveValues.TemporaryGlobalParameterDiscount = aGameActionEvent.Quantity;
				break;
		}

		if (aCallback != null)
		{
			aCallback();
		}
	}
}
