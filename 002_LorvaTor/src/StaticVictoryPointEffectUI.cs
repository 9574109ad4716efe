/*
 * Simplest victory point widget: it only writes the effect's Value into the points label.
 */
using DG.Tweening;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StaticVictoryPointEffectUI : BaseVictoryPointEffectUI
{
    [SerializeField] TextMeshProUGUI m_TxtVPAmount;


    public override void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect)
    {
        m_TxtVPAmount.text = aCardVPEffect.Value.ToString();


    }
}
