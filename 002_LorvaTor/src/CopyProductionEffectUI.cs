/*
 * Shows the tag of a copy-production effect by setting the image to the tag sprite looked up in
 * the resource data set. Any other effect type leaves the image unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyProductionEffectUI : BaseCardEffectUI
{
    [Header("UI")]
    [SerializeField]
    private Image m_ImgTag;

    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        CopyProductionEffect copyProdEffect = aCardEffect as CopyProductionEffect;
        if (copyProdEffect == null)
        {
            return;
        }

        m_ImgTag.sprite = m_CardResourceDataSet.GetTagSpriteByTagType(copyProdEffect.TagType);
    }
}
