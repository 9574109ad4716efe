/*
 * Shows a set of card IDs as paged card previews, lets the local player pick some of them, and
 * reports confirmation through a callback. InitInfo stores the InitializationData, subscribes to
 * the agent's OnSelectedCardsChanged event and calls ConfigureVisuals, which sets the title,
 * panels and per-card state for the current ESelectCardsState and then rebuilds the previews
 * through InstantiateCards. The selection itself lives on the agent's SelectedCardIDs;
 * ToggleSelectedCard changes it, and OnSelectedCardsChanged brings select buttons, the Done
 * button, cost and preview highlights back in line with it. In buy mode the cost is the per-card
 * price times the selected count, optionally lowered through the resource conversion controller,
 * and is written as a negative MegaCredit entry in the agent's ResourcesToSpend. OnConfirmSelected
 * may ask for a Yes/No confirmation before ConfirmSelection runs the callback and hides the
 * screen.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardSelectionScreen : BaseScreen
{
    [Header("Title")]
    [SerializeField]
    private TextMeshProUGUI TitleText;
    [SerializeField]
    private TextMeshProUGUI SubtitleText;
    [SerializeField]
    private GameObject SubtitleObj;

    [Header("Cost Panel")]
    [SerializeField]
    private GameObject CostPanel;
    [SerializeField]
    private TextMeshProUGUI CostEachText;
    [SerializeField]
    private GameObject CostEachPanel;
    [SerializeField]
    [Tooltip("The UI controller for resource conversion.")]
    private CardCostDecreaseController m_ResourceConversionUIController;

    [Header("Card Setup")]
    [SerializeField]
    private GameObject ScrollContainer;
    [SerializeField]
    private GameObject CardPreviewPrefab;
    [SerializeField]
    private GameObject CardSelectionGridPrefab;

    [Header("Buy Button Section")]
    [SerializeField]
    private Button DoneButton;
    [SerializeField]
    private TextMeshProUGUI DoneText;
    [SerializeField]
    private GameObject PanelTotalCost;
    [SerializeField]
    private TextMeshProUGUI TotalCostText;


    [Header("Corporation Selection")]
    [SerializeField]
    private GameObject CorporationSelectButton;

    [Header("Scroller")]
    public ScrollRect ScrollRect;

    [SerializeField]
    private int NumCardsPerPage = 5;

    /// <summary>
    /// Mode passed in through InitializationData; it picks the branch taken in ConfigureVisuals and
    /// in OnSelectedCardsChanged.
    /// </summary>
    private ESelectCardsState m_SelectCardsState;
    /// <summary>
    /// Per-card mode handed to every CardPreview. ConfigureVisuals derives it from
    /// m_SelectCardsState before calling InitializeResourceConversionUIController and
    /// InstantiateCards, so both of them see the new value.
    /// </summary>
    private ECardState m_CardState;
    /// <summary>
    /// This flag and m_IsBeginnerCorporation are only written in the BuyCards branch of
    /// ConfigureVisuals; in the other modes they keep their default false or earlier values.
    /// </summary>
    private bool m_IsPlayerSetup;
    private bool m_IsBeginnerCorporation;
    private TM_PlayerBoardData m_PlayerBoardData;
    private TM_HumanAgent m_RequestedAgent;
    /// <summary>
    /// Price of a single card; BaseCost multiplies it by the number of selected cards.
    /// </summary>
    private int m_CardPurchaseCost;

    /// <summary>
    /// Null until the first ClearCards call, then rebuilt on every InstantiateCards.
    /// </summary>
    private List<CardPreview> m_AllCardPreviews;

    /// <summary>
    /// Upper bound on the selection: ToggleSelectedCard refuses to add past it, and the Done button
    /// and select buttons compare the selected count against it.
    /// </summary>
    private int m_NumCardsToSelect;
    private List<int> m_AvailableCards;
    /// <summary>
    /// Only assigned in DraftSelection mode; in every other mode it stays null, so InstantiateCards
    /// shows only the available cards.
    /// </summary>
    private List<int> m_DraftSelectedCards;
    /// <summary>
    /// Set by ForceAvailableCards to lock every card that is neither selected nor a kept draft
    /// card; InitInfo resets it to false.
    /// </summary>
    private bool m_DisableUnselectedCards;
    private Action m_OnCardsSelectedConfirmed;

    /// <summary>
    /// HUD elements that stay drawn above the black overlay shown by ConfigureVisuals.
    /// </summary>
    private List<EHudScreenElements> m_HudElementsAboveOverlay = new List<EHudScreenElements>
                                                           {
                                                               EHudScreenElements.PlayerTray,
                                                               EHudScreenElements.GlobalParameters,
                                                               EHudScreenElements.CheckGameStateToggle
                                                           };
    private bool m_HudWasEnabled;

    /// <summary>
    /// Initialization Data for the BaseScreen
    /// </summary>
    public class InitializationData
    {
        /// <summary>
        /// The List of Available Cards to select
        /// </summary>
        public List<int> AvailableCards;
        /// <summary>
        /// Chooses which branch of ConfigureVisuals runs.
        /// </summary>
        public ESelectCardsState State;
        /// <summary>
        /// Called by ConfirmSelection when the player confirms; it may be null.
        /// </summary>
        public Action OnCardsSelectedCallback;
        /// <summary>
        /// Cards already kept earlier in a draft; read only when State is DraftSelection.
        /// </summary>
        public List<int> SelectedDraftCards;
        public TM_PlayerBoardData PlayerBoardData;
        public TM_HumanAgent Agent;
        /// <summary>
        /// Price per card, shown in the cost panel and used by BaseCost.
        /// </summary>
        public int CardPurchaseCost;
    }


    /// <summary>
    /// The Total value of the Cards bought
    /// </summary>
    public int BaseCost
    {
        // Example: a price of 3 with 4 selected cards gives 12. Math.Max keeps the result at 0 or
        // above when the product is negative.
        get { return Math.Max(0, m_CardPurchaseCost * m_RequestedAgent.SelectedCardIDs.Count); }
    }

    /// <summary>
    /// The final cost of the cards, eventually using the resource conversion UI
    /// </summary>
    public int FinalCost
    {
        get
        {
            // The controller's enabled flag is set to true only at the end of
            // InitializeResourceConversionUIController, after the controller has been initialized;
            // until then the plain BaseCost is used.
            if (!m_ResourceConversionUIController.enabled)
            {
                return BaseCost;
            }

            return m_ResourceConversionUIController.CurrentCost;
        }
    }

    private void OnDestroy()
    {
        // Pairs with the subscription made in InitInfo, so the agent does not keep calling into a
        // destroyed screen.
        m_RequestedAgent.OnSelectedCardsChanged -= OnSelectedCardsChanged;

        base.OnDestroy();
    }
    
    public override void InitInfo(object aInitInfo)
    {
        base.InitInfo(aInitInfo);

        // aInitInfo must be an InitializationData; any other type makes this cast throw
        // InvalidCastException.
        InitializationData initData = (InitializationData)aInitInfo;

        m_PlayerBoardData = initData.PlayerBoardData;

        m_RequestedAgent = initData.Agent;
        m_RequestedAgent.OnSelectedCardsChanged += OnSelectedCardsChanged;

        m_CardPurchaseCost = initData.CardPurchaseCost;

        m_SelectCardsState = initData.State;
        m_OnCardsSelectedConfirmed = initData.OnCardsSelectedCallback;

        if (m_SelectCardsState == ESelectCardsState.DraftSelection)
        {
            m_DraftSelectedCards = initData.SelectedDraftCards;
        }

        // During a tutorial step that asks for specific cards, a copy of the step's card IDs
        // replaces the available cards, and it is written back into initData as well.
        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            TM_TutorialStep currentStep = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
            if (currentStep.SpecificCardSelection && currentStep.AvailableCardIds.Count > 0)
            {
                initData.AvailableCards = new List<int>(currentStep.AvailableCardIds);
            }
        }

        m_AvailableCards = initData.AvailableCards;
        // A count of 0 or less from the agent means every available card may be selected. Example:
        // 10 available and an agent count of 0 gives a cap of 10.
        m_NumCardsToSelect = m_RequestedAgent.NumCardsToSelect > 0 ? m_RequestedAgent.NumCardsToSelect : m_AvailableCards.Count;
        m_DisableUnselectedCards = false;

        //Remove cards from "selectedCards" if the list of available is not same
        foreach (int card in m_RequestedAgent.SelectedCardIDs)
        {
            if (!m_AvailableCards.Contains(card))
            {
                m_RequestedAgent.SelectedCardIDs.Clear();
                break;
            }
        }

        // Runs last because it reads every field set above.
        ConfigureVisuals();

        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            // Horizontal scrolling is locked while a tutorial is active.
            ScrollRect.horizontal = false;
        }
    }

    /// <summary>
    /// Overwrite the available cards and setup your cards
    /// </summary>
    /// <param name="aAvailableCards"></param>
    /// <param name="aSelectedCards"></param>
    public void ForceAvailableCards(List<int> aAvailableCards, List<int> aSelectedCards)
    {
        // The cap becomes the full size of the forced list, so every forced card can be selected.
        m_AvailableCards = aAvailableCards;
        m_NumCardsToSelect = m_AvailableCards.Count;

        // The agent's selection becomes the passed list itself, so later selection changes go into
        // the caller's list. An empty list leaves an earlier lock from m_DisableUnselectedCards in
        // place.
        m_RequestedAgent.SelectedCardIDs = aSelectedCards;
        // A non-empty forced selection locks the cards that are not selected.
        if(aSelectedCards.Count > 0)
        {
            m_DisableUnselectedCards = true;
        }

        ConfigureVisuals();
    }

    /// <summary>
    /// Reconfigures the screen based off of input parameters (i.e. Buy Cards vs Report On Cards)
    /// </summary>
    public void ConfigureVisuals()
    {
        // Any state not handled below leaves the labels untouched, but the cards are still rebuilt
        // and the overlay is still shown.
        var game = MonoSingleton<GameManager>.Instance.Game;

        switch (m_SelectCardsState)
        {
            case ESelectCardsState.BuyCards:
                DoneButton.gameObject.SetActive(true);
                DoneText.text = LocalizationInterface.GetLocalizedText("Menus/Done");
                SubtitleObj.SetActive(false);

                CostEachText.text = m_CardPurchaseCost.ToString();

                m_IsPlayerSetup = game.GameFlow.CurrentPhase == EStateMachine.PlayerSetup;
                // A corporation ID of 0 counts as the beginner corporation; the corporation select
                // button appears only during PlayerSetup with a non-zero ID.
                m_IsBeginnerCorporation = m_RequestedAgent.SelectedCorporationID == 0; 
                CorporationSelectButton.SetActive(m_IsPlayerSetup && !m_IsBeginnerCorporation);

				// In beginner setup the cards are received rather than bought, so the cost panels
				// are hidden and the previews are view-only; InstantiateCards also marks every
				// card as selected in that case.
				if (IsPlayerSetupAndBeginner())
				{
					TitleText.text = LocalizationInterface.GetLocalizedText("Board/card_receive");
					CostEachPanel.SetActive(false);
					PanelTotalCost.SetActive(false);

					m_CardState = ECardState.ViewOnly;
				}
				else
				{
					// The title is formatted with the number of available cards, not with the cap.
					TitleText.text = string.Format(LocalizationInterface.GetLocalizedText("Board/card_buy"), m_AvailableCards.Count);

					CostEachPanel.SetActive(true);
					PanelTotalCost.SetActive(true);

					m_CardState = ECardState.BuyCard;
				}

				// Called after m_CardState is set; it reads BaseCost, so it relies on the
				// selection cleanup done in InitInfo.
				InitializeResourceConversionUIController();

				break;
            case ESelectCardsState.SelectCards:
                CorporationSelectButton.SetActive(false);
                CostPanel.SetActive(false);
                TitleText.text = string.Format(LocalizationInterface.GetLocalizedText("Board/selectCards"), m_NumCardsToSelect);
                SubtitleObj.SetActive(false);

                DoneButton.gameObject.SetActive(true);
                // Done is clickable only when exactly the cap is selected. Example: cap 2 and 1
                // selected leaves it disabled.
                DoneButton.interactable = m_RequestedAgent.SelectedCardIDs.Count == m_NumCardsToSelect;
                DoneText.text = LocalizationInterface.GetLocalizedText("Menus/Done");

                m_CardState = ECardState.SelectCard;
                m_ResourceConversionUIController.Enable(false);
                break;
            // View-only mode does not change whether DoneButton is active; only its label is set.
            case ESelectCardsState.ViewOnly:
                TitleText.text = LocalizationInterface.GetLocalizedText("Board/discarded");
                CorporationSelectButton.SetActive(false);
                CostPanel.SetActive(false);
                SubtitleObj.SetActive(false);

                m_CardState = ECardState.ViewOnly;
                DoneText.text = LocalizationInterface.GetLocalizedText("Menus/Done");
                m_ResourceConversionUIController.Enable(false);
                break;
            case ESelectCardsState.DraftSelection:
                TitleText.text = LocalizationInterface.GetLocalizedText("Board/DraftVariant");

                // Example: 3 cards already kept and 5 still offered gives "pick 4 of 8".
                int totalValidCardNum = m_AvailableCards.Count + m_DraftSelectedCards.Count;
                int currentPickNum = m_DraftSelectedCards.Count + 1;
                SubtitleText.text = string.Format(LocalizationInterface.GetLocalizedText("Board/DraftSelection"), currentPickNum, totalValidCardNum);

                SubtitleObj.SetActive(true);
                CorporationSelectButton.SetActive(false);
                CostEachPanel.SetActive(false);
                PanelTotalCost.SetActive(false);

                m_CardState = ECardState.SelectCard;
                DoneText.text = LocalizationInterface.GetLocalizedText("Menus/Keep");
                m_ResourceConversionUIController.Enable(false);
                break;
        }

        // m_DraftSelectedCards is null outside draft mode, so only the available cards are shown
        // there.
        InstantiateCards(m_AvailableCards, m_DraftSelectedCards);

        game.HUD.ShowBlackOverlay(true, m_HudElementsAboveOverlay);
    }

    /// <summary>
    /// Initializes the resource conversion UI controller if needed.
    /// </summary>
    private void InitializeResourceConversionUIController()
    {
        var gameManager = GameManager.Instance;

        //We have to disable resource conversion when doing the player setup
        if (!(gameManager.Game.GetEventProvider().CurrentEvent is GameActionEvent))
        {
            m_ResourceConversionUIController.Enable(false);

            return;
        }


        // The cost is read before the controller is initialized, so the controller starts from the
        // current selection.
        int baseCost = BaseCost;

        var convertibleResources = new Dictionary<EResourceType, int>(1);

        // Heat is the only resource checked here; when the player cannot pay with heat the map
        // stays empty and conversion is disabled below.
        if (m_PlayerBoardData.PassiveValues.CanPayWithHeat)
        {
            CardCostDecreaseController.AddConvertibleResources(convertibleResources, EResourceType.Heat, m_PlayerBoardData.ResourceBank);
        }

        if (convertibleResources.Count <= 0)
        {
            m_ResourceConversionUIController.Enable(false);

            return;
        }

        // The controller reports discount changes through OnResourceConversionDiscountChanged. Its
        // object is shown only while there is something to pay, and enabling the component makes
        // FinalCost use the controller's CurrentCost.
        m_ResourceConversionUIController.Initialize(baseCost, convertibleResources, m_PlayerBoardData,
                                                     OnResourceConversionDiscountChanged);
        m_ResourceConversionUIController.gameObject.SetActive(baseCost > 0);
        m_ResourceConversionUIController.enabled = true;
    }

    /// <summary>
    /// Set the number of Cards to Select
    /// </summary>
    /// <param name="aNumCardsToSelect"></param>
    public void SetNumCardsToSelect(int aNumCardsToSelect)
    {
        // This does not refresh the screen; the new cap shows only on the next
        // OnSelectedCardsChanged or ConfigureVisuals call.
        m_NumCardsToSelect = aNumCardsToSelect;
    }

    /// <summary>
    /// Destroys the previews and every child of the container, which are the grid pages. Unity's
    /// Destroy takes effect at the end of the frame, so DetachChildren removes the old pages from
    /// the container right away. On the first call the list is null, and only a new list is made.
    /// </summary>
    private void ClearCards()
    {
        if( m_AllCardPreviews != null)
        {
            foreach (CardPreview card in m_AllCardPreviews)
            {
                Destroy(card.gameObject);
            }

            for (int i = ScrollContainer.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(ScrollContainer.transform.GetChild(i).gameObject);
            }
            ScrollContainer.transform.DetachChildren();
        }
        m_AllCardPreviews = new List<CardPreview>();
    }

    /// <summary>
    /// Spawns all cards from the Available Cards list, pages the cards up
    /// </summary>
    private void InstantiateCards(List<int> aAvailableCards, List<int> aDraftSelectedCards = null)
    {
        ClearCards();

        List<int> cardsToDisplay;
        if (aDraftSelectedCards == null)
        {
            cardsToDisplay = aAvailableCards;
        }
        else
        {
            // Kept draft cards come first and available cards after them, so an index below the
            // draft count marks a kept card (see isDraftSelected).
            cardsToDisplay = new List<int>(aAvailableCards.Count + aDraftSelectedCards.Count);
            cardsToDisplay.AddRange(aDraftSelectedCards);
            cardsToDisplay.AddRange(aAvailableCards);
        }

        GameObject gridParent = null;
        for (int i = 0; i < cardsToDisplay.Count; i++)
        {
            // A new grid page starts every NumCardsPerPage cards, so the value must be positive.
            // Example: 5 per page and 12 cards create grids at indices 0, 5 and 10, giving 3
            // pages.
            if (i % NumCardsPerPage == 0)
            {
                gridParent = Instantiate(CardSelectionGridPrefab, ScrollContainer.transform);
            }

            GameObject go = Instantiate(CardPreviewPrefab, gridParent.transform);
            CardPreview cardPreview = go.GetComponent<CardPreview>();
            cardPreview.Initialize(m_PlayerBoardData.PlayerLocalID, cardsToDisplay[i], aAvailableCards, m_CardState, OnCardSelectionToggleClicked, aDraftSelectedCards);

            bool isSelected = m_RequestedAgent.SelectedCardIDs.Contains(cardsToDisplay[i]);
            // A card is forced on in beginner setup, when it is already selected, or when the
            // current tutorial step preselects it.
            bool hasToBeSelected = IsPlayerSetupAndBeginner() ||
                                   isSelected ||
                                   (TM_TutorialManager.Instance.IsTutorialActive() && TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep.SelectedAvailableCardIds.Contains(cardsToDisplay[i]));
            bool isDraftSelected = aDraftSelectedCards != null && i < aDraftSelectedCards.Count;

            if (hasToBeSelected)
            {
                bool setInteractable = false;

                // Forced cards that were not yet selected are added to the agent and locked. Cards
                // the player had already selected stay clickable, except in beginner setup or a
                // tutorial.
                if (!isSelected)
                {
                    m_RequestedAgent.AddSelectedCard(cardPreview.CardId);
                }
                else if (!IsPlayerSetupAndBeginner() && !TM_TutorialManager.Instance.IsTutorialActive())
                {
                    setInteractable = true;
                }

                cardPreview.SetSelected(true);
                cardPreview.SetInteractable(setInteractable);
            }
            else if (isDraftSelected)
            {
                cardPreview.SetDraftCardSelected(true);
                cardPreview.SetInteractable(false);
            }
            else if (m_DisableUnselectedCards)
            {
                cardPreview.SetInteractable(false);
            }

            if (m_SelectCardsState == ESelectCardsState.ViewOnly)
            {
                cardPreview.ShowSelectButton(false);
            }

            m_AllCardPreviews.Add(cardPreview);
        }

        // One refresh at the end brings buttons, cost and highlights in line with any selections
        // added in the loop.
        OnSelectedCardsChanged();

    }

    /// <summary>
    /// Only unselected cards are affected; selected cards keep whatever button state they already
    /// had.
    /// </summary>
    public void ShowSelectButtons(bool aShow)
    {
        for (int i = 0; i < m_AllCardPreviews.Count; i++)
        {
            //We don't want to show select button for already selected cards.
            if (!m_RequestedAgent.SelectedCardIDs.Contains(m_AllCardPreviews[i].CardId))
            {
                m_AllCardPreviews[i].ShowSelectButton(aShow);
            }
        }
    }

    /// <summary>
    /// Toggle whether a card is currently selected or not.
    /// </summary>
    public void ToggleSelectedCard(int aCardID)
    {
        // A card is added only while the selection is below the cap; removing a card is always
        // allowed. Example: cap 2 holding {4, 7}: clicking 9 does nothing, clicking 4 removes it.
        if (!m_RequestedAgent.SelectedCardIDs.Contains(aCardID) && m_RequestedAgent.SelectedCardIDs.Count < m_NumCardsToSelect)
        {
            m_RequestedAgent.AddSelectedCard(aCardID);
        }
        else if (m_RequestedAgent.SelectedCardIDs.Contains(aCardID))
        {
            m_RequestedAgent.RemoveSelectedCard(aCardID);
        }
    }

    /// <summary>
    /// Called when a card has been selected or unselected.
    /// </summary>
    public void OnSelectedCardsChanged()
    {

        //hide select buttons if needed
        if (m_RequestedAgent.SelectedCardIDs.Count == m_NumCardsToSelect)
        {
            ShowSelectButtons(false);
        }
        else
        {
            ShowSelectButtons(true);
        }

        //if we are in buy mode (corporation selection)
        switch (m_SelectCardsState)
        {
            case ESelectCardsState.BuyCards:
                //update the resource conversion controller
                if (m_ResourceConversionUIController.enabled)
                {
                    int baseCost = BaseCost;
                    m_ResourceConversionUIController.UpdateCost(baseCost);

                    m_ResourceConversionUIController.gameObject.SetActive(baseCost > 0);
                }

                //update the resources to spend
                //we take into account card pack discounts for number of cards
                ResourceHelper.AddOrUpdate(m_RequestedAgent.ResourcesToSpend, EResourceType.MegaCredit, false,
                                           -FinalCost);

                // UpdateCostDisplay also sets DoneButton.interactable, so in buy mode Done depends
                // on whether the cost is affordable, not on the selected count.
                UpdateCostDisplay(FinalCost);

                break;
            case ESelectCardsState.SelectCards:
            // View-only mode falls through the switch and changes neither buttons nor cost.
            case ESelectCardsState.DraftSelection:
                //at the end of research phase or in the middle of drafting corporation, we want to set "done button" interactable only if we selected enough cards.
                DoneButton.interactable = m_RequestedAgent.SelectedCardIDs.Count == m_NumCardsToSelect;
                break;
        }

        // change which card previews are selected or unselected
        for (int i = 0; i < m_AllCardPreviews.Count; i++)
        {
            m_AllCardPreviews[i].SetSelected(m_RequestedAgent.SelectedCardIDs.Contains(m_AllCardPreviews[i].CardId));
        }
    }

    /// <summary>
    /// selectsCard ID must fit cardID
    /// </summary>
    /// <param name="aSelectedCardID"></param>
    public void OnCardSelectionToggleClicked(int aSelectedCardID)
    {
        ToggleSelectedCard(aSelectedCardID);
    }

    /// <summary>
    /// Tells is we are in Player setup and the player is Beginner (local setting).
    /// </summary>
    private bool IsPlayerSetupAndBeginner()
    {
        // Both flags are set only in the BuyCards branch of ConfigureVisuals, so this is false in
        // the other modes unless earlier values remain.
        return (m_IsBeginnerCorporation && m_IsPlayerSetup);
    }

    /// <summary>
    /// Validate selection of Cards
    /// </summary>
    public void OnConfirmSelected()
    {
        // The phase is read again at click time rather than taken from m_IsPlayerSetup.
        EStateMachine phase = MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase;
        if (phase == EStateMachine.PlayerSetup && !m_IsBeginnerCorporation)
        {
            GenericPopupInfo popupInfo = new GenericPopupInfo
            {
                YesButtonCallback = ConfirmSelection
            };

            TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, string.Empty, LocalizationInterface.GetLocalizedText("GameMessage/CorporationConfirm"), popupInfo);
        }
        else if (phase == EStateMachine.Research)
        {
            GenericPopupInfo popupInfo = new GenericPopupInfo
            {
                YesButtonCallback = ConfirmSelection
            };
            // The message changes when nothing is selected, so confirming an empty research pick
            // gets its own warning.
            TM_GenericPopup.ShowOptionnal(EGenericPopupPreset.YesNo, string.Empty,
                                          LocalizationInterface.GetLocalizedText(m_RequestedAgent.SelectedCardIDs.Count == 0 ? "GameMessage/ResearchConfirm_Nocard" : "GameMessage/ResearchConfirm"), popupInfo);
        }
        else
        {
            // Phases other than those above confirm without a popup.
            ConfirmSelection();
        }
    }

    /// <summary>
    /// The callback runs before the screen is hidden. If the last screen shown came from the
    /// corporation selection popup on the stack, the history is rewound to that popup before the
    /// player tray is refreshed.
    /// </summary>
    private void ConfirmSelection()
    {
        if (m_OnCardsSelectedConfirmed != null)
        {
            m_OnCardsSelectedConfirmed();
        }

        HUDScreen hud = MonoSingleton<GameManager>.Instance.Game.HUD;
        hud.HUDScreenManager.HideScreen(this);
        if (MonoSingleton<ScreenManager>.Instance.IsLastShowedScreenFromStack(EScreen.CorporationSelectionPopup))
        {
            MonoSingleton<ScreenManager>.Instance.RewindHistoryTo(EScreen.CorporationSelectionPopup);
        }

        hud.PlayerTray.RefreshAllDisplay();
    }

    /// <summary>
    /// Called when the API Back Button is called (for Android)
    /// </summary>
    /// <returns>Returns whether the back button was handled</returns>
    public override bool OnBackButtonClick()
    {
        return true;
    }

    /// <summary>
    /// Resets the corporation to None, hides the player tray and closes this screen without running
    /// the confirmation callback.
    /// </summary>
    public void OnCorporationSelectionSelected()
    {
        m_PlayerBoardData.SetCorporationType(ECorporationType.None);

        HUDScreen hud = MonoSingleton<GameManager>.Instance.Game.HUD;
        hud.HideSpecificHudElements(new List<EHudScreenElements>(){EHudScreenElements.PlayerTray});

        hud.HUDScreenManager.HideScreen(this);
    }

    /// <summary>
    /// Called from the <see cref="m_ResourceConversionUIController"/> when the discount changed.
    /// </summary>
    /// <param name="aDiscount">The new discount.</param>
    private void OnResourceConversionDiscountChanged(int aDiscount)
    {
        //first clear out any accumulated resource conversion discounts
        for (int i = 0; i < m_ResourceConversionUIController.ResourceConversionPanels.Count; i++)
        {
            ResourceConversionPanel converter =
                m_ResourceConversionUIController.ResourceConversionPanels[i];

            if (!converter.enabled)
                continue;

            ResourceHelper.AddOrUpdate(m_RequestedAgent.ResourcesToSpend,
                                       converter.ResourceType, false, -converter.CurrentAmount);
        }

        int finalCost = FinalCost;
        //now update the card resource cost
        ResourceHelper.AddOrUpdate(m_RequestedAgent.ResourcesToSpend,
                                   EResourceType.MegaCredit, false, -finalCost);

        UpdateCostDisplay(finalCost);
    }

    /// <summary>
    /// Updates the cost display.
    /// </summary>
    /// <param name="aCost"></param>
    private void UpdateCostDisplay(int aCost)
    {
        // The cost is valid when it is at most the player's MegaCredit quantity. Example: a cost
        // of 12 with 10 MegaCredits turns the text red and disables Done.
        TotalCostText.text = aCost.ToString();

        bool valid = aCost <= m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity;

        TotalCostText.color = valid ? Color.black : Color.red;
        DoneButton.interactable = valid;
    }
}
