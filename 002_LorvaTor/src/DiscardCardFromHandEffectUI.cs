/*
 * Accepts a discard-from-hand effect and changes nothing, so the widget shows only what its prefab
 * already contains.
 */
using UnityEngine;

public class DiscardCardFromHandEffectUI : BaseCardEffectUI
{
    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
        DiscardCardFromHandEffect discardFromHandEffect = aCardEffect as DiscardCardFromHandEffect;
        if (discardFromHandEffect == null)
        {
            return;
        }
    }
}
