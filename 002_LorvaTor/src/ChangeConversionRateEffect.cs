/*
 * Passive card effect that creates a ChangeConversionRatePassiveEffect for the player, handing it
 * this effect so ResourceType and Value go with it.
 */
using UnityEngine;
using System;
[Serializable]
public class ChangeConversionRateEffect : TM_CardEffect
{
    public EResourceType ResourceType;
    public int Value;

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        ChangeConversionRatePassiveEffect newPA = new ChangeConversionRatePassiveEffect(aArgs.PlayerID, this);

        return newPA;
    }
}
