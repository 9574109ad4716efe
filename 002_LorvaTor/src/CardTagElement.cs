/*
 * Shows one tag row by looking up the tag type's localization key and sprite in the data set and
 * writing the localized name, the sprite and the tag count into the UI fields.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor.Localization;

public class CardTagElement : MonoBehaviour
{
    [Header("Dynamic Elements")]
    [SerializeField]
    private TextMeshProUGUI m_TagNameText;
    [SerializeField]
    private Image m_TagImage;
    [SerializeField]
    private TextMeshProUGUI m_TagQuantityText;

    [Header("DataSet")]
    [SerializeField]
    private CardTagElementDataSet m_CardTagElementDataSet;

    public void Initialize(ETagType aTagType, int aNumTags, bool aIsActive)
    {
        m_TagNameText.text = LocalizationInterface.GetLocalizedText(m_CardTagElementDataSet.GetTagNameLocIdByTagType(aTagType));
        m_TagImage.sprite = m_CardTagElementDataSet.GetTagSpriteByTagType(aTagType);
        m_TagQuantityText.text = aNumTags.ToString();
    }
}
