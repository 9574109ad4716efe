/*
 * Renders a victory-point effect tied to a card resource: the VP value, the resource amount and
 * that resource's icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class ByCardResourceVictoryPointEffectUI : BaseVictoryPointEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtVPAmount;
    [SerializeField]
    private TextMeshProUGUI m_TxtCardResourceAmount;
    [SerializeField]
    private Image m_CardResourceImage;

    [SerializeField]
    private CardResourceDataSet m_CardResourceDataSet;

    #region Public Methods

    /// <summary>
    /// Fills the three serialized fields from the effect, so each must be assigned in the prefab or
    /// the assignments throw.
    /// </summary>
    public override void ConfigureVPEffectUI(IncreaseVictoryPointEffect aCardVPEffect)
    {
        m_TxtVPAmount.text = aCardVPEffect.Value.ToString();
        m_TxtCardResourceAmount.text = aCardVPEffect.CardResourceAmount.ToString();
        m_CardResourceImage.sprite = m_CardResourceDataSet.GetResourceSpriteByResourceType(aCardVPEffect.ResourceType);
    }
    #endregion

}
