/*
 * Large card view that fills a card's frame colours, number, localized texts, tags and effect or
 * action containers, then sets which buttons and sub-controllers show for the current card state.
 * HandleState is the hub: in PlayCard it picks the Use or unavailable button and a highlight
 * controller, and it sets up the cost-decrease panel. That panel's OnCostDecrease callback
 * rewrites the shown cost and re-checks playability. Confirming either plays the card with the
 * steel, titanium and heat chosen as discount, or shows a popup whose OK reopens the expanded
 * cards screen. Tutorial steps can also hide the select and use buttons.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using DG.Tweening;

public class BigCardPreview : BaseCardPreview
{
    #region Serialized Fields
    /// <summary>
    /// The selection frame starts disabled in OnInitialize and is then driven only by SetSelected.
    /// </summary>
    [Header("Big Card Selection")]
    [SerializeField]
    protected Image m_imgSelectionFrame;

    [Header("Big Card Effect/Action Containers")]
    [SerializeField]
    private GameObject m_EffectsPanel;
    [SerializeField]
    private VerticalLayoutGroup m_EffectLayoutGroup;
    [SerializeField]
    private GameObject m_PassiveEffectContainerPrefab;
    [SerializeField]
    private GameObject m_ImmediateEffectContainerPrefab;
    [SerializeField]
    private GameObject m_ActionContainerPrefab;

    [Header("Big Card")]
    [SerializeField]
    private TextMeshProUGUI m_TxtCardNumber;
    [SerializeField]
    private Image m_NameCardFrame;
    [SerializeField]
    private Image m_ImgDecoFrameLeft;
    [SerializeField]
    private Image m_ImgDecoFrameRight;
    [SerializeField]
    private Image m_ImgCorpEraIcon;

    [Header("Action Description")]
    [SerializeField]
    private TextMeshProUGUI m_TxtActionDescription;

    [Header("Flavor Text")]
    [SerializeField]
    private TextMeshProUGUI m_TxtFlavorText;

    [Header("Requirements - Big Card")]
    [SerializeField]
    private TextMeshProUGUI m_TxtRequirementDescription;
    /// <summary>
    /// Exactly one of the no-requirement and requirement top tabs is active after
    /// ConfigureRequirements; the missing-requirement tab is toggled separately by
    /// ShowMissingRequirementHighlight.
    /// </summary>
    [SerializeField]
    private GameObject m_TopTabNoRequirements;
    [SerializeField]
    private GameObject m_TopTabRequirements;
    [SerializeField]
    private GameObject m_TopTabRequirementsMissing;

    [Header("Use Buttons")]
    [SerializeField]
    private Button m_BtnUse;
    [SerializeField]
    private Button m_BtnUnavailable;
    /// <summary>
    /// Both cost labels start as a copy of the base cost text and are later overwritten with the
    /// discounted cost by OnCostDecrease.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_TxtUseButtonCost;
    [SerializeField]
    private TextMeshProUGUI m_TxtUseButtonUnavailableCost;


    [Header("Decrease Cost")]
    [SerializeField]
    private CardCostDecreaseController m_DecreaseCostController;

    [Header("Action Choice")]
    [SerializeField]
    private CardActionChoiceController m_CardActionChoiceController;

    [Header("Resource Conversion")]
    [SerializeField]
    private ResourceConversionController m_ResourceConversionController;

    [Header("Info Popup")]
    [SerializeField]
    private CardInfoController m_CardInfoController;

    /// <summary>
    /// These two icons are the fallback toggle pair used by ToggleInfoPopup only when either of the
    /// info button objects below is not assigned.
    /// </summary>
    [SerializeField]
    private Image m_xIconImage;

    [SerializeField]
    private Image m_iIconImage;

    [SerializeField]
    private GameObject m_InfoBtn;
    [SerializeField]
    private GameObject m_InfoCloseBtn;

    [Header("Tooltip Objects")] [SerializeField]
    private GameObject m_tooltipEffectsPanel;
    #endregion

    public BigCardPreview()
    {
    }

    /// <summary>
    /// Assigned only in the PlayCard branch of HandleState, so DispatchHighlights relies on that
    /// state having been handled first.
    /// </summary>
    private BaseCardHighlightController m_CardHighlightController;

    public override void OnInitialize()
    {
        m_imgSelectionFrame.enabled = false;
        // Scans the card for choice lists and hands them to the choice controller, then leaves
        // that controller hidden until the ChooseCardAction state shows it.
        ConfigureCardActionPanel();

	    m_ResourceConversionController.gameObject.SetActive(false);
        // Runs last so the state's buttons are set before any tutorial restriction hides some of
        // them.
        UpdateTutorialSelectableState();
    }

    protected override void UpdateCardVisual()
    {
        base.UpdateCardVisual();

        m_NameCardFrame.color = m_CardColor;
        m_ImgDecoFrameLeft.color = m_CardColor;
        m_ImgDecoFrameRight.color = m_CardColor;

        m_TxtUseButtonCost.text = m_TxtCardCost.text;
        m_TxtUseButtonUnavailableCost.text = m_TxtCardCost.text;

        // The "000" format pads the id to three digits, so card 7 shows "007"; the same padded id
        // builds the localization keys below.
        m_TxtCardNumber.text = m_Card.CardId.ToString("000");
        m_ImgCorpEraIcon.gameObject.SetActive(m_Card.Era == ECardEra.Corporate);

        string locResult = string.Empty;
        var cardDescriptionLocKey = "Card/carddescription_" + m_Card.CardId.ToString("000");
        locResult = LocalizationInterface.GetLocalizedText(cardDescriptionLocKey);
        // The lookup returning the key itself is treated as a missing entry, which leaves the
        // description blank instead of showing the raw key.
        m_TxtActionDescription.text = (locResult == cardDescriptionLocKey) ? string.Empty : locResult;

        // Event cards with a single draw-and-select or add-card-to-resource immediate effect get
        // no description text, even when a localized one exists.
        if (m_Card.ImmediateEffects.Count == 1 && m_Card.Tags.Contains(ETagType.Event))
        {
            foreach (TM_CardEffect effect in m_Card.ImmediateEffects)
            {
                if (effect.EffectType == ECardEffect.DrawAndSelectCards || effect.EffectType == ECardEffect.AddCardToResource)
                {
                    m_TxtActionDescription.text = string.Empty;
                    break;
                }
            }
        }


        var cardFlavorLocKey = "Card/cardflavour_" + m_Card.CardId.ToString("000");
        locResult = LocalizationInterface.GetLocalizedText(cardFlavorLocKey);
        // Missing flavor text falls back to "..." rather than an empty label.
        m_TxtFlavorText.text = (locResult == cardFlavorLocKey) ? "..." : locResult;

        m_CardInfoController.ConfigureText(m_Card);
        // The info popup is configured with the card's text here but starts hidden;
        // ToggleInfoPopup shows it.
        m_CardInfoController.gameObject.SetActive(false);
    }

    public void ConfigureActionChoices(List<PlayerAction> aPlayerActions, Action<int> aCallback)
    {
        m_CardActionChoiceController.ConfigureButtonsWithPlayerActions(aPlayerActions);
        m_CardActionChoiceController.SetCallback(aCallback);
    }

    /// <summary>
    /// Activates the conversion panel before initializing it, so it is visible even outside the
    /// ChooseResourceToConvert state.
    /// </summary>
    public void ConfigureResourceController(EResourceType aResourceToConvert, int aTotalResources, Action<int> aCallback)
    {
        m_ResourceConversionController.gameObject.SetActive(true);
        m_ResourceConversionController.Initialize(aResourceToConvert, aTotalResources, aCallback);
    }



    public void DispatchHighlights(bool aHighlight)
    {
        // The extra missing-requirement tab is only driven when the controller built in
        // HandleState is the missing-requirement variant and it reports a top tab component.
        m_CardHighlightController.DispatchHighlights(aHighlight);

        //Missingrequirement
        if (m_CardHighlightController is MissingRequirementHighlightController &&
            (m_CardHighlightController as MissingRequirementHighlightController).CardTopTabComponent)
        {
            ShowMissingRequirementHighlight(aHighlight);
        }
    }

    protected override void ConfigureCardTags()
    {
        // One tag UI object is instantiated per tag, in the card's tag order, and each sets both
        // its icon and its colour from the same tag value.
        for (int i = 0; i < m_Card.Tags.Count; i++)
        {
            GameObject tag = Instantiate(m_CardTagPrefab, m_CardTagContainer);
            CardTagUI cardTag = tag.GetComponent<CardTagUI>();
            cardTag.SetTag(m_Card.Tags[i]);
            cardTag.SetTagColor(m_Card.Tags[i]);
        }
    }



    public override void UpdateTutorialSelectableState()
    {
        // Re-applies the current state first, so buttons hidden by an earlier tutorial step are
        // restored before the current step filters them.
        HandleState(_CurrentState);

        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            TM_TutorialStep step = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
            // A step with no specific selection or an empty id list leaves the buttons as the
            // state set them.
            if (step.SpecificCardSelection && step.SelectableCardIds.Count > 0)
            {
                // ANDing with activeSelf means the tutorial can only hide a button here, never
                // show one the state had hidden.
                m_BtnSelect.gameObject.SetActive(m_BtnSelect.gameObject.activeSelf && step.SelectableCardIds.Contains(CardId));
                m_BtnUse.gameObject.SetActive(m_BtnUse.gameObject.activeSelf && step.SelectableCardIds.Contains(CardId));
            }
        }
    }

    private void UpdateUseButtonState()
    {
        if (IsCardPlayable())
        {
            m_BtnUse.gameObject.SetActive(true);
            m_BtnUnavailable.gameObject.SetActive(false);
        }
        else
        {
            m_BtnUse.gameObject.SetActive(false);
            m_BtnUnavailable.gameObject.SetActive(true);
        }
    }

    protected override void HandleState(ECardState aState)
    {
        // Unlisted states change no UI but are still recorded as the current state below.
        switch (aState)
        {
            case ECardState.PlayCard:
            {
                UpdateUseButtonState();
                if (IsCardPlayable())
                {
                    // A playable card gets the normal highlighter; otherwise the
                    // missing-requirement one, told whether the card is at least affordable.
                    m_CardHighlightController = new CardHighlightController(PlayerID, m_Card);
                }
                else
                {
                    m_CardHighlightController = new MissingRequirementHighlightController(PlayerID, m_Card,
                        CanAffordCard());
                }

                // Enable(true) precedes ConfigureDecreaseCostPanel, whose first check returns
                // early when the controller is not enabled.
                m_DecreaseCostController.Enable(true);
                ConfigureDecreaseCostPanel();
                break;
            }
            case ECardState.SelectCard:
            case ECardState.BuyCard:
            {
                m_BtnUse.gameObject.SetActive(false);
                m_BtnUnavailable.gameObject.SetActive(false);
                m_BtnSelect.gameObject.SetActive(true);
                m_DecreaseCostController.Enable(false);
                break;
            }
            case ECardState.ViewOnly:
            {
                m_BtnUse.gameObject.SetActive(false);
                m_BtnUnavailable.gameObject.SetActive(false);
                m_DecreaseCostController.Enable(false);
                break;
            }
            case ECardState.ChooseCardAction:
            {
                m_DecreaseCostController.Enable(false);
                m_ResourceConversionController.gameObject.SetActive(false);
                m_CardActionChoiceController.gameObject.SetActive(true);
                m_BtnUse.gameObject.SetActive(false);
                m_BtnUnavailable.gameObject.SetActive(false);
                break;
            }
            case ECardState.ChooseResourceToConvert:
            {
                m_DecreaseCostController.Enable(false);
                m_CardActionChoiceController.gameObject.SetActive(false);
                m_ResourceConversionController.gameObject.SetActive(true);
                m_BtnUse.gameObject.SetActive(false);
                m_BtnUnavailable.gameObject.SetActive(false);
                break;
            }
            case ECardState.ViewOpponent:
            {
                m_DecreaseCostController.Enable(false);
                // A red card viewed as an opponent's is flipped to its back; other colours stay
                // face up with the use buttons hidden.
                if (m_Card.Color == ECardColor.Red)
                {
                    m_CardObject.SetActive(false);
                    m_CardBackObject.SetActive(true);
                }
                else
                {
                    m_BtnUse.gameObject.SetActive(false);
                    m_BtnUnavailable.gameObject.SetActive(false);
                }

                break;
            }
        }

        // Stored after the switch so UpdateTutorialSelectableState can replay the same state
        // later.
        _CurrentState = aState;
    }

    private void ConfigureDecreaseCostPanel()
    {
        if (!m_DecreaseCostController.enabled)
        {
            //If the controller is not awailable, no need to go further
            return;
        }

        int cardCost = ActionCostEvaluator.GetCardCost(PlayerID, CardData.CardId);

        // A free card needs no discount panel.
        if (cardCost == 0)
        {
            m_DecreaseCostController.Enable(false);
            return;
        }

        TM_PlayerBoardData playerData =
            MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(PlayerID);

        // Keyed by resource type: titanium for space-tagged cards, steel for building-tagged ones,
        // heat when the player's passive values allow paying with heat.
        Dictionary<EResourceType, int> cardResourcesToEvaluate = new Dictionary<EResourceType, int>(3);

        if (m_Card.Tags.Contains(ETagType.Space))
        {
            CardCostDecreaseController.AddConvertibleResources(cardResourcesToEvaluate, EResourceType.Titanium,
                playerData.ResourceBank);
        }

        if (m_Card.Tags.Contains(ETagType.Building))
        {
            CardCostDecreaseController.AddConvertibleResources(cardResourcesToEvaluate, EResourceType.Steel,
                playerData.ResourceBank);
        }

        if (playerData.PassiveValues.CanPayWithHeat)
        {
            CardCostDecreaseController.AddConvertibleResources(cardResourcesToEvaluate, EResourceType.Heat,
                playerData.ResourceBank);
        }

        Dictionary<TM_ResourceData, int> extraResourcesAllowedToSpend = playerData.PlayerActionBank
            .GetCardPlayerAction(CardData.CardId).ExtraResourcesAllowedToSpend;
        // Merges the card action's extra spendable resources into the same map, so a card with no
        // matching tag can still offer a discount.
        CardCostDecreaseController.UpdateConvertibleResources(cardResourcesToEvaluate, extraResourcesAllowedToSpend);

        // Nothing convertible means the panel is switched off instead of showing an empty picker.
        if (cardResourcesToEvaluate.Count == 0)
        {
            m_DecreaseCostController.Enable(false);
            return;
        }

        m_DecreaseCostController.Initialize(cardCost, cardResourcesToEvaluate, playerData,
            OnCostDecrease);
    }

    private void OnCostDecrease(int aDiscount)
    {
        // Reads the base cost label, not the already discounted one, so each callback recomputes
        // from scratch; for example cost 20 with discount 25 gives max(0, -5) = 0.
        int cost = int.Parse(m_TxtCardCost.text);
        int decreasedCost = Math.Max(0, cost - aDiscount);

        m_TxtUseButtonCost.text = decreasedCost.ToString();
        m_TxtUseButtonUnavailableCost.text = decreasedCost.ToString();

        // Re-checks playability because CanAffordCard subtracts the controller's current discount.
        UpdateUseButtonState();
    }


    public void ToggleInfoPopup()
    {
        if (m_InfoBtn != null && m_InfoCloseBtn != null)
        {
            // Both buttons are set from the popup's state before it flips: when the popup is
            // hidden the info button hides and the close button shows, then the popup is
            // activated.
            m_InfoBtn.SetActive(m_CardInfoController.gameObject.activeSelf);
            m_InfoCloseBtn.SetActive(!m_CardInfoController.gameObject.activeSelf);
        }
        else
        {
            m_xIconImage.gameObject.SetActive(!m_CardInfoController.gameObject.activeSelf);
            m_iIconImage.gameObject.SetActive(m_CardInfoController.gameObject.activeSelf);
        }

        // The popup is flipped last so the lines above read its state before the change.
        m_CardInfoController.gameObject.SetActive(!m_CardInfoController.gameObject.activeSelf);
    }

    private void ConfigureCardActionPanel()
    {
        if (m_Card.ImmediateEffects.Count > 0)
        {
            //Check if the card provides choices
            for (int i = 0; i < m_Card.ImmediateEffects.Count; i++)
            {
                // Every choice list found is passed to the choice controller by its own Initialize
                // call, in scan order: immediate effects first, then those nested in spend-to-gain
                // results.
                if (m_Card.ImmediateEffects[i] is ActionChoiceEffect)
                {
                    ActionChoiceEffect choiceEffect = (ActionChoiceEffect)m_Card.ImmediateEffects[i];
                    m_CardActionChoiceController.Initialize(choiceEffect.ChoiceEffects);
                }
                else if (m_Card.ImmediateEffects[i] is SpendToGainEffect)
                {
                    SpendToGainEffect spendToGainEffect = (SpendToGainEffect) m_Card.ImmediateEffects[i];
                    for (int j = 0; j < spendToGainEffect.ResultingEffects.Count; j++)
                    {
                        ActionChoiceEffect choiceEffect = spendToGainEffect.ResultingEffects[j] as ActionChoiceEffect;
                        if (choiceEffect != null)
                            m_CardActionChoiceController.Initialize(choiceEffect.ChoiceEffects);
                    }
                }
            }
        }

        if (m_Card.Actions.Count > 0)
        {
            for (int i = 0; i < m_Card.Actions.Count; i++)
            {
                // Card actions that offer a choice also feed their choice list to the same
                // controller.
                ActionChoiceAction choiceAction = m_Card.Actions[i] as ActionChoiceAction;

                if (choiceAction != null)
                    m_CardActionChoiceController.Initialize(choiceAction.ChoiceActions);
            }
        }

        if (m_Card.PassiveEffects.Count > 0)
        {
            for (int i = 0; i < m_Card.PassiveEffects.Count; i++)
            {
                //dirty fix for Cyberia card VP tag effect because it is compatible with TagHolder Cards and need to present choices for teher action to display
                GainOnTagEffect GainOnTagEffect = m_Card.PassiveEffects[i] as GainOnTagEffect;

                if (GainOnTagEffect != null)
                {
                    for (int j = 0; j < GainOnTagEffect.GainedEffects.Count; j++)
                    {
                        ActionChoiceEffect choiceEffect = GainOnTagEffect.GainedEffects[j] as ActionChoiceEffect;
                        if (choiceEffect != null)
                            m_CardActionChoiceController.Initialize(choiceEffect.ChoiceEffects);
                    }
                    
                }
                
                //dirty fix for ViralEnhancer card Plant tag effect because it is compatible with TagHolder Cards and need to present choices for teher action to display
                ViralEnhancersEffect viralEnhancersPassiveEffect =
                    m_Card.PassiveEffects[i] as ViralEnhancersEffect;
                if (viralEnhancersPassiveEffect != null && (ViralEnhancersPassiveEffect.AddResourceToCardAction != null))
                {
                    // Builds a two-way choice by hand: add one resource to a card, or increase the
                    // player's plants.
                    AddResourceToCardAction choice1 = new AddResourceToCardAction();
                    choice1.ActionType = ECardAction.AddResourceToCard;
                    choice1.Value = 1;
                    choice1.ResourceType = ViralEnhancersPassiveEffect.AddResourceToCardAction.m_ResourceType;
                    IncreaseResourceAction choice2 = new IncreaseResourceAction();
                    choice2.ActionType = ECardAction.IncreaseResource;
                    choice2.ResourceType = EResourceType.Plant;
                    m_CardActionChoiceController.Initialize(new List<TM_CardAction>() {choice1, choice2});
                }
            }
        }

        m_CardActionChoiceController.gameObject.SetActive(false);
    }

    protected override void ConfigureRequirements()
    {
        // With requirements, the requirement component and its localized description are shown;
        // the text is used as returned, with no missing-key fallback.
        if (m_Card.Requirements.Count > 0)
        {
            m_CardRequirementController.ConfigureRequirements(m_Card.Requirements);
            m_RequirementComponent.gameObject.SetActive(true);

            var cardFlavorLocKey = "Card/cardrequirement_" + m_Card.CardId.ToString("000");
            m_TxtRequirementDescription.text = LocalizationInterface.GetLocalizedText(cardFlavorLocKey);

            m_TopTabNoRequirements.SetActive(false);
            m_TopTabRequirements.SetActive(true);
        }
        else
        {
            m_RequirementComponent.gameObject.SetActive(false);

            m_TopTabNoRequirements.SetActive(true);
            m_TopTabRequirements.SetActive(false);
        }
    }

    protected override void ConfigurePassiveEffectsAndActions()
    {
        //Passive Effect
        if (m_Card.Color == ECardColor.Blue)
        {
            BlueCardContainerUI passiveEffectContainer = null;
            // Blue cards get a passive container only when they have passive effects or actions;
            // otherwise nothing is added for them here.
            if (m_Card.PassiveEffects.Count > 0 ||
                m_Card.Actions.Count > 0)
            {
                m_EffectLayoutGroup.childAlignment = TextAnchor.UpperCenter;

                GameObject go = Instantiate(m_PassiveEffectContainerPrefab, m_EffectsPanel.transform);
                passiveEffectContainer = go.GetComponent<BlueCardContainerUI>();

                //Tooltip Text - for passive effect
                Localize[] tooltiplLocalize = m_tooltipEffectsPanel.GetComponentsInChildren<Localize>();
                // Assumes the tooltip panel holds at least two Localize children; the first gets
                // the title term, the second the body term.
                tooltiplLocalize[0].Term = "Tooltip/Card_ActionEffect_title";
                tooltiplLocalize[1].Term = "Tooltip/Card_ActionEffect";
            }

            if (passiveEffectContainer != null)
            {
                if (m_Card.PassiveEffects.Count > 0)
                {
                    passiveEffectContainer.ConfigurePassiveEffects(CardId, m_Card.PassiveEffects);
                }

                if (m_Card.Actions.Count > 0)
                {
                    List<TM_CardAction> actions = new List<TM_CardAction>();
                    List<TM_CardAction> immediateActions = new List<TM_CardAction>();

                    for (int i = 0; i < m_Card.Actions.Count; i++)
                    {
                        // Tile-placing actions are pulled out of the blue container and shown in a
                        // separate immediate-effect container after it.
                        if (m_Card.Actions[i].ActionType == ECardAction.AddTile)
                        {
                            immediateActions.Add(m_Card.Actions[i]);
                        }
                        else
                        {
                            actions.Add(m_Card.Actions[i]);
                        }
                    }

                    passiveEffectContainer.ConfigureActions(CardId, actions);

                    if (immediateActions.Count > 0)
                    {
                        GameObject go = Instantiate(m_ImmediateEffectContainerPrefab, m_EffectsPanel.transform);
                        CardActionController cec = go.GetComponent<CardActionController>();
                        cec.ConfigureActions(immediateActions);
                    }
                }
            }
        }
        //Card Action
        else
        {
            // Non-blue cards centre their content; with both actions and immediate effects the
            // layout switches to top alignment so both containers stack from the top.
            m_EffectLayoutGroup.childAlignment = TextAnchor.MiddleCenter;

            if (m_Card.Actions.Count > 0)
            {
                GameObject go =
                    Instantiate(m_ActionContainerPrefab, m_EffectsPanel.transform);
                CardActionController cardActionController = go.GetComponent<CardActionController>();
                cardActionController.ConfigureActions(m_Card.Actions);

                if (m_Card.ImmediateEffects.Count > 0)
                {
                    m_EffectLayoutGroup.childAlignment = TextAnchor.UpperCenter;
                }
            }
        }
    }

    protected override void ConfigureEffects()
    {
        //Immediate Effects
        ConfigureImmediateEffects();
    }

    private void ConfigureImmediateEffects()
    {
        // All immediate effects go into one container; a card without them adds nothing.
        if (m_Card.ImmediateEffects.Count > 0)
        {
            GameObject effectContainerGO =
                Instantiate(m_ImmediateEffectContainerPrefab, m_EffectsPanel.transform);
            CardEffectController cardEffectController = effectContainerGO.GetComponent<CardEffectController>();
            cardEffectController.ConfigureEffects(m_Card.ImmediateEffects);
        }
    }




    public override void OnSelectCard()
    {
        // Reports this card's id to whoever registered the selection callback; with no callback
        // the press is ignored.
        if (m_OnCardSelected != null)
        {
            m_OnCardSelected(CardId);
        }
    }
    
    public override void SetSelected(bool aIsSelected)
    {
        // Selected cards show the frame and the deselect button; unselected ones show the select
        // button instead.
        m_imgSelectionFrame.enabled = aIsSelected;
        if (aIsSelected)
        {
            m_BtnSelect.gameObject.SetActive(false);
            m_BtnDeselect.gameObject.SetActive(true);
        }
        else
        {
            m_BtnSelect.gameObject.SetActive(true);
            m_BtnDeselect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Used When drafting Card, it allow to disable the Button until the player select it
    /// </summary>
    /// <param name="aIsSelected"></param>
    public override void HandleDraftCardSelected(bool aIsSelected)
    {
        // A drafted card becomes non-interactable while selected and interactable again when
        // deselected.
        SetInteractable(!aIsSelected);
    }

    public override void SetInteractable(bool aInteractable)
    {
        // Select and deselect buttons always share the same interactable flag.
        m_BtnSelect.interactable = aInteractable;
        m_BtnDeselect.interactable = aInteractable;
    }

    public void OnConfirmPressed()
    {
        // Same tutorial filter as UpdateTutorialSelectableState: during a restricting step,
        // confirming a card outside the allowed ids does nothing.
        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            TM_TutorialStep step = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
            if (step.SpecificCardSelection && step.SelectableCardIds.Count > 0)
            {
                if (!step.SelectableCardIds.Contains(CardId))
                {
                    return;
                }
            }
        }
        
        PlayCard();
    }


    private bool CanAffordCard()
    {
        int cardCost = ActionCostEvaluator.GetCardCost(PlayerID, m_Card.CardId);
        TM_PlayerBoardData playerData =
            MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(PlayerID);

        TM_PassiveValues playerPassiveData = playerData.PassiveValues;

        TM_PlayerProductionResourceData megaCreditData = playerData.ResourceBank[EResourceType.MegaCredit];
        // Subtracts the player's MegaCredits and any current discount; for example cost 25, 20
        // MegaCredits and a discount of 6 gives -1, which is affordable.
        cardCost -= megaCreditData.Quantity;

        //Check if cost is reductible by resources
        if (m_DecreaseCostController.enabled)
        {
            cardCost -= m_DecreaseCostController.CurrentDiscount;
        }

        return cardCost <= 0;
    }

    private bool IsCardPlayable()
    {
        CardPlayerAction action = MonoSingleton<GameManager>.Instance.Game.GameData
            .GetPlayerBoardData(PlayerID).PlayerActionBank.GetCardPlayerAction(m_Card.CardId);
        // All four checks must pass: requirements, the card action's own check, at least one
        // action left this turn, and affordability; the && chain stops at the first failure.
        return m_Card.HasRequirement() && action.CanPlayAction() &&
               MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer.NbActionsLeft > 0 && CanAffordCard();
    }

    private void PlayCard()
    {
        if (IsCardPlayable())
        {
            // Argument order is card id, then steel, titanium and heat amounts taken from the
            // discount controller.
            object[] aCardArgs = new object[4];
            aCardArgs[0] = CardId;
            aCardArgs[1] = m_DecreaseCostController.GetResourceAmount(EResourceType.Steel);
            aCardArgs[2] = m_DecreaseCostController.GetResourceAmount(EResourceType.Titanium);
            aCardArgs[3] = m_DecreaseCostController.GetResourceAmount(EResourceType.Heat);

            MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer.HandleSelectActionSelection(
                EActionType.PlayCard, aCardArgs);
            // The expanded cards screen is closed once the play request has been handed to the
            // current player.
            MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager
                .HideScreen(EScreen.ExpandPlayerCardsScreen, false, null, null);
        }
        else
        {
            GenericPopupInfo popupInfo = new GenericPopupInfo();

            // No actions left picks the no-more-actions message; any other failure is reported as
            // requirements not met.
            string message = (MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentPlayer.NbActionsLeft == 0)
                ? "Popup/NoMoreActions"
                : "Popup/RequirementsNotMet";
            popupInfo.OkButtonCallback = delegate
            {
                // Pressing OK reopens the expanded screen on this card in the PlayCard state with
                // the same card list.
                ExpandPlayerCardsScreen screen =
                    MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(
                        EScreen.ExpandPlayerCardsScreen, string.Empty, null, null) as ExpandPlayerCardsScreen;
                screen.Initialize(PlayerID, CardId, m_CardList, ECardState.PlayCard, null);
            };

            GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText(message),
                popupInfo);

            // The expanded screen is hidden while the popup is up and only comes back through the
            // OK callback.
            MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(
                EScreen.ExpandPlayerCardsScreen, false, null, null);
        }
    }

    public void ShowMissingRequirementHighlight(bool aHighlight)
    {
        m_TopTabRequirementsMissing.SetActive(aHighlight);
    }

    public override void HideInteractives()
    {
        // The base hides its own interactives first; this adds the use buttons, the discount panel
        // and both choice panels.
        base.HideInteractives();

        m_BtnUse.gameObject.SetActive(false);
        m_BtnUnavailable.gameObject.SetActive(false);

        m_DecreaseCostController.Enable(false);
        m_CardActionChoiceController.gameObject.SetActive(false);
        m_ResourceConversionController.gameObject.SetActive(false);
    }

    public void HideFlavor()
    {
        // Hides the flavor label's parent, so any frame around the text disappears with it.
        m_TxtFlavorText.transform.parent.gameObject.SetActive(false);
    }
}
