/*
 * Shows one player's cards in horizontally scrolled pages. InitInfo rebuilds the pages from a list
 * of card ids, picks from State how cards may be used, applies the saved sort and hides the hand
 * and used-cards areas of the player tray. Sort buttons regroup the existing card objects across
 * the existing pages. A black-overlay click, a switch into replay or another player playing closes
 * the screen through the back-button path, and hiding saves the sort configuration.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using LorvaTor.Audio;

public class ViewPlayerCardsScreen : LorvaTor.ScreenModule.BaseScreen
{
	[Header("Prefabs")]
	public GameObject PlayerCardPrefab;
	public GameObject GridViewPrefab;

	[Header("Scroller")]
	public Transform ScrollContainer;
	/// <summary>
	/// Cards per grid page; must be above zero, since it is used as a modulo and a divisor.
	/// </summary>
	public int NumCardsPerPage;
	public ScrollRect ScrollRect;

	[Header("Filters")]
	public Button m_BtnFilterPlayability;
	public Button FilterChronologicalButton;
	public Image m_ImgFilterCostSelected;
	public Image m_ImgFilterPlayabilitySelected;
	public Image m_ImgFilterCardTypeSelected;
	public Image m_ImgFilterTagsSelected;
	public Image m_ImgFilterPlayOrderSelected;

	[Header("Played Cards")]
	public TextMeshProUGUI m_TxtScreenTitle;
	public TextMeshProUGUI m_TxtNoPlayedCards;

	[Header("Other")]
	public EViewCardsScreenState State;

	private CardSorter m_CardSorter = new CardSorter();

	private List<CardPreview> m_Cards = new List<CardPreview>();
	private List<GameObject> m_Grids = new List<GameObject>();
    private int m_PlayerID = -1;
	/// <summary>
	/// Card id to scroll to; values below 1 mean no target, so -1 leaves the scroll position alone.
	/// </summary>
	private int m_FocusedCard = -1;
	/// <summary>
	/// Set at the end of Start; until then GoToCardPage only stores the id and Start performs the
	/// scroll.
	/// </summary>
	private bool m_IsStarted = false;
	private ECardState m_CardState;
	private ESortingMethod m_CurrentSortingMethod;

	/// <summary>
	/// Local player who was current when the screen opened; HideScreen saves the sort configuration
	/// under this id.
	/// </summary>
	private int openedByPlayerId;

	protected override void Awake()
	{
		base.Awake();
		AttachListeners();		
	}

	private void Start()
	{
		GoToFocusedCard();
		m_IsStarted = true;
	}

    protected override void OnDestroy()
    {
		// Needed because these events are static: without it they would keep referencing and
		// invoking this destroyed screen.
		DetachListeners();
        base.OnDestroy();
    }

	public override void InitInfo(object aInitInfo = null)
	{
		base.InitInfo(aInitInfo);

		// aInitInfo must be an object[] holding the player id, an EViewCardsScreenState and a
		// List<int> of card ids; anything else throws here.
		m_PlayerID = (int)(aInitInfo as object[])[0];
		State = (EViewCardsScreenState)(aInitInfo as object[])[1];
		List<int> cardList = (aInitInfo as object[])[2] as List<int>;

		// Drops cards from a previous InitInfo; their objects are children of the grids destroyed
		// below and go with them.
		m_Cards.Clear();
		foreach (var grid in m_Grids)
		{
			 Destroy(grid);
		}
		m_Grids.Clear();

		// Must run before the loop, since every card is initialized with m_CardState.
		ChooseCardState();

		GameObject newGrid = null;

		//Instantiate all the cards
		for (int i = 0; i < cardList.Count; i++)
		{
			// Starts a new grid every NumCardsPerPage cards: with 6 per page, 14 cards give grids
			// at i = 0, 6 and 12 holding 6, 6 and 2.
			if (i % NumCardsPerPage == 0)
			{
				newGrid = Instantiate(GridViewPrefab, ScrollContainer);
				m_Grids.Add(newGrid);
			}

			GameObject cardObj = Instantiate(PlayerCardPrefab, newGrid.transform);
			CardPreview card = cardObj.GetComponent<CardPreview>();
			card.Initialize(m_PlayerID, cardList[i], cardList, m_CardState);
			card.ShowSelectButton(false);
			m_Cards.Add(card);
		}

		// Runs after the loop because the no-played-cards text depends on m_Cards.Count.
		HandleState();

		//Initialize the cardSorter
		InitializeCardSorter();

		//if tutorial disable scroll
		if (TM_TutorialManager.Instance.IsTutorialActive())
		{
			ScrollRect.horizontal = false;
		}

		MonoSingleton<GameManager>.Instance.Game.HUD.ShowBlackOverlay(true,
			new List<EHudScreenElements> { EHudScreenElements.GlobalParameters, EHudScreenElements.PlayerTabs, EHudScreenElements.PlayerTray });
		MonoSingleton<GameManager>.Instance.Game.HUD.ShowHologramBeam(true);

		MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.SetCardHandActive(false);
		MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.SetUsedCardsActive(false);

		// Captured once so the sort is saved for the player who opened the screen even if the
		// current player changes later.
		openedByPlayerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
	}

	public override void HideScreen()
	{
		m_CardSorter.SaveSortConfiguration(State, openedByPlayerId);

		HUDScreen hud = MonoSingleton<GameManager>.Instance.Game.HUD;
		hud.ShowHologramBeam(false);
		hud.PlayerTray.SetCardHandActive(true);
		hud.PlayerTray.SetUsedCardsActive(true);
		hud.HUDScreenManager.HideScreen(this);
	}

	public override bool OnBackButtonClick()
	{
		// Returns to the card selection screen when it was the last one shown from the stack,
		// unless check-game-state mode is on; this screen is hidden either way.
		if (MonoSingleton<LorvaTor.ScreenModule.ScreenManager>.Instance.IsLastShowedScreenFromStack(EScreen.CardSelectionScreen)
			&& !MonoSingleton<GameManager>.Instance.Game.HUD.CheckGameStateToggle.IsCheckGameStateActive())
		{
			MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowLastScreen();
		}
		HideScreen();
		return true;
	}

	private void AttachListeners()
	{
		HUDScreen.BlackOverlayClicked += CloseScreen;
		GameFlow.GameReplayStatusChanged += OnGameReplayStatusChanged;
		ActionPhase.OtherPlayerHasPlayed += OnOnlinePlayerHasPlayed;
	}

	private void DetachListeners()
	{
		HUDScreen.BlackOverlayClicked -= CloseScreen;
		GameFlow.GameReplayStatusChanged -= OnGameReplayStatusChanged;
		ActionPhase.OtherPlayerHasPlayed -= OnOnlinePlayerHasPlayed;
	}

	private void OnGameReplayStatusChanged(object aSender, GameReplayStatusChangedArgs aArgs)
	{
		//check for replay mode change from live to replay
		if (aArgs.IsReplay)
		{
			CloseScreen();
		}
	}

	private void OnOnlinePlayerHasPlayed(object aSender, OtherPlayerHasPlayedArgs aArgs)
	{
		CloseScreen();
	}

	private void ChooseCardState()
	{
		switch (State)
		{
			case EViewCardsScreenState.ViewHandCards:
				{
					TM_Player currentPlayer = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer;

					// Cards are playable only for a non-AI current player viewing their own hand
					// during the Action phase with check-game-state mode off.
					if (!(currentPlayer.Agent is TM_AIAgent) &&
						currentPlayer.LocalID == m_PlayerID &&
						MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase == EStateMachine.Action &&
						!MonoSingleton<GameManager>.Instance.Game.HUD.CheckGameStateToggle.IsCheckGameStateActive())
					{
						m_CardState = ECardState.PlayCard;
					}
					else
					{
						m_CardState = ECardState.ViewOnly;
					}

					break;
				}
			case EViewCardsScreenState.ViewOpponentUsedCards:
				m_CardState = ECardState.ViewOpponent;
				break;
			case EViewCardsScreenState.ViewPlayerUsedCards:
				m_CardState = ECardState.ViewOnly;
				break;
		}
	}

	private void HandleState()
	{
		switch (State)
		{
			// Hand view shows the playability sort and hides the title, the chronological sort and
			// the empty-list text.
			case EViewCardsScreenState.ViewHandCards:
				m_TxtScreenTitle.gameObject.SetActive(false);
				m_BtnFilterPlayability.gameObject.SetActive(true);
				m_TxtNoPlayedCards.gameObject.SetActive(false);
				FilterChronologicalButton.gameObject.SetActive(false);
				break;
			// Both used-card views show the title and the chronological sort, plus the empty-list
			// text when there are no cards.
			case EViewCardsScreenState.ViewOpponentUsedCards:
			case EViewCardsScreenState.ViewPlayerUsedCards:
				m_TxtScreenTitle.gameObject.SetActive(true);
				m_BtnFilterPlayability.gameObject.SetActive(false);
				m_TxtNoPlayedCards.gameObject.SetActive(m_Cards.Count == 0);
				FilterChronologicalButton.gameObject.SetActive(true);
				break;
		}
	}

	public void GoToCardPage(int aCardId)
	{
		m_FocusedCard = aCardId;

		if (m_IsStarted)
		{
			GoToFocusedCard();
		}
	}

	private void GoToFocusedCard()
	{
		if (m_FocusedCard < 1)
		{
			return;
		}

		// The page comes from the card's position in the viewed player's HandCards list, not from
		// its position in m_Cards.
		TM_PlayerBoardData playerData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(m_PlayerID);

		// Scroll content so that the card to show is visible
		int currentPage = playerData.HandCards.IndexOf(m_FocusedCard);
		// Integer division: index 13 with 6 per page gives page 2; a card missing from HandCards
		// gives -1 / 6, which is page 0.
		int page = (int)Mathf.Floor(currentPage / NumCardsPerPage);

		ScrollRect.GetComponent<ScrollSnapRect>().startingPage = page;
		ScrollRect.GetComponent<ScrollSnapRect>().SetPage(page);
	}

	private void ReorderCards()
	{
		GameObject newGrid = null;
		int pageNum = 0;
		// Reuses the existing grids in order, moving to the next one every NumCardsPerPage cards,
		// and hands each card the reordered list.
		for (int i = 0; i < m_Cards.Count; i++)
		{
			if (i % NumCardsPerPage == 0)
			{
				newGrid = m_Grids[pageNum];
				pageNum++;
			}

			// Detaching first makes the re-attach append the card as the grid's last child even
			// when the parent is unchanged, so sibling order matches m_Cards.
			m_Cards[i].transform.SetParent(null);
			m_Cards[i].transform.SetParent(newGrid.transform);
			m_Cards[i].SetCardList(m_Cards);
		}
	}

	#region Sorting
	public void SortCardsByCost()
	{
		SortCards(ESortingMethod.Cost);
	}

	public void SortCardsByPlayability()
	{
		SortCards(ESortingMethod.Playability);
	}

	public void SortCardsByColor()
	{
		SortCards(ESortingMethod.CardColor);
	}

	public void SortCardsByTag()
	{
		SortCards(ESortingMethod.Tags);
	}

	public void SortCardsByChronology()
    {
		SortCards(ESortingMethod.Chronological);
    }

	/// <summary>
	/// m_Cards goes by ref so the sorter may reorder it or replace it; the objects are then
	/// regrouped and the indicator images updated.
	/// </summary>
	private void SortCards(ESortingMethod aSortingMethod)
	{
		m_CurrentSortingMethod = aSortingMethod;
		m_CardSorter.SortCards(ref m_Cards, aSortingMethod);
		ReorderCards();
		UpdateSortStates();
	}

	private void InitializeCardSorter()
	{
		// Saved sort settings are read from the local current player's board data, not from the
		// viewed player's.
		int localPlayerId = MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId;
		TM_PlayerBoardData playerData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(localPlayerId);
		// The hand view uses the hand sort settings when one is saved; otherwise any saved
		// played-card sort is applied, and with nothing saved the cards keep the id list's order.
		if (State == EViewCardsScreenState.ViewHandCards && playerData.CardSortingMethod != ESortingMethod.None)
		{
			m_CurrentSortingMethod = playerData.CardSortingMethod;
			m_CardSorter.InitializeSort(ref m_Cards, playerData.CardSortingMethod, playerData.CardSortingModifier);
			ReorderCards();
			UpdateSortStates();
		}
		else if (playerData.PlayedCardSortingMethod != ESortingMethod.None)
		{
			m_CurrentSortingMethod = playerData.PlayedCardSortingMethod;
			m_CardSorter.InitializeSort(ref m_Cards, playerData.PlayedCardSortingMethod, playerData.PlayedCardSortingModifier);
			ReorderCards();
			UpdateSortStates();
		}
	}

	private void UpdateSortStates()
	{
		// Enables only the indicator matching the current method; with None, all of them are
		// hidden.
		m_ImgFilterCostSelected.enabled = m_CurrentSortingMethod == ESortingMethod.Cost;
		m_ImgFilterPlayabilitySelected.enabled = m_CurrentSortingMethod == ESortingMethod.Playability;
		m_ImgFilterCardTypeSelected.enabled = m_CurrentSortingMethod == ESortingMethod.CardColor;
		m_ImgFilterTagsSelected.enabled = m_CurrentSortingMethod == ESortingMethod.Tags;
		m_ImgFilterPlayOrderSelected.enabled = m_CurrentSortingMethod == ESortingMethod.Chronological;
	}
	#endregion

	public void OnUseCard(int aCardId)
	{
		// Submits a play-card action for the current player, then hides this screen by its screen
		// id.
		MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer.HandleSelectActionSelection(EActionType.PlayCard, aCardId);
		MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.ViewPlayerCardsScreen, false);
	}

	public void CloseScreen()
	{
		// Plays the close sound, then reuses the back-button logic so every close path can return
		// to card selection and hides this screen.
		AudioInterface.PlaySound("SFX_INGAME_CARDCLOSE", 1.0f, 0.0f, 0.0f, null);
		OnBackButtonClick();
	}
}
