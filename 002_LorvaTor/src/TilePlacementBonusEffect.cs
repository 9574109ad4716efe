using System;
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

[Serializable]
public class TilePlacementBonusEffect : TM_CardEffect
{
    /// <summary>
    /// Marked Serializable, so Unity keeps TP_Bonuses entries when the asset is saved.
    /// </summary>
    [Serializable]
    public class TilePlacementBonusValue
    {
       
        public EBonusType BonusType;
        public float      Value;
    }
    
    public bool TP_BonusesFoldout;

    public List<EBonusType> PlacementBonuses = new List<EBonusType>();

    //game effect when placing tiles
    public List<TM_CardEffect> GainedEffects = new List<TM_CardEffect>();

    [Header("Dynamic Value Bonuses")]
    public List<TilePlacementBonusValue> TP_Bonuses = new List<TilePlacementBonusValue>();

    /// <summary>
    /// Hands the whole asset to the passive effect, which reads PlacementBonuses, GainedEffects and
    /// TP_Bonuses from it.
    /// </summary>
    public override PlayerPassiveEffect CreatePassiveEffect(PlayerActionCreationArgs aArgs)
    {
        var effect = new TilePlacementBonusPassiveEffect(aArgs.PlayerID, this);
        return effect;
    }
}
