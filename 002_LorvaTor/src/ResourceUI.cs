/*
 * Draws a resource icon with an optional amount, minus sign and megacredit text, and recolors text
 * for production. Awake hides every number part. SetResource sets the sprite and color, then
 * either shows the megacredit text or, for amounts below 0 or above 1, calls SetTextAmount, which
 * moves the icon into the number container.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResourceUI : BaseResourceUI
{
    #region Serialized Fields

    [Header("Text Components")]
    [SerializeField]
    private TextMeshProUGUI m_TxtAmountMegaCredits;
    [SerializeField]
    private TextMeshProUGUI m_TxtMinus;
    [SerializeField]
    private Image m_NumberContainer;
    [Header("Text Colors")]
    [SerializeField]
    private Color m_TxtColorDefault = Color.white;
    [SerializeField]
    private Color m_TxtColorProduction = Color.black;

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        m_TxtAmount.gameObject.SetActive(false);
        m_TxtMinus.gameObject.SetActive(false);
        // The megacredit text is optional in the prefab, so it is checked before use here and in
        // SetResource.
        if (m_TxtAmountMegaCredits)
            m_TxtAmountMegaCredits.gameObject.SetActive(false);
        m_NumberContainer.gameObject.SetActive(false);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Amount and minus share one color, so they always match.
    /// </summary>
    private void SetTextColor(bool aIsProduction)
    {
        m_TxtAmount.color = aIsProduction ? m_TxtColorProduction : m_TxtColorDefault;
        m_TxtMinus.color = aIsProduction ? m_TxtColorProduction : m_TxtColorDefault;
    }

    #endregion

    #region Public Methods

    public override void SetTextAmount(int aAmount)
    {
        // Shown first so that only the -1 branch has to hide it again.
        m_TxtAmount.gameObject.SetActive(true);
        // -1 shows just a minus sign, with no number and no container; -3 shows a minus, the text
        // 3 and the container.
        if (aAmount == -1)
        {
            m_TxtMinus.gameObject.SetActive(true);
            m_TxtAmount.gameObject.SetActive(false);
        }
        else if (aAmount < -1)
        {
            m_TxtMinus.gameObject.SetActive(true);
            m_TxtAmount.text = Mathf.Abs(aAmount).ToString();
            m_NumberContainer.gameObject.SetActive(true);
            SetImageResourceInNumberContainer();
        }
        else
        {
            m_TxtMinus.gameObject.SetActive(false);
            m_TxtAmount.text = aAmount.ToString();
            m_NumberContainer.gameObject.SetActive(true);
            SetImageResourceInNumberContainer();
        }
    }

    private void SetImageResourceInNumberContainer()
    {
        // Reparents the icon and pins it to the container's right edge at vertical center, with
        // zero offset.
        m_ImgResource.transform.SetParent(m_NumberContainer.transform);
        RectTransform rectTransform = m_ImgResource.GetComponent<RectTransform>();
        rectTransform.anchorMin = new Vector2(1, 0.5f);
        rectTransform.anchorMax = new Vector2(1, 0.5f);
        rectTransform.anchoredPosition = Vector2.zero;
    }

    public override void SetResource(EResourceType aResourceType, bool aIsProduction, int aAmount)
    {
        m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(aResourceType);
        SetTextColor(aIsProduction);

        if (m_TxtAmountMegaCredits && aResourceType == EResourceType.MegaCredit)
        {
            m_TxtAmountMegaCredits.gameObject.SetActive(true);
            m_TxtAmountMegaCredits.text = aAmount.ToString();
        }
        else if (aAmount < 0 || aAmount > 1)
        {
            SetTextAmount(aAmount);
        }
    }

    #endregion
}
