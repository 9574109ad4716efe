/*
 * Passive card effect that creates a DiscountPassiveEffect for the player, passing this object
 * typed as TM_CardEffect so the discount amount, type, tag and standard project settings go with
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class ReduceCostEffect : TM_CardEffect
{
    public int ReducedValue;
    public EDiscountType DiscountType;
    public bool DiscountOnTag;
    public ETagType TagRequirement;
    public EStandardProject StandardProjectType;

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        DiscountPassiveEffect newPA = new DiscountPassiveEffect(aArgs.PlayerID, (TM_CardEffect)this);

        return newPA;
    }
}
