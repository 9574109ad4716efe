/*
 * Drives one selectable action row: a use or unavailable button, a cost label, a hover tooltip and
 * an optional heat payment mode. Subclasses supply the action type, element type, cost and their
 * own availability rule through the abstract methods. UpdateElement combines these with player,
 * phase and affordability checks in IsEnabled. Pointer enter and exit flip m_IsSelected and
 * refresh the tooltip, highlight and bar colour. OnUseButtonPressed either submits the action to
 * the current player or first opens the heat cost controller, whose callback keeps the button and
 * cost in step while m_IsDecreasingCost is set.
 */
using System.Collections.Generic;

using TMPro;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using LorvaTor;
using LorvaTor.Game.Screen;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.Game.Screen.MainScreen;

using static LorvaTor.Localization.LocalizationInterface;

/***********
 * ACTIONS *
 ***********/
public abstract class ActionElementBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Background Bar")]
    [SerializeField]
    private Image BackgroundBar;

    [Header("Use Button")]
    [SerializeField]
    protected Button UseButton;
    [SerializeField]
    private TextMeshProUGUI UseText;
    [SerializeField]
    private TextMeshProUGUI CostText;
    [SerializeField]
    private Image CostBackgroundImage;

    [Header("Unavailable Button")]
    [SerializeField]
    protected Button UnavailableButton;
    [SerializeField]
    private TextMeshProUGUI UnavailableCostText;

    [Header("Tooltip")]
    [SerializeField]
    private TooltipPanel TooltipPanel;
    [SerializeField]
    private GameObject SelectionHighlight;

    [Header("Color Definitions")]
    [SerializeField]
    private Color BackgroundBarColor;
    [SerializeField]
    private Color BackgroundBarColorShowingTooltip;
    [SerializeField]
    private Color UseTextColor;
    [SerializeField]
    private Color UseTextColorDisabled;

    [Header("Decrease Cost Controller")]
    [SerializeField]
    protected CardCostDecreaseController m_DecreaseCostController;

    /// <summary>
    /// True while the heat cost controller is open for this element; IsEnabled then checks
    /// MegaCredits against the controller's reduced cost instead of the full cost.
    /// </summary>
    private bool m_IsDecreasingCost;
    /// <summary>
    /// True while the pointer is over the element.
    /// </summary>
    private bool m_IsSelected;

    protected abstract EActionType GetActionType();
    protected abstract int GetElementType();
    protected abstract bool IsEnabledSpecific();
    protected abstract int GetCost();

    protected virtual void OnSelectionChanged(bool aIsSelelected) { }

    protected virtual Color GetBackgroundBarColor()
    {
        return BackgroundBarColor;
    }

    /// <summary>
    /// If the element is disabled while hovered, no pointer exit arrives, so the subclass is told
    /// here that selection ended and can clear hover-only effects.
    /// </summary>
    private void OnDisable()
    {
        if (m_IsSelected)
        {
            OnSelectionChanged(false);
        }
    }

    public virtual void UpdateElement()
    {
        UpdateButton();

        int cost = GetCost();
        UpdateCostTexts(cost);
    }

    void UpdateButton()
    {
        bool enabled = IsEnabled();

        // Only one of the two buttons is visible; the unavailable button is optional, hence the
        // null check.
        UseButton.gameObject.SetActive(enabled);

        if (UnavailableButton != null)
        {
            UnavailableButton.gameObject.SetActive(!enabled);
        }

        UseText.color = enabled ? UseTextColor : UseTextColorDisabled;
    }

    void UpdateCostTexts(int aCost)
    {
        string costText = aCost.ToString();

        // Both labels show the same number; UnavailableCostText may be unassigned.
        CostText.text = costText;

        if (UnavailableCostText != null)
        {
            UnavailableCostText.text = costText;
        }
    }

    void UpdateTooltipAndSelection()
    {
        SelectionHighlight.SetActive(m_IsSelected);
        TooltipPanel.ShowPanel(m_IsSelected);

        // Tooltip content is filled only while selected, since the panel is hidden otherwise.
        if (m_IsSelected)
        {
            TooltipPanel.SetTooltipInfo(GetActionType(), GetElementType());
        }
    }

    private void UpdateBackgroundBar()
    {
        BackgroundBar.color = m_IsSelected ? BackgroundBarColorShowingTooltip : BackgroundBarColor;
    }

    /// <summary>
    /// Any failed check returns false, in this order. The requested player must exist, must not be
    /// an opponent and must have actions left, and no game action event may be playing. The phase
    /// must be Action, the cost must be affordable, and finally the subclass rule must pass.
    /// </summary>
    bool IsEnabled()
    {
        TM_Game game = GameManager.Instance.Game;

        int localID = game.GetRequestedPlayerToPlay().PlayerID;
        TM_Player myPlayer = game.GameInfo.GetPlayerWithLocalId(localID);

        if (myPlayer == null ||
            myPlayer.IsOpponent() ||
            myPlayer.NbActionsLeft <= 0 ||
            game.GetGameActionEventPlayer().IsPlaying)
        {
            return false;
        }

        EStateMachine currentState = game.GameFlow.CurrentPhase;
        if (currentState != EStateMachine.Action)
        {
            return false;
        }

        TM_PlayerBoardData data = game.GameData.GetPlayerBoardData(localID);

        int cost = GetCost();

        // In heat mode, if CurrentCost is 10 while GetCost returns 14, 10 MegaCredits are enough.
        if (m_IsDecreasingCost)
        {
            if (data.ResourceBank[EResourceType.MegaCredit].Quantity < m_DecreaseCostController.CurrentCost)
            {
                return false;
            }
        }
        else if (!data.CanPayCost(cost, EResourceType.MegaCredit))
        {
            return false;
        }

        return IsEnabledSpecific();
    }

    /// <summary>
    /// Acts as a two-step toggle when heat can pay part of the cost: cost above zero, the
    /// CanPayWithHeat passive and some heat. In that case the first press enters heat mode and
    /// opens the controller, and the next press leaves it and submits. Otherwise the flag stays
    /// false and one press submits at once.
    /// </summary>
    public void OnUseButtonPressed()
    {
        ActionPopup actionPopup = ScreenManager.Instance.GetScreen(EScreen.ActionPopup) as ActionPopup;
        TM_Game game = GameManager.Instance.Game;

        TM_PlayerBoardData data = game.GameData.GetPlayerBoardData(game.GameInfo.CurrentPlayerLocalId);

        int cost = GetCost();

        if (cost > 0 &&
            data.PassiveValues.CanPayWithHeat &&
            data.ResourceBank[EResourceType.Heat].Quantity > 0)
        {
            m_IsDecreasingCost = !m_IsDecreasingCost;
        }

        if (!m_IsDecreasingCost)
        {
            actionPopup.HideScreen();

            int discount = 0;

            // The discount comes from the controller only while it is enabled, so a plain submit
            // passes 0.
            if (m_DecreaseCostController.enabled)
            {
                discount = m_DecreaseCostController.GetResourceAmount(EResourceType.Heat);
            }

            object[] args = { GetElementType(), discount };

            game.GameInfo.CurrentPlayer.HandleSelectActionSelection(GetActionType(), args);
        }
        else
        {
            // Seeds the controller with the player's whole heat stock, e.g. 5 heat gives { Heat: 5
            // }. The tooltip is hidden while the controller is up.
            m_DecreaseCostController.Enable(true);

            Dictionary<EResourceType, int> resources = new Dictionary<EResourceType, int>(1)
            {
                { EResourceType.Heat, data.ResourceBank[EResourceType.Heat].Quantity }
            };

            m_DecreaseCostController.Initialize(cost, resources, data, OnHeatAmountChanged);

            TooltipPanel.ShowPanel(false);
        }
    }

    /// <summary>
    /// The shown cost comes from the controller's CurrentCost, not from the argument.
    /// </summary>
    protected void OnHeatAmountChanged(int aDiscount)
    {
        UpdateButton();
        UpdateCostTexts(m_DecreaseCostController.CurrentCost);
    }

    public void OnPointerEnter(PointerEventData aEventData)
    {
        m_IsSelected = true;
        UpdateTooltipAndSelection();
        UpdateBackgroundBar();
        OnSelectionChanged(m_IsSelected);
    }

    public void OnPointerExit(PointerEventData aEventData)
    {
        m_IsSelected = false;
        UpdateTooltipAndSelection();
        UpdateBackgroundBar();
        OnSelectionChanged(m_IsSelected);
    }

    /// <summary>
    /// Another element was clicked, so this one leaves heat mode and refreshes back to its full
    /// cost; clicks on itself are ignored.
    /// </summary>
    public void OnUIActionElementClicked(Object aClickedActionElement)
    {
        if (this == aClickedActionElement)
        {
            return;
        }

        m_IsDecreasingCost = false;
        UpdateElement();
    }
}
