/*
 * Fills a by-tag victory point widget from an IncreaseVictoryPointEffect: the points, the number
 * of tags counted and the tag's sprite looked up in the CardResourceDataSet.
 */
using DG.Tweening;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ByTagVictoryPointEffectUI : BaseVictoryPointEffectUI
{   [SerializeField] TextMeshProUGUI m_TxtVPAmount;
    [SerializeField] TextMeshProUGUI m_TxtCardTagAmount;
    [SerializeField] Image m_CardTagImage;

    [SerializeField] CardResourceDataSet m_CardResourceDataSet;
    public override void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect)
    {
        m_TxtVPAmount.text = aCardVPEffect.Value.ToString();
        m_TxtCardTagAmount.text = aCardVPEffect.TagAmount.ToString();
        m_CardTagImage.sprite = m_CardResourceDataSet.GetTagSpriteByTagType(aCardVPEffect.TagType);
    }
}
