/*
 * Accepts a pay-with-heat effect and changes nothing; the prefab's own content is the whole
 * display.
 */
using UnityEngine;

public class PayWithHeatEffectUI : BaseCardEffectUI
{
    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        PayWithHeatEffect payWithHeat = aCardEffect as PayWithHeatEffect;
        if (payWithHeat == null)
        {
            return;
        }
    }
}
