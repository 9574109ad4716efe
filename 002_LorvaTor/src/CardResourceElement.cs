/*
 * Shows one card's stored resource as a clickable, highlightable UI row, with a preview of how
 * many resources will be added or removed. Initialize fills the name, sprite and amount. It
 * optionally stores a click callback and a shared tooltip panel. Whether a callback is present
 * decides if the row is interactable. Hovering starts a delayed coroutine that opens the tooltip
 * and highlights the row. Leaving the row cancels that coroutine if it is still pending, or hides
 * the tooltip otherwise. The highlight frame stays on while either the hover selection or a
 * quantity preview asks for it.
 */
using LorvaTor;
using LorvaTor.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardResourceElement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    #region Members

    [Header("UI Elements")]
    [SerializeField]
    private TextMeshProUGUI m_TxtCardID = null;
    [SerializeField]
    private Transform m_ContentContainer = null;
    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet = null;
    [SerializeField]
    private Image m_ImgResource = null;
    [SerializeField]
    private TextMeshProUGUI m_TxtResourceAmount = null;

    [Header("Highlighting")]
    [SerializeField]
    private GameObject m_Highlight = null;

    [Header("Loss or Gain of Resources")]
    [SerializeField]
    private GameObject m_PanelQuantityAdded = null;
    [SerializeField]
    private TextMeshProUGUI m_TxtQuantityAdded = null;

    [Header("Animation")]

    [Tooltip("The delay in seconds before the tooltip appears after hovering, or pressing the trigger.")]
    [SerializeField]
    private float m_TooltipDelay = 0.5f;

    /// <summary>
    /// Set only by Initialize when a non-null callback is passed. Its presence is what
    /// IsInteractable reports, and OnClick hands it CardID.
    /// </summary>
    private Action<int> m_Callback = null;
    /// <summary>
    /// The amount shown when no change is previewed. HighlightWithQuantity restores it and measures
    /// clamping against it.
    /// </summary>
    private int m_DefaultAmount = 0;
    private CardInfoTooltipPanel m_TooltipPanel = null;
    /// <summary>
    /// These are two independent reasons to show the frame. UpdateHighlight ORs them, so ending a
    /// hover does not clear a quantity highlight, and the reverse.
    /// </summary>
    private bool m_HighlightedWithQuantity = false;
    private bool m_HighlightedOnSelection = false;
    /// <summary>
    /// Null once the delay has finished or been stopped. OnPointerExit uses this to tell a tooltip
    /// that is still pending from one already shown.
    /// </summary>
    private Coroutine m_ShowTooltipCoroutine = null;

    #endregion Members

    #region Properties

    public int CardID { get; private set; }
    public EResourceType ResourceType { get; private set; }
    public int DefaultAmount { get; private set; }

    #endregion Properties

    #region Methods

    public void Initialize(int aCardID, Eppy.Tuple<EResourceType, int> aResourceTuple, Action<int> aCallback = null, CardInfoTooltipPanel aTooltipPanel = null)
    {
        CardID = aCardID;

        // A card ID of -1 means the row is not tied to a card: the name stays blank and the type
        // comes from the tuple. For a real card the tuple's type is ignored in favour of the
        // card's held resource.
        if (aCardID == -1)
        {
            m_TxtCardID.text = string.Empty;
            ResourceType = aResourceTuple.Item1;
        }
        else
        {
            TM_CardData card = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardID);
            m_TxtCardID.text = card.GetLocalizedName(false);
            ResourceType = card.HeldResource;
        }

        m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(ResourceType);
        m_TxtResourceAmount.text = aResourceTuple.Item2.ToString();
        m_DefaultAmount = aResourceTuple.Item2;

        HideQuantityAdded();

        // Callback and tooltip panel are only overwritten when given, so calling again with null
        // keeps the earlier ones.
        if(aCallback != null)
        {
            m_Callback = aCallback;
        }

        if(aTooltipPanel != null)
        {
            m_TooltipPanel = aTooltipPanel;
        }
    }

    public bool IsInteractable()
    {
        return m_Callback != null;
    }

    public void HighlightWithQuantity(bool aHighlight, int aQuantityAdded = 0)
    {
        m_HighlightedWithQuantity = aHighlight;
        UpdateHighlight();

        if (aHighlight)
        {
            // A removal larger than the stock is clamped. With 2 held and -5 requested, the amount
            // reads "0" and the badge "-2". With 3 held and -2 requested, the amount reads "3" and
            // the badge "-2".
            if (aQuantityAdded < 0 && m_DefaultAmount < -aQuantityAdded)
            {
                m_TxtResourceAmount.text = "0";
                SetQuantityAdded(-m_DefaultAmount);
            }
            else
            {
                m_TxtResourceAmount.text = m_DefaultAmount.ToString();
                SetQuantityAdded(aQuantityAdded);
            }
        }
        else
        {
            m_TxtResourceAmount.text = m_DefaultAmount.ToString();
            HideQuantityAdded();
        }
    }

    private void UpdateSelection(bool aIsSelected)
    {
        // The tooltip is re-initialized for this card only when opening, so a shared panel shows
        // whichever row was hovered last.
        if (m_TooltipPanel != null)
        {
            if (aIsSelected)
            {
                m_TooltipPanel.Initialize(CardID, CardInfoTooltipPanel.ECardInfoTooltipMode.Resource);
            }

            m_TooltipPanel.ShowPanel(aIsSelected);
        }

        m_HighlightedOnSelection = aIsSelected;
        UpdateHighlight();
    }

    private void UpdateHighlight()
    {
        SetHighlight(m_HighlightedOnSelection || m_HighlightedWithQuantity);
    }

    private IEnumerator SelectAfterDelay()
    {
        // Once the delay passes, the handle is cleared so a later pointer exit knows it must hide
        // the tooltip instead of stopping the coroutine.
        yield return new WaitForSeconds(m_TooltipDelay);

        UpdateSelection(true);
        m_ShowTooltipCoroutine = null;
    }

    private void SetHighlight(bool aHighlight)
    {
        m_Highlight.SetActive(aHighlight);
    }

    private void SetQuantityAdded(int aQuantity)
    {
        m_PanelQuantityAdded.gameObject.SetActive(true);

        string quantity = string.Empty;
        // Only positives get a prefix, because negatives already carry "-". For example 3 becomes
        // "+3", -2 stays "-2" and 0 stays "0".
        if (aQuantity > 0)
        {
            quantity = "+";
        }

        quantity += aQuantity;

        m_TxtQuantityAdded.text = quantity;
    }

    private void HideQuantityAdded()
    {
        m_PanelQuantityAdded.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        if (m_Callback != null)
        {
            m_Callback(CardID);
        }
    }

    public void OnPointerEnter(PointerEventData aEventData)
    {
        m_ShowTooltipCoroutine = StartCoroutine(SelectAfterDelay());
    }

    public void OnPointerExit(PointerEventData aEventData)
    {
        // If the delay is still running, nothing has been shown yet, so stopping it is enough.
        // Otherwise the selection is cleared: with a panel, only while the panel is active in the
        // hierarchy; without one, always.
        if (m_ShowTooltipCoroutine != null)
        {
            StopCoroutine(m_ShowTooltipCoroutine);
            m_ShowTooltipCoroutine = null;
        }
        else
        {
            if (m_TooltipPanel != null)
            {
                if (m_TooltipPanel.gameObject.activeInHierarchy)
                {
                    UpdateSelection(false);
                }
            }
            else
            {
                UpdateSelection(false);
            }
        }
    }

    #endregion Methods
}
