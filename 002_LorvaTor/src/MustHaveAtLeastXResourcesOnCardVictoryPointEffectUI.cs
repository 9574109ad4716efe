/*
 * Fills the victory point widget for effects that need resources on the card: the points label and
 * the sprite of the required resource from the CardResourceDataSet.
 */
using DG.Tweening;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MustHaveAtLeastXResourcesOnCardVictoryPointEffectUI : BaseVictoryPointEffectUI
{  [SerializeField] TextMeshProUGUI m_TxtVPAmount;
[SerializeField] Image m_CardResourceImage;

    [SerializeField] CardResourceDataSet m_CardResourceDataSet;

    public override void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect)
    {
        m_TxtVPAmount.text = aCardVPEffect.Value.ToString();
        m_CardResourceImage.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(aCardVPEffect.ResourceType);
    }
}
