/*
 * Fills a card info element with a card's victory point effect. It hands the effect to a
 * VictoryPointController, shows the card's localized victory point description, and makes the base
 * class open the tooltip in victory point mode.
 */
using LorvaTor;
using LorvaTor.LoggerModule;
using TMPro;
using UnityEngine;

public class CardVictoryPointsElement : BaseCardInfoElement
{
    [Header("CardVictoryPointsElement")]
    [SerializeField]
    private TextMeshProUGUI m_CardVPDescription;

    [SerializeField]
    private VictoryPointController m_VictoryPointController;

    public void Initialize(int aCardId, int aPlayerId, IncreaseVictoryPointEffect aVPEffect, bool aIsActive, CardInfoTooltipPanel aTooltipPanel)
    {
        base.Initialize(aCardId, aPlayerId, aTooltipPanel, null);
        m_TooltipPanel = aTooltipPanel;

        LorvaTor.LoggerModule.Logger.Log("CardVictoryPointElement::Initialize aVPEffect.VPEffect.ToString(): " + aVPEffect.VPEffect.ToString() + ", aIsActive: " + aIsActive, ELogType.Debug);
        m_CardVPDescription.text = aVPEffect.VPEffect.ToString();

        m_VictoryPointController.ConfigureBaseVPEffect(aVPEffect);
        // The label ends up with the localized description looked up by aCardId in the card data
        // set, replacing the raw effect text set above.
        m_CardVPDescription.text = MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardId).GetLocalizedVictoryPointDescription();
    }

    protected override CardInfoTooltipPanel.ECardInfoTooltipMode GetCardInfoTooltipMode()
    {
        return CardInfoTooltipPanel.ECardInfoTooltipMode.VictoryPoints;
    }
}
