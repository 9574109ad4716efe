/*
 * Draws a set number of action cards into a player's hand. The amount comes from the constructor
 * or SetAmountToDraw and is copied into the event's Quantity. HandleGameActionEvent draws that
 * many cards, adds them to the hand and, unless the game is reloading, animates the tray before
 * calling back.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class DrawCardPlayerAction : PlayerAction
{
	private int m_AmountToDraw;

	public DrawCardPlayerAction(int aPlayerID, int aAmountToDraw) : base(aPlayerID)
	{
		m_AmountToDraw = aAmountToDraw;
	}

	protected override bool EvaluateCanPlayActionSpecific()
	{
		// One remaining card is enough, whatever the amount to draw.
		return GameManager.Instance.Game.GameData.CountRemaningActionCard() > 0;
	}

	protected override float EvaluateAICostSpecific()
	{
		return 0f;
	}

	public override float EvaluateAIValueSpecific()
	{
		// The value grows linearly with the amount, at FreeCardValue per card.
		return m_AmountToDraw * m_PlayerDynamicValues.FreeCardValue;
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, 10)
		{
			Quantity = m_AmountToDraw
		};
		return lGameActionEvent;
	}

	/// <summary>
	/// Only events created after this call carry the new amount, since CreateActionEventSpecific
	/// reads the field.
	/// </summary>
	public void SetAmountToDraw(int aNewQuantity)
	{
		m_AmountToDraw = aNewQuantity;
	}

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		return false;
	}

	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		TM_PlayerBoardData lPlayer = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

		// A zero-quantity event returns at once, with no draw and no animation.
		if(aGameActionEvent.Quantity == 0)
		{
			if(aCallback != null)
			{
				aCallback();
			}

			return;
		}

		List<int> lCards = GameManager.Instance.Game.GameData.DrawActionCards(aGameActionEvent.Quantity);
		lPlayer.AddCardsToHand(lCards);

		// While reloading, the cards are added to the hand but the animation is skipped.
		if(GameManager.Instance.Game.GameFlow.IsReloadingGame)
		{
			if(aCallback != null)
			{
				aCallback();
			}

			return;
		}

		HUD_PlayerTray lPlayerTray = GameManager.Instance.Game.HUD.PlayerTray;
		Sequence lSequence = lPlayerTray.GetReceiveHandCardsSequence(aGameActionEvent.Quantity, lPlayer.HandCards.Count);
		lSequence.AppendCallback(() =>
		{
			if (aCallback != null)
			{
				aCallback();
			}
		});
	}
}
