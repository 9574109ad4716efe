/*
 * Drives one row of the card-actions popup for a blue card action. Initialize finds the action in
 * the player's action bank, configures its icons and sets the button from IsButtonEnabled. It also
 * hides the shared cost-decrease controller and gathers the resources that can pay part of the
 * action's MegaCredit cost. When such resources exist, the first press opens the decrease panel
 * and the next press closes it and submits the action with the chosen steel, titanium and heat.
 * Without them, one press submits directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardActionElement : BaseCardInfoElement
{
    [SerializeField]
    private CardActionController m_ActionController;

    [SerializeField]
    private Button m_ActiveButton;

    [SerializeField]
    private Button m_DisabledButton;
    [SerializeField]
    private GameObject m_DisabledIndicator;
    
    private TM_PlayerBoardData m_PlayerBoardData;
    private BlueCardPlayerAction m_BlueCardPlayerAction;
    private CardCostDecreaseController m_DecreaseCostController;

    /// <summary>
    /// Stays -1 unless the actions include a spend-for-resource action paid in MegaCredit; any
    /// value of 0 or below turns the decrease flow off.
    /// </summary>
    private int m_MegaCreditCost = -1;
    /// <summary>
    /// Resources the player may convert against m_MegaCreditCost, filled by
    /// InitializeConvertibleResources.
    /// </summary>
    private Dictionary<EResourceType, int> m_ConvertibleResources;

    protected override CardInfoTooltipPanel.ECardInfoTooltipMode GetCardInfoTooltipMode()
    {
        return CardInfoTooltipPanel.ECardInfoTooltipMode.Action;
    }

    protected override void OnSelectionChanged(bool aIsSelected)
    {
        base.OnSelectionChanged(aIsSelected);

        // While the row is hovered the HUD marks the elements this card's actions affect, and the
        // exit call clears them.
        GameManager.Instance.Game.HUD.ShowAffectedHUDElements(m_BlueCardPlayerAction.CardActions, aIsSelected);
    }

    public override void Initialize(int aCardId, int aPlayerId, CardInfoTooltipPanel aTooltipPanel, CardCostDecreaseController aDecreaseCostController)
    {
        base.Initialize(aCardId, aPlayerId, aTooltipPanel, aDecreaseCostController);

        TM_Game game = GameManager.Instance.Game;

        m_PlayerBoardData = game.GameData.GetPlayerBoardData(aPlayerId);

        m_BlueCardPlayerAction = m_PlayerBoardData.PlayerActionBank.GetBlueCardPlayerAction(aCardId);

        m_ActionController.ConfigureBlueCardActions(m_BlueCardPlayerAction.CardActions);

        int requestedPlayerID = game.GetRequestedPlayerToPlay().PlayerID;

        TM_Player player = game.GameInfo.GetPlayerWithLocalId(aPlayerId);

        // Initial button state; OnDecreaseCostChanged may override it later while a discount is
        // being chosen.
        bool buttonActive = IsButtonEnabled(game.GetGameActionEventPlayer(), player, requestedPlayerID);
        m_ActiveButton.gameObject.SetActive(buttonActive);
        m_DisabledButton.gameObject.SetActive(!buttonActive);

        m_DisabledIndicator.gameObject.SetActive(!buttonActive);

        m_IsDecreasingCost = false;

        m_DecreaseCostController = aDecreaseCostController;
        // The popup passes the same controller to every row, so each row hides it at setup and
        // only shows it when that row enters decrease mode.
        m_DecreaseCostController.gameObject.SetActive(false);

        // Initialize the convertibles resources to allow to decrease the MC cost
        InitializeConvertibleResources();
    }

    public void OnActionButtonTriggered()
    {
        // Presses are ignored unless this row's player is the one currently requested to play.
        if (GameManager.Instance.Game.GetRequestedPlayerToPlay().PlayerID != PlayerId)
        {
            return;
        }

        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            TM_TutorialStep currentTutorialStep  = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
            // A ForcedBluePlayerActionID of -1 means the tutorial step forces nothing; otherwise
            // only the forced card's action may fire.
            if (currentTutorialStep.ForcedBluePlayerActionID != -1 &&
                currentTutorialStep.ForcedBluePlayerActionID != CardId)
            {
                return;
            }
        }

        bool hasConvertibleResources = m_ConvertibleResources.Count > 0 && m_MegaCreditCost > 0;

        if (hasConvertibleResources)
        {
            // Toggles decrease mode. Entering it shows the panel, seeds it with the cost, the
            // resources, the board and the callback, hides the tooltip and stops. Leaving it hides
            // the panel and falls through to submit the action.
            m_IsDecreasingCost = !m_IsDecreasingCost;
            m_DecreaseCostController.gameObject.SetActive(m_IsDecreasingCost);

            if (m_IsDecreasingCost)
            {
                m_DecreaseCostController.Initialize(m_MegaCreditCost, m_ConvertibleResources, m_PlayerBoardData, OnDecreaseCostChanged);

                m_TooltipPanel.ShowPanel(false);

                return;
            }
        }

        TM_Player player = GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerId);

        int steelAmount = 0;
        int titaniumAmount = 0;
        int heatAmount = 0;

        // After leaving decrease mode, the amounts chosen on the panel are read back; with no
        // convertible resources all three stay 0.
        if (hasConvertibleResources)
        {
            steelAmount = m_DecreaseCostController.GetResourceAmount(EResourceType.Steel);
            titaniumAmount = m_DecreaseCostController.GetResourceAmount(EResourceType.Titanium);
            heatAmount = m_DecreaseCostController.GetResourceAmount(EResourceType.Heat);
        }

        // Parameter order for the BlueCard selection is action, steel, titanium, heat.
        var actionParams = new object[] { m_BlueCardPlayerAction, steelAmount, titaniumAmount, heatAmount };

        player.HandleSelectActionSelection(EActionType.BlueCard, actionParams);

        LorvaTor.ScreenModule.ScreenManager.Instance.GetScreen(EScreen.CardActionsPopup).HideScreen();
    }

    private void OnDecreaseCostChanged(int aDiscount)
    {
        if (m_MegaCreditCost > 0)
        {
            int currentMCAmount = m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity;

            // Example: cost 10, 4 MegaCredit held and a discount of 6 give 10 - (4 + 6) = 0, so
            // the button is enabled; a discount of 5 leaves it disabled.
            bool isButtonActive = (m_MegaCreditCost - (currentMCAmount + aDiscount)) <= 0;
            m_ActiveButton.gameObject.SetActive(isButtonActive);
            m_DisabledButton.gameObject.SetActive(!isButtonActive);

            // The amount passed is the discount capped at the cost. With cost 10, a discount of 6
            // passes 6; a discount of 12 makes mcToSpend -2, so 10 is passed.
            int mcToSpend = m_MegaCreditCost - aDiscount;
            m_ActionController.TryChangeResourceAmount(EResourceType.MegaCredit, mcToSpend < 0 ? m_MegaCreditCost : aDiscount);
        }
    }

    public void OnDisabledButtonTriggered()
    {
    }

    public void OnUIActionElementClicked(UnityEngine.Object aClickedActionElement)
    {
        // Unity object equality; a click on this same row changes nothing.
        if(this == aClickedActionElement)
        {
            return;
        }

        // Another row was clicked, so this row leaves decrease mode and its shown MegaCredit
        // change goes back to 0.
        m_IsDecreasingCost = false;
        m_ActionController.TryChangeResourceAmount(EResourceType.MegaCredit, 0);
    }

    private bool IsButtonEnabled(GameActionEventPlayer aGameActionEventPlayer, TM_Player aPlayer, int aRequestedPlayerID)
    {
        // Requires all of these: this row's player is the requested player, no game action event
        // is playing, the action can be played and the player has actions left.
        bool result = aPlayer.LocalID == aRequestedPlayerID && 
                      !aGameActionEventPlayer.IsPlaying &&
                      m_BlueCardPlayerAction.CanPlayAction() &&
                      aPlayer.NbActionsLeft > 0;

        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            TM_TutorialStep currentTutorialStep  = TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep;
            if (currentTutorialStep.ForcedBluePlayerActionID != -1 &&
                currentTutorialStep.ForcedBluePlayerActionID != CardId)
            {
                result = false;
            }
        }

        return result;
    }
    
    private void InitializeConvertibleResources()
    {
        m_ConvertibleResources = new Dictionary<EResourceType, int>(3);

        List<TM_CardAction> actions = null;

        // Positive ids are cards; 0 or negative ids use the actions of the player's corporation
        // instead.
        if (CardId > 0)
        {
            TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(CardId);
            actions = cardData.Actions;
        }
        else
        {
            TM_CorporationDataInfo corporationData = GameManager.Instance.DataSet.CorporationDataSet.GetDataInfoByCorporationType(m_PlayerBoardData.Corporation);
            actions = corporationData.Actions;
        }

        // Only the first spend-for-resource action paid in MegaCredit sets the cost.
        for (int i = 0; i < actions.Count; i++)
        {
            SpendForResourceAction spendForResActionData = actions[i] as SpendForResourceAction;
            if (null != spendForResActionData && spendForResActionData.CostResource == EResourceType.MegaCredit)
            {
                m_MegaCreditCost = spendForResActionData.Value;
                break;
            }
        }

        var resourceBank = m_PlayerBoardData.ResourceBank;

        // Add the Heat resource when we have the Stormcraft Incorporated corporation
        if (m_PlayerBoardData.PassiveValues.CanPayWithHeat)
        {
            CardCostDecreaseController.AddConvertibleResources(m_ConvertibleResources, EResourceType.Heat, resourceBank);
        }

        // Card id 12 may also be paid with titanium and card id 187 with steel; other ids add
        // neither.
        if (CardId == 12)
        {
            CardCostDecreaseController.AddConvertibleResources(m_ConvertibleResources, EResourceType.Titanium, resourceBank);
        }
        else if (CardId == 187)
        {
            CardCostDecreaseController.AddConvertibleResources(m_ConvertibleResources, EResourceType.Steel, resourceBank);
        }

        // Extra resources allowed by the action itself are then applied through
        // UpdateConvertibleResources.
        Dictionary<TM_ResourceData, int> allConvertibleResouces = m_BlueCardPlayerAction.ExtraResourcesAllowedToSpend;
        CardCostDecreaseController.UpdateConvertibleResources(m_ConvertibleResources, allConvertibleResouces);
    }
}
