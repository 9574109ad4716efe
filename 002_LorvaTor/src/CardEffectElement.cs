/*
 * Shows the passive effects of one card, or of a corporation, in a row whose tooltip uses Effect
 * mode. Card rows read their effects from card data in Initialize. Corporation rows are configured
 * through ConfigureCorporationEffects, which picks effects per corporation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardEffectElement : BaseCardInfoElement
{
    [SerializeField]
    private CardEffectController EffectController;

    protected override CardInfoTooltipPanel.ECardInfoTooltipMode GetCardInfoTooltipMode()
    {
        return CardInfoTooltipPanel.ECardInfoTooltipMode.Effect;
    }

    public void ConfigureCorporationEffects(ECorporationType aCorporationType, List<TM_CardEffect> aCardEffects)
    {
        // Thorgate shows only the first ReduceCost effect whose discount applies to card price, so
        // its list holds zero or one entry.
        if (aCorporationType == ECorporationType.Thorgate)
        {
            List<TM_CardEffect> thorgateEffectsInfo = new List<TM_CardEffect>();

            for (int i = 0; i < aCardEffects.Count; i++)
            {
                if (aCardEffects[i].EffectType == ECardEffect.ReduceCost)
                {
                    ReduceCostEffect reduceCostEffect = aCardEffects[i] as ReduceCostEffect;

                    if (reduceCostEffect.DiscountType == EDiscountType.CardPrice)
                    {
                        thorgateEffectsInfo.Add(aCardEffects[i]);
                        break;
                    }
                }
            }

            EffectController.ConfigureEffects(thorgateEffectsInfo);
        }
        else if (aCorporationType == ECorporationType.TharsusRepublic)
        {
            List<TM_CardEffect> tharsusRepublicTooltipInfo = new List<TM_CardEffect>();

            // TharsusRepublic shows only its first two effects, so its effect list must hold at
            // least two entries or indexing throws.
            for (int i = 0; i < 2; ++i)
            {
                tharsusRepublicTooltipInfo.Add(aCardEffects[i]);
            }

            EffectController.ConfigureEffects(tharsusRepublicTooltipInfo);
        }
        else
        {
            // Any other corporation shows all of its effects unchanged.
            EffectController.ConfigureEffects(aCardEffects);
        }
    }

    public override void Initialize(int aCardId, int aPlayerId, CardInfoTooltipPanel aTooltipPanel, CardCostDecreaseController aDecreaseCostController)
    {
        base.Initialize(aCardId, aPlayerId, aTooltipPanel, aDecreaseCostController);

        ConfigureEffects();
    }

    private void ConfigureEffects()
    {
        // Card rows show every passive effect of the card, with no per-corporation selection.
        TM_CardData cardData = GameManager.Instance.DataSet.CardDataSet.GetCardById(CardId);
        EffectController.ConfigureEffects(cardData.PassiveEffects);
    }
}
