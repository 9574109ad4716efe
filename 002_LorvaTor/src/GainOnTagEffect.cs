/*
 * Tag-driven card effect that works both ways: CreatePlayerAction yields a GainOnTagPlayerAction
 * and CreatePassiveEffect a GainOnTagPassiveEffect bound to the card, and both receive this whole
 * object, so GainedEffects, the tag requirement and the TagBonuses list reach them by reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class GainOnTagEffect : TM_CardEffect
{
    /// <summary>
    /// Pairs a tag type with a float bonus; entries live in TagBonuses.
    /// </summary>
    [Serializable]
    public class TagBonus
    {
        public ETagType TagType;
        public float BonusValue;
    }
    public ETagType RequiredTags;
    public int AmountRequired;
    public bool Conditionnal;
    public bool ReverseOrderInUI;
    public bool TagBonusesFoldout;
    public bool CalculateWithTags = true;
    public List<TM_CardEffect> GainedEffects = new List<TM_CardEffect>();
    public List<TagBonus> TagBonuses = new List<TagBonus>();

    public override PlayerAction CreatePlayerAction(PlayerActionCreationArgs aArgs)
    {
        GainOnTagPlayerAction newPA = new GainOnTagPlayerAction(aArgs.PlayerID, this);
        return newPA;
    }

    public override string GetPlayerActionName()
    {
        return typeof(GainOnTagPlayerAction).Name;
    }

    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        GainOnTagPassiveEffect newPA = new GainOnTagPassiveEffect(aArgs.PlayerID, aArgs.CardID, this);
        return newPA;
    }
}
