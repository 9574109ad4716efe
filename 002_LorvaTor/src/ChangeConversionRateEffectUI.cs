/*
 * Shows a changed conversion rate in one of two layouts. Plants use the greenery tile image with
 * the resource amount label, while any other resource uses the mega credit component and its own
 * amount label. Both layouts set the resource sprite from the data set.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ChangeConversionRateEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtResourceAmount;

    [SerializeField]
    private Image m_ImgResource;

    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;

    [SerializeField]
    private TextMeshProUGUI m_TxtMegaCreditAmount;

    [SerializeField]
    private GameObject m_MegaCreditComponent;

    [SerializeField]
    private Image m_ImgTile;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        ChangeConversionRateEffect changeCVREffect = aCardEffect as ChangeConversionRateEffect;
        if (changeCVREffect == null)
        {
            return;
        }

        // Each branch sets all four elements explicitly, so the widget ends in a consistent state
        // whatever layout a previous call left behind.
        if (changeCVREffect.ResourceType == EResourceType.Plant)
        {
            m_ImgTile.gameObject.SetActive(true);
            m_TxtResourceAmount.gameObject.SetActive(true);
            m_TxtMegaCreditAmount.gameObject.SetActive(false);
            m_MegaCreditComponent.gameObject.SetActive(false);

            m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(changeCVREffect.ResourceType);
            m_ImgTile.sprite = m_CardResourceDataSet.GetTileSpriteByTileType(EGridTileType.Greenery);
            // The effect's value goes to whichever amount label is visible in the chosen layout,
            // here the resource amount; the other branch writes it to the mega credit amount.
            m_TxtResourceAmount.text = changeCVREffect.Value.ToString();
        }
        else
        {
            m_TxtResourceAmount.gameObject.SetActive(false);
            m_ImgTile.gameObject.SetActive(false);
            m_TxtMegaCreditAmount.gameObject.SetActive(true);
            m_MegaCreditComponent.gameObject.SetActive(true);

            m_ImgResource.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(changeCVREffect.ResourceType);
            m_TxtMegaCreditAmount.text = changeCVREffect.Value.ToString();
        }
    }
}
