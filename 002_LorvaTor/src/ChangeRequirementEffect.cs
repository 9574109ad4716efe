/*
 * Passive card effect that creates a ChangeCardRequirementPassiveEffect for the player, passing
 * itself so the requirement, modifier and malus flag travel together.
 */
using System;
using UnityEngine;
[Serializable]
public class ChangeRequirementEffect : TM_CardEffect
{
    public ECardRequirement RequirementToChange;
    public int ValueModifier;
    public bool IsMalus;

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        ChangeCardRequirementPassiveEffect newPA = new ChangeCardRequirementPassiveEffect(aArgs.PlayerID, this);
        return newPA;
    }
}
