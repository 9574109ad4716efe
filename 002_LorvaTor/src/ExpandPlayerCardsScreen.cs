/*
 * Shows one player's cards as full-size previews in a snapping horizontal scroller, and lets the
 * local human agent pick cards while the screen tracks the count and total cost. Initialize must
 * run first: it stores the lists, finds the agent, raises the HUD black overlay, builds one
 * preview per card in ShowCards, then HandleState turns the selection and cost widgets on or off
 * for the mode. The agent holds the selection: previews call OnSelectCard, ToggleSelectedCard asks
 * the agent to add or remove, and the agent's OnSelectedCardsChanged event refreshes previews,
 * buttons and counters. HandleOnCardChange follows the displayed card, recoloring the hologram
 * beam and moving play-mode highlights.
 */
using System;
using System.Collections.Generic;
using LorvaTor;
using LorvaTor.ScreenModule;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ExpandPlayerCardsScreen : BaseScreen
{
    [Header("Prefabs")]
    public GameObject PlayerCardPrefab;

    [Header("Scroller")]
    public ScrollSnapRect ScrollSnapRect;
    public Transform ScrollContainer;

    [Header("Canvas Group")]
    public ScrollRect ScrollRect;

    [Header("Card Selection")]
    public TextMeshProUGUI TxtCostTotal;
    public TextMeshProUGUI TxtCardsSelected;
    public GameObject TotalCostComponent;
    public GameObject SelectCardsComponent;


    List<int> m_CardList;
    List<int> m_DraftSelectedCardList;
    int m_PlayerID;

    private TM_HumanAgent m_HumanAgent;

    /// <summary>
    /// Cap on how many cards may be selected; it is the agent's NumCardsToSelect when positive,
    /// else the length of aCardList, so 0 with four cards gives a cap of 4.
    /// </summary>
    int m_NumCardsToSelect;
    int m_CurrentCardID;

    List<BaseCardPreview> m_CardPreviews = new List<BaseCardPreview>();

    ECardState m_State;

    /// <summary>
    /// Static, so it is shared by every instance; subscribers receive a card ID, not a preview
    /// index.
    /// </summary>
    public static Action<int> OnCardChanged;

    private static void TriggerOnCardChanged(int aCardIndex)
    {
        OnCardChanged?.Invoke(aCardIndex);
    }

    protected override void Awake()
    {
        base.Awake();
        AttachListeners();
    }

    protected override void OnDestroy()
    {
        DetachListeners();
        // Only subscribed in Initialize when a human agent was found, so the same check guards the
        // unsubscribe.
        if (m_HumanAgent != null)
        {
            m_HumanAgent.OnSelectedCardsChanged -= OnSelectedCardsChanged;
        }

        base.OnDestroy();
    }

    /// <summary>
    /// Remove any extra game UI
    /// </summary>
    public override void HideScreen()
    {
        base.HideScreen();
        GameManager.Instance.Game.HUD.HUDScreenManager.HandleBlackOverlay(null);
    }

    public override bool OnBackButtonClick()
    {
        // Whichever of these three screens was last shown is restored first; in every case this
        // screen then hides and reports the press as handled.
        if (ScreenManager.Instance.IsLastShowedScreenFromStack(EScreen.CardSelectionScreen))
        {
            ScreenManager.Instance.ShowLastScreen();
        }
        else if (ScreenManager.Instance.IsLastShowedScreenFromStack(EScreen.SellPatentPopupScreen))
        {
            ScreenManager.Instance.ShowLastScreen();
        }
        else if (ScreenManager.Instance.IsLastShowedScreenFromStack(EScreen.ViewPlayerCardsScreen))
        {
            ScreenManager.Instance.ShowLastScreen();
        }

        HideScreen();
        return true;
    }

    private void AttachListeners()
    {
        // Subscribed in Awake and removed in OnDestroy, so the screen still reacts to these events
        // while it is disabled.
        GameFlow.GameReplayStatusChanged += OnGameReplayStatusChanged;
        ActionPhase.OtherPlayerHasPlayed += OnOnlinePlayerHasPlayed;
    }

    private void DetachListeners()
    {
        GameFlow.GameReplayStatusChanged -= OnGameReplayStatusChanged;
        ActionPhase.OtherPlayerHasPlayed -= OnOnlinePlayerHasPlayed;
    }

    private void OnGameReplayStatusChanged(object aSender, GameReplayStatusChangedArgs aArgs)
    {
        if (aArgs.IsReplay)
        {
            HideScreen();
        }
    }

    private void OnOnlinePlayerHasPlayed(object aSender, OtherPlayerHasPlayedArgs aArgs)
    {
        HideScreen();
    }

    public void Initialize(int aPlayerID, int aCardId, List<int> aCardList, ECardState aCardState, List<int> aDraftSelectedCardList = null)
    {
        m_PlayerID = aPlayerID;
        m_CardList = aCardList;
        m_DraftSelectedCardList = aDraftSelectedCardList;
        m_CurrentCardID = aCardId;
        SetHologramBeamColorFromCard(m_CurrentCardID);

        // The as-cast yields null for any other agent type; then no subscription is made and
        // m_NumCardsToSelect keeps its previous value.
        m_HumanAgent = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(aPlayerID).Agent as TM_HumanAgent;
        if (m_HumanAgent != null)
        {
            m_HumanAgent.OnSelectedCardsChanged += OnSelectedCardsChanged;
            m_NumCardsToSelect = m_HumanAgent.NumCardsToSelect > 0 ? m_HumanAgent.NumCardsToSelect : aCardList.Count;
        }

        GameManager.Instance.Game.HUD.ShowBlackOverlay(
            true,
            new List<EHudScreenElements>
            {
                EHudScreenElements.GlobalParameters,
                EHudScreenElements.PlayerTabs,
                EHudScreenElements.PlayerTray,
                EHudScreenElements.CheckGameStateToggle
            });

        // Must be set before ShowCards, which hands the mode to each preview and uses it to preset
        // selection marks.
        m_State = aCardState;

        ShowCards(aCardId, aCardList, aDraftSelectedCardList);

        // In a tutorial horizontal scrolling is locked, so the user stays on the starting card.
        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            ScrollRect.horizontal = false;
        }

        HandleState();

        // The agent event only fires on later changes, so counters and select buttons are
        // refreshed once here at open.
        if (SelectCardsComponent.activeSelf)
        {
            OnSelectedCardsChanged();
        }
    }

    private void HandleState()
    {
        switch (m_State)
        {
            case ECardState.SelectCard:
                SelectCardsComponent.SetActive(true);
                // SelectCard hides the cost panel; BuyCard leaves TotalCostComponent as it was.
                TotalCostComponent.SetActive(false);
                UpdateCardSelection();
                break;

            case ECardState.BuyCard:
                SelectCardsComponent.SetActive(true);
                UpdateCardSelection();
                break;

            case ECardState.PlayCard:
                SelectCardsComponent.SetActive(false);
                DispatchHighlights(true);
                break;

            default:
                //We check if the corporation has not been chosen and we are in in the correct phase to display the selection
                if (m_HumanAgent != null &&
                    m_HumanAgent.SelectedCorporationID == 0 &&
                    GameManager.Instance.Game.GameFlow.CurrentPhase == EStateMachine.PlayerSetup)
                {
                    SelectCardsComponent.SetActive(true);
                    TotalCostComponent.SetActive(false);
                    TxtCardsSelected.text = m_HumanAgent.SelectedCardIDs.Count.ToString();
                    // During corporation setup every preview is shown selected and locked, so none
                    // can be toggled here.
                    for (int i = 0; i < m_CardPreviews.Count; i++)
                    {
                        m_CardPreviews[i].SetSelected(true);
                        m_CardPreviews[i].SetInteractable(false);
                    }
                }
                else
                {
                    SelectCardsComponent.SetActive(false);
                }

                break;
        }
    }

    private void UpdateCardSelection()
    {
        // Total cost is the per-card purchase cost times the selected count, e.g. cost 3 with 2
        // selected shows 6.
        TxtCostTotal.text = (GameManager.Instance.Game.GameData.CardPurchaseCost * m_HumanAgent.SelectedCardIDs.Count).ToString();
        TxtCardsSelected.text = m_HumanAgent.SelectedCardIDs.Count.ToString();
    }

    public void UpdateBasedOnTutorialSelectableCards()
    {
        foreach (var cardPreview in m_CardPreviews)
        {
            cardPreview.UpdateTutorialSelectableState();
        }
    }

    private void ShowCards(int aSelectedCardId, List<int> aCardList, List<int> aDraftSelectedCardList = null)
    {
        // Combine the two lists. the draft selected list will be first
        List<int> cardList;
        // For example, draft [7] with hand [3, 5] gives [7, 3, 5], so page indexes count draft
        // cards first.
        if (aDraftSelectedCardList != null)
        {
            cardList = new List<int>(aCardList.Count + aDraftSelectedCardList.Count);
            cardList.AddRange(aDraftSelectedCardList);
            cardList.AddRange(aCardList);
        }
        else
        {
            cardList = aCardList;
        }

        for (int i = 0; i < cardList.Count; i++)
        {
            // If the ID appears more than once the last index wins; if it is absent, startingPage
            // is left unchanged.
            if (cardList[i] == aSelectedCardId)
            {
                ScrollSnapRect.startingPage = i;
            }

            var go = Instantiate(PlayerCardPrefab, ScrollContainer.transform);
            var preview = go.GetComponent<BaseCardPreview>();
            // Each preview receives the hand list and the draft list separately, not the combined
            // list.
            preview.Initialize(m_PlayerID, cardList[i], aCardList, m_State, OnSelectCard, aDraftSelectedCardList);

            if (m_State == ECardState.SelectCard)
            {
                preview.SetSelected(m_HumanAgent.SelectedCardIDs.Contains(cardList[i]));
            }

            // Make draft selected cards Select card
            if (aDraftSelectedCardList != null)
            {
                preview.SetDraftCardSelected(aDraftSelectedCardList.Contains(cardList[i]));
            }

            // Previews are stored in scroll order, which HandleOnCardChange relies on to map a
            // page index to a card.
            m_CardPreviews.Add(preview);

        }
    }

    /// <summary>
    /// Changes only the preview marks, not the agent's selection; with duplicate IDs, the last
    /// match sets the starting page.
    /// </summary>
    public void ForceSelection(int aCardId)
    {
        for (int i = 0; i < m_CardPreviews.Count; i++)
        {
            BaseCardPreview preview = m_CardPreviews[i];

            bool found = preview.CardId == aCardId;
            preview.SetSelected(found);
            if (found)
            {
                ScrollSnapRect.startingPage = i;
            }
        }
    }

    private void OnEnable()
    {
        GameManager.Instance.Game.HUD.ShowHologramBeam(true);
    }

    private void OnDisable()
    {
        if (GameManager.Instance.Game != null)
        {
            GameManager.Instance.Game.HUD.ShowHologramBeam(false);
        }

        // Undoes the highlight that HandleState turned on for the current card in play mode.
        if (m_State == ECardState.PlayCard)
        {
            DispatchHighlights(false);
        }
    }

    public void OnSelectCard(int aCardID)
    {
        ToggleSelectedCard(aCardID);
    }

    public void OnSelectedCardsChanged()
    {
        // At the cap, select buttons are hidden only on unselected cards, so selected ones can
        // still be deselected.
        if (m_HumanAgent.SelectedCardIDs.Count == m_NumCardsToSelect)
        {
            ShowSelectButtons(false);
        }
        else
        {
            ShowSelectButtons(true);
        }

        // Update preview selection
        for (int i = 0; i < m_CardPreviews.Count; i++)
        {
            m_CardPreviews[i].SetSelected(m_HumanAgent.SelectedCardIDs.Contains(m_CardPreviews[i].CardId));
        }

        // Update indicator
        UpdateCardSelection();
    }

    private void ShowSelectButtons(bool aShow)
    {
        for (int i = 0; i < m_CardPreviews.Count; i++)
        {
            m_CardPreviews[i].ShowSelectButton(aShow || m_HumanAgent.SelectedCardIDs.Contains(m_CardPreviews[i].CardId));
        }
    }

    public void ToggleSelectedCard(int aCardID)
    {
        // At the cap a new card is ignored while a selected one is still removed, e.g. cap 2 with
        // [4, 9]: clicking 6 does nothing, clicking 4 leaves [9]. The screen updates through the
        // agent's event, not here.
        if (!m_HumanAgent.SelectedCardIDs.Contains(aCardID) && m_HumanAgent.SelectedCardIDs.Count < m_NumCardsToSelect)
        {
            m_HumanAgent.AddSelectedCard(aCardID);
        }
        else if (m_HumanAgent.SelectedCardIDs.Contains(aCardID))
        {
            m_HumanAgent.RemoveSelectedCard(aCardID);
        }
    }

    /// <summary>
    /// Pop the Main card Selection and open the selected Card
    /// /// </summary>
    public void CloseAndPopLastScene()
    {
        OnBackButtonClick();
    }

    public void HandleOnCardChange(int aCardIndex)
    {
        // aCardIndex must be a valid index into m_CardPreviews, whose order matches the combined
        // list built in ShowCards.
        int cardID = m_CardPreviews[aCardIndex].CardId;
        if (cardID != m_CurrentCardID)
        {
            // The old card's highlight goes off before m_CurrentCardID changes, because
            // DispatchHighlights finds its card by that field.
            if (m_State == ECardState.PlayCard)
            {
                DispatchHighlights(false);
            }

            m_CurrentCardID = cardID;
            SetHologramBeamColorFromCard(m_CurrentCardID);

            if (m_State == ECardState.PlayCard)
            {
                DispatchHighlights(true);
            }
        }

        // Raised even when the card did not change.
        TriggerOnCardChanged(cardID);

    }

    private void DispatchHighlights(bool aHighlight)
    {
        for (int i = 0; i < m_CardPreviews.Count; i++)
        {
            // Only the first preview with the current ID is highlighted.
            if (m_CardPreviews[i].CardId == m_CurrentCardID)
            {
                (m_CardPreviews[i] as BigCardPreview).DispatchHighlights(aHighlight);
                break;
            }
        }
    }

    public void SetHologramBeamColorFromCard(int aCardID)
    {
        // The beam color comes from the card's color via the color bank's main color for it.
        var card = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardID);
        var color = GameManager.Instance.DataSet.ColorBank.GetCardColorDefinition(card.Color).MainColor;
        GameManager.Instance.Game.HUD.SetHologramBeam(color);
    }

    public void TriggerCardUsedAnimation()
    {
    }
}
