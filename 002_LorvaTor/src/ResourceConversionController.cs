using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Lets the player pick how many of one resource to convert, from 1 up to what they hold, and
/// reports the choice through a callback.
/// </summary>
public class ResourceConversionController : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    private Image m_ImgResource;
    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;
    [SerializeField]
    private Button m_BtnUp;
    [SerializeField]
    private Button m_BtnDown;
    [SerializeField]
    private TextMeshProUGUI m_TxtAmount;

    #endregion

    #region Private Fields

    private Action<int> m_Callback;
    private int m_Amount;
    private int m_TotalAmount;

    #endregion

    #region Getters & Setters

    /// <summary>
    /// The setter keeps the label in step with the value, so change the amount only through it.
    /// </summary>
    private int Amount
    {
        get
        {
            return m_Amount;
        }
        set
        {
            m_Amount = value;
            m_TxtAmount.text = m_Amount.ToString();
        }
    }

    #endregion

    /// <summary>
    /// Initializes the entire panel.
    /// </summary>
    /// <param name="aResourceType">The resource involved.</param>
    /// <param name="aTotalPlayerResources">The total amount of that resource the player has.</param>
    /// <param name="aCallback">The method which will be fired when the WYSIWYG will be confirmed.</param>
    public void Initialize(EResourceType aResourceType, int aTotalPlayerResources, Action<int> aCallback = null)
    {
        // Starts at 1, the minimum, so the down button starts hidden. The up button is shown
        // here, so it shows even when the player holds only 1.
        Amount = 1;
        m_BtnDown.gameObject.SetActive(false);
        m_BtnUp.gameObject.SetActive(true);
        m_TotalAmount = aTotalPlayerResources;
        m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(aResourceType);
        m_Callback = aCallback;
    }

    /// <summary>
    /// Executed from the WYSIWYG Panel when the player confirms the action.
    /// </summary>
    public void OnConfirm()
    {
        if (m_Callback != null)
        {
            // No callback means confirming does nothing.
            m_Callback(Amount);
        }
    }

    #region Increment/Decrement

    public void IncrementAmount()
    {
        // Capped at the player's total, e.g. with 4 held the amount stops at 4.
        if (Amount + 1 <= m_TotalAmount) { Amount++;}

        UpdateButtonStates();
    }

    public void DecrementAmount()
    {
        // Never below 1, so converting 0 can't be chosen.
        if (Amount - 1 >= 1) { Amount--; }

        UpdateButtonStates();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// At the minimum only up shows, at the total only down shows; between them both show.
    /// </summary>
    private void UpdateButtonStates()
    {
        // The minimum is checked first, so with a total of 1 the up button stays visible.
        if (Amount <= 1)
        {
            m_BtnDown.gameObject.SetActive(false);
            m_BtnUp.gameObject.SetActive(true);
        }
        else if (Amount >= m_TotalAmount)
        {
            m_BtnDown.gameObject.SetActive(true);
            m_BtnUp.gameObject.SetActive(false);
        }
        else
        {
            if (!m_BtnDown.gameObject.activeSelf) { m_BtnDown.gameObject.SetActive(true); }
            if (!m_BtnUp.gameObject.activeSelf) { m_BtnUp.gameObject.SetActive(true); }
        }
    }

    #endregion
}
