/*
 * Popup over the game HUD that lays out hand cards in paged grids and lets the local human agent
 * select them. The int passed to InitInfo picks the mode. With -1 the cards are sold; with any
 * other value the player picks a card to discard, and at most one selection is kept. The selection
 * lives on the agent, whose change event refreshes the highlights, select buttons and total cost.
 * Sell and cancel report through the static OnSellEvent. HUD elements hidden on Awake come back
 * when the popup is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using LorvaTor;
using LorvaTor.ScreenModule;
using LorvaTor.Audio;
using LorvaTor.Localization;

public class SellPatentPopupScreen : BaseScreen
{
	#region Inspector variables

	[SerializeField]
	private TextMeshProUGUI TitleText;

	[Header("Cost")]
	[SerializeField]
	private TextMeshProUGUI CostEachText;
	[SerializeField]
	private GameObject EachText;
	[SerializeField]
	private GameObject PanelCost;

	[Header("Card Setup")]
	[SerializeField] private GameObject CardPreviewPrefab;

	[Header("Card Scroller")]
	public GameObject GridViewPrefab;
	[SerializeField] private GameObject ScrollContainer;
	[SerializeField] private int NumCardsPerPage;

	[Header("Confirm Section")]
	[SerializeField] private TextMeshProUGUI TotalCostText;
	[SerializeField] private Button CancelButton;
	[SerializeField] private Button SellButton;
	[SerializeField] private TextMeshProUGUI SellButtonText;

	[Header("Dirty Hack")]
	[SerializeField] private CanvasGroup CanvasGroup;

	#endregion Inspector variables

	/// <summary>
	/// Static, so its handlers are shared by every instance. It is raised only when something is
	/// subscribed.
	/// </summary>
	public static event EventHandler<EventArgs> OnSellEvent;

	private bool m_IsInitialized;
	private TM_HumanAgent m_HumanAgent;
	private List<CardPreview> m_AllCardPreviews;

	private int m_CardId = -1;

	/// <summary>
	/// Finds the agent of the local player; the cast assumes that player is human. OnDestroy
	/// removes the subscription made here.
	/// </summary>
	public void Awake()
    {
		base.Awake();
		CostEachText.text = MonoSingleton<GameManager>.Instance.Game.GameData.SellPatentCost.ToString();
		m_HumanAgent = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayerLocalId()).Agent as TM_HumanAgent;
		m_HumanAgent.OnSelectedCardsChanged += OnSelectedCardsChanged;
		HideGameHud();
	}

	private void HideGameHud()
    {
		// Turns on the black overlay, passing GlobalParameters, and hides global parameters,
		// player tabs and action buttons. ShowGameHud brings back the same three elements.
		MonoSingleton<GameManager>.Instance.Game.HUD.ShowBlackOverlay(true, new List<EHudScreenElements>() { EHudScreenElements.GlobalParameters });
		MonoSingleton<GameManager>.Instance.Game.HUD.HideSpecificHudElements(new List<EHudScreenElements>() { EHudScreenElements.GlobalParameters, EHudScreenElements.PlayerTabs, EHudScreenElements.ActionButtons });
	}

	private void ShowGameHud()
    {
		MonoSingleton<GameManager>.Instance.Game.HUD.ShowSpecificHudElements(new List<EHudScreenElements>() { EHudScreenElements.GlobalParameters, EHudScreenElements.PlayerTabs, EHudScreenElements.ActionButtons });
	}

	/// <summary>
	/// Brings the HUD back whenever the popup is disabled, including when it is hidden.
	/// </summary>
	private void OnDisable()
    {
		ShowGameHud();
    }

	private void OnDestroy()
	{
		m_HumanAgent.OnSelectedCardsChanged -= OnSelectedCardsChanged;
		base.OnDestroy();
	}

	#region Initialization

	/// <summary>
	/// aInitInfo must be a boxed int, because the cast throws for null or any other type. The cards
	/// are built before the mode-specific labels are set.
	/// </summary>
	public override void InitInfo(object aInitInfo = null)
	{
		base.InitInfo(aInitInfo);

		m_CardId = (int)aInitInfo;

		m_AllCardPreviews = new List<CardPreview>();
		InstantiateCards();

		// Sell mode shows the per-card cost. Discard mode hides it, relabels the title and button,
		// and shows the cancel button.
		if (m_CardId == -1)
		{
			bool displaySellPatent = true;

			TitleText.text = LocalizationInterface.GetLocalizedText("Board/sp_sellpatent_title");

			SellButtonText.text = LocalizationInterface.GetLocalizedText("Menus/sell");

			CostEachText.transform.parent.gameObject.SetActive(displaySellPatent);
			EachText.SetActive(displaySellPatent);
			PanelCost.SetActive(displaySellPatent);

		}
		else
		{
			bool displaySellPatent = false;

			TitleText.text = LocalizationInterface.GetLocalizedText("Menus/SelectDiscard");

			SellButtonText.text = LocalizationInterface.GetLocalizedText("Menus/Discard");

			CostEachText.transform.parent.gameObject.SetActive(displaySellPatent);
			EachText.SetActive(displaySellPatent);
			PanelCost.SetActive(displaySellPatent);

			CancelButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the hand of the current-turn player and starts a new grid page every NumCardsPerPage
	/// cards, so that value must be positive. With 6 per page and 14 cards, pages start at indexes
	/// 0, 6 and 12 and hold 6, 6 and 2 cards.
	/// </summary>
	private void InstantiateCards()
	{
		TM_PlayerBoardData playerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId);
		List<int> allCards = playerBoardData.HandCards;

		GameObject gridView = null;

		for (int i = 0; i < allCards.Count; i++)
		{
			if (i % NumCardsPerPage == 0)
			{
				gridView = Instantiate(GridViewPrefab, ScrollContainer.transform);
			}

			GameObject cardPreviewGo = Instantiate(CardPreviewPrefab, gridView.transform);
			CardPreview cardPreview = cardPreviewGo.GetComponent<CardPreview>();
			cardPreview.OnCardExpendClick += OnCardExpendClick;
			cardPreview.Initialize(MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayerLocalId, allCards[i], allCards, ECardState.SelectCard, OnCardSelectionToggleClicked);
			m_AllCardPreviews.Add(cardPreview);
		}

		// Syncs the highlights and the total with whatever the agent has already selected.
		OnSelectedCardsChanged();
	}

    #endregion Initialization

	#region Expend

	private void OnCardExpendClick()
    {
		HideGameHud();
	}

	#endregion Expend

	#region Actions

	/// <summary>
	/// In discard mode, once exactly one card is selected, the select buttons of all other cards
	/// are hidden. The total is the sell cost times the number of selected cards: a cost of 3 with
	/// 2 cards selected shows 6.
	/// </summary>
	public void OnSelectedCardsChanged()
	{
		if (m_CardId != -1)
		{
			if (m_HumanAgent.SelectedCardIDs.Count == 1)
			{
				ShowSelectButtons(false);
			}
			else
			{
				ShowSelectButtons(true);
			}
		}

		for(int i=0; i < m_AllCardPreviews.Count; i++)
        {
			m_AllCardPreviews[i].SetSelected(m_HumanAgent.SelectedCardIDs.Contains(m_AllCardPreviews[i].CardId));
		}

		int totalCost = MonoSingleton<GameManager>.Instance.Game.GameData.SellPatentCost * m_HumanAgent.SelectedCardIDs.Count;
		TotalCostText.text = totalCost.ToString();

	}

	private void ShowSelectButtons(bool aShow)
    {
		for(int i=0; i< m_AllCardPreviews.Count; i++)
        {
			// A selected card always keeps its button, so it can still be deselected.
			m_AllCardPreviews[i].ShowSelectButton(aShow || m_HumanAgent.SelectedCardIDs.Contains(m_AllCardPreviews[i].CardId));
        }
    }

	/// <summary>
	/// In discard mode a new pick replaces the current one: with [12] selected, choosing 7 removes
	/// 12 and then adds 7. In sell mode picks accumulate. Choosing a card that is already selected
	/// deselects it.
	/// </summary>
	public void ToggleSelectedCard(int aCardID)
	{
		if (!m_HumanAgent.SelectedCardIDs.Contains(aCardID))
		{
			if (m_CardId != -1 && m_HumanAgent.SelectedCardIDs.Count == 1)
			{
				m_HumanAgent.RemoveSelectedCard(m_HumanAgent.SelectedCardIDs[0]);
			}
			m_HumanAgent.AddSelectedCard(aCardID);
		}
		else if (m_HumanAgent.SelectedCardIDs.Contains(aCardID))
		{
			m_HumanAgent.RemoveSelectedCard(aCardID);
		}
	}
	#endregion

	#region Input

	public void OnCardSelectionToggleClicked(int aCardID)
	{
		ToggleSelectedCard(aCardID);
	}

	public override bool OnBackButtonClick()
	{
		return true;
	}

	#endregion Input

	/// <summary>
	/// Makes the popup invisible and lets clicks pass through while it stays active. OnDisable does
	/// not run, so the HUD stays hidden.
	/// </summary>
	public void DirtyHide(bool aHide)
    {
		CanvasGroup.alpha = aHide ? 0 : 1;
		CanvasGroup.interactable = aHide ? false : true;
		CanvasGroup.blocksRaycasts = aHide ? false : true;
	}

	/// <summary>
	/// In sell mode, cancelling reopens the standard-project action. In discard mode it clears the
	/// selection and raises OnSellEvent, so listeners get the event with nothing selected.
	/// </summary>
	public void OnCancelButtonTriggered()
	{
		MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
		if (m_CardId == -1)
		{
			MonoSingleton<GameManager>.Instance.Game.HUD.TopActionButtons.OnClick(EActionType.StandardProject);
		}
		else if (OnSellEvent != null)
		{
			m_HumanAgent.ClearSelectedCards();
			OnSellEvent(this, new EventArgs());
		}
	}

	/// <summary>
	/// With nothing selected, a notice appears whose OK button reopens this popup with the same
	/// init value. In both branches this instance is hidden at the end.
	/// </summary>
	public void OnSellButtonTriggered()
	{
		if (m_HumanAgent.SelectedCardIDs.Count == 0)
		{
			GenericPopupInfo popupInfo = new GenericPopupInfo();
			string messageKey = "GameMessage/SelectPatentToSell";
			popupInfo.OkButtonCallback = delegate ()
			{
				SellPatentPopupScreen patentPopupScreen = MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.SellPatentPopupScreen, "", InitInfoObj) as SellPatentPopupScreen;
			};
			GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText(messageKey), popupInfo);
		}
		else
		{
			if (OnSellEvent != null)
			{
				OnSellEvent(this, new EventArgs());
			}
		}
		MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(this);
	}
}
