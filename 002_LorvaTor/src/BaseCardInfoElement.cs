/*
 * Base for one hoverable card row. Initialize stores the card, the player and the tooltip panel.
 * Pointer enter fills the tooltip for CardId in the subclass's mode, shows it and the highlight,
 * and calls OnSelectionChanged(true). Pointer exit and disabling undo all three through
 * DisableOverEffect, except while a subclass has set m_IsDecreasingCost, when both only hide the
 * tooltip.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class BaseCardInfoElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public int CardId { get; private set; }
    public int PlayerId { get; private set; }

    [SerializeField]
    private GameObject m_SelectionHighlight;

    protected CardInfoTooltipPanel m_TooltipPanel;

    protected bool m_IsDecreasingCost;

    protected abstract CardInfoTooltipPanel.ECardInfoTooltipMode GetCardInfoTooltipMode();

    protected virtual void OnSelectionChanged(bool aIsSelected)
    {
    }

    /// <summary>
    /// aDecreaseCostController is not kept here; subclasses that need it store it themselves.
    /// </summary>
    public virtual void Initialize(int aCardId, int aPlayerId, CardInfoTooltipPanel aTooltipPanel, CardCostDecreaseController aDecreaseCostController)
    {
        CardId = aCardId;
        PlayerId = aPlayerId;
        m_TooltipPanel = aTooltipPanel;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // In cost-decrease mode the tooltip is hidden and neither the highlight nor
        // OnSelectionChanged is touched.
        if (m_IsDecreasingCost)
        {
            m_TooltipPanel.ShowPanel(false);
            return;
        }

        if (m_TooltipPanel != null)
        {
            m_TooltipPanel.Initialize(CardId, GetCardInfoTooltipMode());
            m_TooltipPanel.ShowPanel(true);
        }
        
        m_SelectionHighlight.SetActive(true);

        OnSelectionChanged(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        DisableOverEffect();
    }

    /// <summary>
    /// Runs the same cleanup as pointer exit, so a row disabled while hovered does not leave its
    /// tooltip and highlight showing.
    /// </summary>
    private void OnDisable()
    {
        DisableOverEffect();
    }

    private void DisableOverEffect()
    {
        if (m_IsDecreasingCost)
        {
            m_TooltipPanel.ShowPanel(false);
            return;
        }

        if (m_TooltipPanel != null)
        {
            m_TooltipPanel.ShowPanel(false);
        }

        m_SelectionHighlight.SetActive(false);

        OnSelectionChanged(false);
    }
}
