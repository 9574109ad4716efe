/*
 * Passive card effect that creates an OnTilePlacedPassiveEffect for the player and card and hands
 * it this object, carrying the tile type, count, Mars-only flag, gained effects and bonus
 * modifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class OnTilePlacedEffect : TM_CardEffect
{
    [Serializable]
    public class TilePlaceBonusModifier
    {
        public EGridTileType TileType;
        public float BonusValue;
    }

    public EGridTileType TileType;
    public int TileAmount;
    public bool MarsOnly;
    public bool TilePlacedBonusModifiersFoldout;
    public List<TM_CardEffect> GainedEffects = new List<TM_CardEffect>();
    /// <summary>
    /// Created up front so it is never null on a new instance.
    /// </summary>
    public TilePlaceBonusModifier TilePlacedBonusModifier = new TilePlaceBonusModifier();
    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        OnTilePlacedPassiveEffect newPA = new OnTilePlacedPassiveEffect(aArgs.PlayerID, aArgs.CardID, this);
        return newPA;
    }
}
