/*
 * Card effect that creates a CopyProductionPlayerAction for the player and card, handing it the
 * tag type plus two effect lists, one of resource increases and one of resource steals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class CopyProductionEffect : TM_CardEffect
{
    public ETagType TagType;
    public List<TM_CardEffect> IncreaseResourceEffects;
    public List<TM_CardEffect> StealResourceEffects;

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        CopyProductionPlayerAction newPA = new CopyProductionPlayerAction(aArgs.PlayerID, aArgs.CardID, TagType, IncreaseResourceEffects, StealResourceEffects);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(CopyProductionPlayerAction).Name;
    }
}
