/*
 * Widget whose configure step ignores the effect passed in and does nothing.
 */
using UnityEngine;

public class NitrogenRichAsteroidEffectUI : BaseCardEffectUI
{
    public override void ConfigureCardEffectUI(TM_CardEffect aCardEffect)
    {
    }
}
