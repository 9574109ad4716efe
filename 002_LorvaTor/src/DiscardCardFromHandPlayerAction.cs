/*
 * Removes cards a player picks from their hand and sends them to the action-card discard pile.
 * Effects gained from the discard become child actions. A human picks through a popup whose static
 * sell event calls OnCardsSelected, which copies the agent's selection into the action event and
 * releases the stored end-of-play callback. During replay, reload, an empty hand or a remote
 * player's online turn, the popup is skipped and OnCardsSelected runs directly. The AI path fills
 * ChosenCards inside EvaluateAIValueSpecific instead. HandleGameActionEvent applies whatever
 * ChosenCards the event carries, then animates the hand tray before calling back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class DiscardCardFromHandPlayerAction : PlayerAction
{
	#region Fields

	/// <summary>
	/// Number of cards the player must select; it is taken from the constructor's aAmountToDraw
	/// argument.
	/// </summary>
	private int m_AmountToDiscard;
	/// <summary>
	/// The card that triggers this discard; it is left out of the AI candidates and handed to the
	/// popup.
	/// </summary>
	private int m_CardId;

	#endregion

	#region Constructor & Destructor

	public DiscardCardFromHandPlayerAction(int aPlayerID, int aCardID, int aAmountToDraw, List<TM_CardEffect> aGainedEffects) : base(aPlayerID)
	{
		m_AmountToDiscard = aAmountToDraw;
		m_CardId = aCardID;

		// Every child action is built from the same args, so each gained effect sees this player
		// and the triggering card.
		PlayerActionCreationArgs lPlayerActionCreationArgs = new PlayerActionCreationArgs()
		{
			PlayerID = aPlayerID,
			CardID = aCardID
		};

		// One child per gained effect; their events are attached to the discard event only when
		// the selection count matches, in OnCardsSelected.
		for (int i = 0; i < aGainedEffects.Count; ++i)
		{
			PlayerAction lPlayerAction = aGainedEffects[i].CreatePlayerAction(lPlayerActionCreationArgs);
			AddChildAction(lPlayerAction);
		}
	}

	#endregion

	protected override bool EvaluateCanPlayActionSpecific()
	{
		// A hand of exactly one card cannot play this action.
		return m_PlayerBoardData.HandCards.Count > 1;
	}

	protected override float EvaluateAICostSpecific()
	{
		return 0;
	}

	public override float EvaluateAIValueSpecific()
	{
		// The card being played is no candidate: valuing it would value this discard again.
		List<int> lHandCards = m_PlayerBoardData.HandCards.Where(aCardId => aCardId != m_CardId).ToList();
		// A negative value marks the case where nothing but the triggering card is in hand.
		if (lHandCards.Count == 0)
		{
			return -1;
		}

		List<float> lValueList = new List<float>();

		for (int i = 0; i < lHandCards.Count; ++i)
		{
			// Each candidate is valued by building a CardPlayerAction for it and asking for its AI
			// value.
			PlayerAction lHandPlayerAction = new CardPlayerAction(PlayerID, lHandCards[i]);
			lValueList.Add(lHandPlayerAction.GetAIValue());
		}

		// The ascending sort puts the cheapest cards first, and IndexOf maps each sorted value
		// back to its hand position. Example: cards [A,B,C] valued [5,2,8] with one to discard
		// sort to [2,5,8], and IndexOf(2) is 1, so B is chosen.
		List<float> lSortedCardValues = lValueList.OrderBy(i => i).ToList();

		GameActionEvent lAction = GetActionEvent();
		// Writing the AI pick into the event makes RequireInputToCompleteAction return false for
		// it.
		lAction.ChosenCards = new List<int>();
		for (int i = 0; i < m_AmountToDiscard; ++i)
		{
			lAction.ChosenCards.Add(lHandCards[lValueList.IndexOf(lSortedCardValues[i])]);
		}

		// Example: discarding 2 with CardDrawn at 3 gives 2 * 3 / 2 = 3.
		return m_AmountToDiscard * m_PlayerDynamicValues.CardDrawn / 2;
	}

	public override void AskUserForInput(Action aCallback)
	{
		// The stored callback is released later by ConsumeEndOfPlayCallback in OnCardsSelected.
		SetEndOfPlayCallback(aCallback);

		TM_HumanAgent lHuman = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).Agent as TM_HumanAgent;
		lHuman.ClearSelectedCards();
		lHuman.NumCardsToSelect = m_AmountToDiscard;

		//Skip this step in replay or reload mode or if it's a remote player's turn
		if(m_PlayerBoardData.HandCards.Count == 0 ||
			GameManager.Instance.Game.GameFlow.IsReplay ||
			GameManager.Instance.Game.GameFlow.IsReloadingGame ||
			(GameManager.Instance.Game.GameInfo.IsOnline && !GameManager.Instance.Game.GameInfo.CurrentPlayer.IsMe()))
		{
			OnCardsSelected();
		}
		else
		{
			SellPatentPopupScreen lScreen = GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.SellPatentPopupScreen, 
				string.Empty, m_CardId) as SellPatentPopupScreen;

			// The event is static, so the handler removes itself when it fires and again in
			// CustomDispose, which keeps a finished action from reacting to a later popup.
			SellPatentPopupScreen.OnSellEvent += OnCardsSelected;
		}
	}

	protected override void CustomDispose()
	{
		SellPatentPopupScreen.OnSellEvent -= OnCardsSelected;
		base.CustomDispose();
	}

	private void OnCardsSelected(object aSender, EventArgs args)
	{
		SellPatentPopupScreen.OnSellEvent -= OnCardsSelected;
		OnCardsSelected();
	}

	private void OnCardsSelected()
	{
		GameActionEvent lEvent = GetActionEvent();
		TM_HumanAgent lHuman = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).Agent as TM_HumanAgent;
		// Copied so that clearing the agent's selection below does not empty the event's list.
		lEvent.ChosenCards = new List<int>(lHuman.SelectedCardIDs);
		// Cleared first so a repeated call does not stack sub-events.
		lEvent.SubActionEvents.Clear();

		// The gained-effect children are attached only when exactly the requested number of cards
		// was picked; otherwise the event carries the picks without the bonus effects.
		if (lHuman.SelectedCardIDs.Count == m_AmountToDiscard)
		{
			for (int i = 0; i < ChildActions.Count; ++i)
			{
				lEvent.SubActionEvents.Add(ChildActions[i].GetActionEvent());
			}
		}

		lHuman.ClearSelectedCards();
		ConsumeEndOfPlayCallback();
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, 27);
		return lGameActionEvent;
	}

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		// An empty choice means the human step (or the AI evaluation) has not filled the event
		// yet.
		return aGameActionEvent.ChosenCards.Count == 0;
	}

	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		TM_GameData lGameData = GameManager.Instance.Game.GameData;
		TM_PlayerBoardData lPlayer = lGameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

		// An event with no chosen cards leaves the hand and the discard pile untouched.
		if (aGameActionEvent.ChosenCards.Count > 0)
		{
			List<int> lHandCardsToDiscard = aGameActionEvent.ChosenCards;

			for (int i = 0; i < lHandCardsToDiscard.Count; ++i)
			{
				lPlayer.RemoveCardFromHand(lHandCardsToDiscard[i]);
			}

			lGameData.DiscardActionCards(lHandCardsToDiscard);
		}

		if (aCallback != null)
		{
			if(aGameActionEvent.ChosenCards.Count > 0)
			{
				HUD_PlayerTray lPlayerTray = GameManager.Instance.Game.HUD.PlayerTray;
				// The negative count animates cards leaving the tray; for example, discarding 2
				// passes -2 together with the hand size after removal.
				Sequence lSequence = lPlayerTray.GetReceiveHandCardsSequence(-aGameActionEvent.ChosenCards.Count, lPlayer.HandCards.Count);
				lSequence.AppendCallback(() =>
				{
					aCallback();
				});
			}
			else
			{
				// Nothing was discarded, so there is no animation and the callback runs at once.
				aCallback();
			}
		}
	}
}
