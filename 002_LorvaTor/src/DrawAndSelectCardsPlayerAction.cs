/*
 * Reveals the top action cards of the deck and lets the player keep some of them, either free or
 * by paying resources. The rest of the revealed cards are discarded. A human sees peeked cards on
 * a selection screen, and OnCardsSelected writes the shown cards, the kept cards and any resources
 * spent into the action event. The AI draws from the data returned by GetEvaluableGameData, values
 * each card and fills the same event fields. HandleGameActionEvent then draws the same number of
 * cards from the real deck, adds the kept cards to the hand, spends resources when the cards are
 * not free, discards the others and animates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class DrawAndSelectCardsPlayerAction : PlayerAction
{
	#region Fields

	/// <summary>
	/// How many cards are revealed.
	/// </summary>
	private int m_NumCardsToDraw;
	/// <summary>
	/// How many revealed cards may be kept; the paid AI cost is also priced on this count.
	/// </summary>
	private int m_NumCardsToKeep;
	private int m_CardID;
	/// <summary>
	/// Together with m_CanTakeCard this picks the screen state: free and takeable means select,
	/// free and not takeable means view only, and not free means buy.
	/// </summary>
	private bool m_IsFree;
	private bool m_CanTakeCard;
	/// <summary>
	/// The revealed cards, set by the peek in AskUserForInput or the draw in
	/// EvaluateAIValueSpecific and read by OnCardsSelected; it is protected for subclasses that
	/// override OnCardsSelected.
	/// </summary>
	protected List<int> m_CardsToDraw = new List<int>();

	#endregion

	#region Constructor & Destructor

	public DrawAndSelectCardsPlayerAction(int aPlayerID, int aCardID, int aNumCardsToDraw, int aNumCardsToKeep, bool aIsFree, bool aCanTakeCard) : base(aPlayerID)
	{
		m_CardID = aCardID;
		m_NumCardsToDraw = aNumCardsToDraw;
		m_NumCardsToKeep = aNumCardsToKeep;
		m_IsFree = aIsFree;
		m_CanTakeCard = aCanTakeCard;
	}

	/// <summary>
	/// The short form is free and lets cards be taken.
	/// </summary>
	public DrawAndSelectCardsPlayerAction(int aPlayerID, int aCardID, int aNumCardsToDraw, int aNumCardsToKeep) : this(aPlayerID, aCardID, aNumCardsToDraw, aNumCardsToKeep, true, true) { }

	#endregion

	protected override bool EvaluateCanPlayActionSpecific()
	{
		return !CannotDrawEnoughCards();
	}

	public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
	{
		// An event with no shown cards still needs the selection step.
		return aGameActionEvent.Cards.Count == 0;
	}

	public override void AskUserForInput(Action aCallback)
	{
		TM_Game lGame = GameManager.Instance.Game;
		TM_GameData lGameData = lGame.GameData;

		SetEndOfPlayCallback(aCallback);

		TM_HumanAgent lHuman = (GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).Agent) as TM_HumanAgent;
		lHuman.ClearSelectedCards();
		lHuman.NumCardsToSelect = m_NumCardsToKeep;

		// Peeking leaves the deck intact; the real removal happens in HandleGameActionEvent, so
		// live play and replay draw through the same path.
		m_CardsToDraw = lGameData.PeekActionCards(m_NumCardsToDraw);

		CardSelectionScreen.InitializationData lData = new CardSelectionScreen.InitializationData()
		{
			AvailableCards = m_CardsToDraw,
			State = m_IsFree ? (m_CanTakeCard ? ESelectCardsState.SelectCards : ESelectCardsState.ViewOnly) : ESelectCardsState.BuyCards,
			OnCardsSelectedCallback = OnCardsSelected,
			PlayerBoardData = lGameData.GetPlayerBoardData(PlayerID),
			Agent = lHuman,
			CardPurchaseCost = lGameData.CardPurchaseCost
		};

		lGame.HUD.HUDScreenManager.ShowScreen(EScreen.CardSelectionScreen, string.Empty, lData);
	}

	protected virtual void OnCardsSelected()
	{
		GameActionEvent lEvent = GetActionEvent();
		TM_HumanAgent lHuman = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID).PlayingAgent as TM_HumanAgent;
		lEvent.Cards = m_CardsToDraw;
		// When taking is not allowed, ChosenCards is empty, so HandleGameActionEvent discards
		// every shown card.
		lEvent.ChosenCards = m_CanTakeCard ? new List<int>(lHuman.SelectedCardIDs) : new List<int>();
		lHuman.ClearSelectedCards();
		lEvent.IsCardFree = m_IsFree;

		if (!m_IsFree)
		{
			// These are the resources picked on the buy screen; CreateActionEventSpecific creates
			// the list only for paid draws.
			lEvent.ResourcesToSpend.AddRange(lHuman.ResourcesToSpend);
		}

		ConsumeEndOfPlayCallback();
	}

	protected override float EvaluateAICostSpecific()
	{
		// Example: keeping 2 cards at a CardMinimumValue of 3 costs 6; a free draw costs 0.
		float lAICost = m_IsFree ? 0 : m_NumCardsToKeep * m_PlayerDynamicValues.CardMinimumValue;
		return lAICost;
	}

	public override float EvaluateAIValueSpecific()
	{
		GameActionEvent lEvent = GetActionEvent();

		// When the deck is too small, the card evaluation below is skipped and the value is 0.
		if (CannotDrawEnoughCards())
		{
			return 0;
		}

		TM_GameData lGameData = GetEvaluableGameData();

		// Draw N cards
		m_CardsToDraw = lGameData.DrawActionCards(m_NumCardsToDraw);

		Dictionary<int, float> lCardsByValue = new Dictionary<int, float>();

		for (int i = 0; i < m_CardsToDraw.Count; ++i)
		{
			int lCardID = m_CardsToDraw[i];

			// Each drawn card is valued through a temporary CardPlayerAction, which is also added
			// as a child and disposed when the using block ends.
			using(CardPlayerAction lPlayerAction = new CardPlayerAction(PlayerID, m_CardsToDraw[i]))
			{
				AddChildAction(lPlayerAction);
				lCardsByValue.Add(lCardID, lPlayerAction.GetAIValue());
			}
		}

		//keep the cards with the best value
		if (m_CanTakeCard)
		{
			// Sorts the cards by value, highest first, and keeps the first m_NumCardsToKeep.
			// Example: {A:4, B:9, C:1} with 2 to keep gives B, then A.
			IEnumerable<int> lCardsToKeep =
				from entry in (from entry in lCardsByValue orderby entry.Value descending select entry).Take(m_NumCardsToKeep) select entry.Key;

			lEvent.ChosenCards = lCardsToKeep.ToList();
		}
		else
		{
			lEvent.ChosenCards = new List<int>();
		}

		lEvent.Cards = m_CardsToDraw;
		lEvent.IsCardFree = m_IsFree;

		// Total value = draw count * CardDrawn + keep count * cardValue. Example: draw 4 at 0.5
		// and keep 1 at a free value of 3 gives 2 + 3 = 5. cardValue stays 0 when cards cannot be
		// taken.
		float value = m_NumCardsToDraw * m_PlayerDynamicValues.CardDrawn;

		float cardValue = 0;
		if (m_CanTakeCard)
		{
			cardValue = m_IsFree ? m_PlayerDynamicValues.FreeCardValue : m_PlayerDynamicValues.CardMinimumValue;
		}

		return value + (m_NumCardsToKeep * cardValue);
	}

	public override GameActionEvent CreateActionEventSpecific()
	{
		GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, 20);

		if (!m_IsFree)
		{
			// Created only for paid draws; OnCardsSelected fills it with the resources spent.
			lGameActionEvent.ResourcesToSpend = new List<RentaBex.PlayReal.Plugin.Domain.GameState.ResourceInformation>(2);
		}

		return lGameActionEvent;
	}

	public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
	{
		TM_Game lGame = GameManager.Instance.Game;
		TM_GameData lGameData = lGame.GameData;
		TM_PlayerBoardData lPlayer = lGameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

		// Replay draw - We shall have the cards drawn by the DrawCardPlayerAction for the same action game event
		lGameData.DrawActionCards(aGameActionEvent.Cards.Count);

		// Kept cards go to the hand only when taking is allowed.
		if (m_CanTakeCard)
		{
			// keep played cards
			lPlayer.AddCardsToHand(aGameActionEvent.ChosenCards);
		}

		// spend resources
		if (!aGameActionEvent.IsCardFree)
		{
			// Resources are spent only when the event is not marked free.
			lPlayer.ResourceBank.UpdateResources(aGameActionEvent.ResourcesToSpend);
		}

		// discard not played cards
		List<int> lCardsToDiscard = aGameActionEvent.Cards.Except(aGameActionEvent.ChosenCards).ToList();

		//Ensure to sync the game data action cards with what we are going to discard (Draw + Discard in same action must ensure cards are in the same order)
		lGameData.DiscardActionCards(lCardsToDiscard);

		// The animation is skipped while reloading or when nothing was kept; in those cases the
		// callback runs at once.
		if(!lGame.GameFlow.IsReloadingGame && aGameActionEvent.ChosenCards.Any())
		{
			HUD_PlayerTray lPlayerTray = lGame.HUD.PlayerTray;
			Sequence lSequence = lPlayerTray.GetReceiveHandCardsSequence(aGameActionEvent.ChosenCards.Count, lPlayer.HandCards.Count);

			if (!aGameActionEvent.IsCardFree)
			{
				for (int i = 0; i < aGameActionEvent.ResourcesToSpend.Count; ++i)
				{
					var lResource = aGameActionEvent.ResourcesToSpend[i];
					EResourceType lType = (EResourceType)lResource.ResourceType;

					// The production flag decides whether the current production or the current
					// stock is read.
					int lCurrentAmount = lResource.IsProdResource ? 
						lPlayer.ResourceBank[lType].ProductionQuantity : 
						lPlayer.ResourceBank[lType].Quantity;

					//Calculate amount before animation if current amount is post animation amount 
					int lInitialAmount = lCurrentAmount - lResource.Quantity;

					// Each spent resource appends its counter animation after the card animation,
					// so the two play one after the other.
					Sequence lResourceSequence = lPlayerTray.GetResourceAnimationSequence(lType, lResource.IsProdResource, lCurrentAmount, lInitialAmount);
					lSequence.Append(lResourceSequence);
				}
			}

			// The callback waits for the card animation and every appended resource animation.
			lSequence.AppendCallback(() =>
			{
				if (aCallback != null)
				{
					aCallback();
				}
			});
		}
		else
		{
			if(aCallback != null)
			{
				aCallback();
			}
		}
	}

	private bool CannotDrawEnoughCards()
	{
		// True when fewer cards remain than the number to keep; for example, 1 card left with 2 to
		// keep blocks the action.
		int lNbCardsLeftInDeck = GameManager.Instance.Game.GameData.CountRemaningActionCard();
		return lNbCardsLeftInDeck < m_NumCardsToKeep;
	}
}
