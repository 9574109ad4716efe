/*
 * Shows which resource a ConvertResourceEffect converts by setting the image to the sprite the
 * resource data set returns for that resource type. Any other effect type leaves the widget
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConvertProductionEffectUI : BaseCardEffectUI
{
    [Header("UI")]
    [SerializeField]
    private Image m_ImgResourceToConvert;

    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        ConvertResourceEffect convertResEffect = aCardEffect as ConvertResourceEffect;
        if (convertResEffect == null)
        {
            return;
        }

        m_ImgResourceToConvert.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(convertResEffect.ResourceToConvert);
    }
}
