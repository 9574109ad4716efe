/*
 * Passive card effect that creates a GainOnStandardProjectPassiveEffect from the player ID alone,
 * without the card ID or this effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GainOnStandardProjectEffect : TM_CardEffect
{
    public List<TM_CardEffect> GainedEffects = new List<TM_CardEffect>();

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        GainOnStandardProjectPassiveEffect newPA = new GainOnStandardProjectPassiveEffect(aArgs.PlayerID);
        return newPA;
    }
}
