/*
 * Shows a spend-to-gain effect. The spend amount is negated, so spending 5 reads -5, and the
 * gained effects are passed to the nested effect controller for display.
 */
using UnityEngine;
using TMPro;

public class GainOnSpendEffectUI : BaseCardEffectUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtAmountToSpend;

    [SerializeField]
    private CardEffectController m_CardEffectController;

    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        GainOnSpendEffect gainOnSpendEffect = aCardEffect as GainOnSpendEffect;
        if (gainOnSpendEffect == null)
        {
            return;
        }

        m_TxtAmountToSpend.text = (-1 * gainOnSpendEffect.SpendAmount).ToString();
        m_CardEffectController.ConfigureEffects(gainOnSpendEffect.GainedEffects);
    }
}
