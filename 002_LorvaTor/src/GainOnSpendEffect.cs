/*
 * Passive card effect that creates a GainOnSpendPassiveEffect for the player and gives it this
 * effect, so SpendAmount and GainedEffects reach it through one reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class GainOnSpendEffect : TM_CardEffect
{
    public int SpendAmount;
    public List<TM_CardEffect> GainedEffects = new List<TM_CardEffect>();

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        GainOnSpendPassiveEffect newPA = new GainOnSpendPassiveEffect(aArgs.PlayerID, this);
        return newPA;
    }
}
