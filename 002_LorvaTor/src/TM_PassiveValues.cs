/*
 * Per-player store of ongoing modifiers: card discounts (overall and per tag), standard project
 * discounts, conversion discounts and bonuses, temporary discounts, a global requirements
 * modifier, and protected cards and resources. The constructor seeds every tag and standard
 * project with 0, so their dictionaries can be incremented without a key check. The two conversion
 * dictionaries start with only two keys each and are read through methods that treat a missing key
 * as 0. Copy builds a fresh instance and copies values into it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TM_PassiveValues : BaseData
{
    [Header("Discounts")]
    public int CardDiscount = 0;
    public Dictionary<ETagType, int> CardDiscountOnTag = new Dictionary<ETagType, int>();
    public Dictionary<EStandardProject, int> StandardProjectDiscounts = new Dictionary<EStandardProject, int>();
    public Dictionary<EResourceType, int>  ConversionDiscounts = new Dictionary<EResourceType, int>
    {
        {EResourceType.Heat, 0},
        {EResourceType.Plant, 0}
    };

    [Header("Temporary Boosts")]
    public int TemporaryCardDiscount = 0;
    public int TemporaryGlobalParameterDiscount = 0;

    [Header("Other")]
    public int GlobalRequirementsModifier = 0;

    public bool CanPayWithHeat = false;

    public List<int> ProtectedCards = new List<int>();
    public List<TM_ResourceData> ProtectedResources = new List<TM_ResourceData>();

    //resource bonus when triggering a converter
    public Dictionary<EResourceType, int>  ConversionModifiers = new Dictionary<EResourceType, int>
    {
        {EResourceType.Titanium, 0},
        {EResourceType.Steel,    0}
    };

    public TM_PassiveValues() {
        // Seeding every enum member here lets IncrementCardDiscount and
        // IncrementStandardProjectDiscount use += without a missing-key exception.
        foreach (ETagType tagType in (ETagType[]) Enum.GetValues(typeof(ETagType)))
            CardDiscountOnTag.Add(tagType, 0);

        foreach (EStandardProject projectType in (EStandardProject[]) Enum.GetValues(typeof(EStandardProject)))
            StandardProjectDiscounts.Add(projectType, 0);
    }

    protected override BaseData Copy()
    {
        TM_PassiveValues result = new TM_PassiveValues();
        result.CardDiscount = CardDiscount;
        foreach(KeyValuePair<ETagType, int> discount in CardDiscountOnTag) {
            result.CardDiscountOnTag[discount.Key] = discount.Value;
        }

        foreach( KeyValuePair<EStandardProject, int> discount in StandardProjectDiscounts)
            result.StandardProjectDiscounts[discount.Key] = discount.Value;
        
        foreach (KeyValuePair<EResourceType, int> conversionDiscount in ConversionDiscounts) {
            result.ConversionDiscounts[conversionDiscount.Key] = conversionDiscount.Value;
        }
        
        result.TemporaryCardDiscount              = TemporaryCardDiscount;
        result.TemporaryGlobalParameterDiscount   = TemporaryGlobalParameterDiscount;
        result.GlobalRequirementsModifier         = GlobalRequirementsModifier;
        // These two lists are assigned by reference, so the copy and the original share the same
        // list objects. The dictionaries and numbers are copied entry by entry.
        result.ProtectedCards                     = ProtectedCards;
        result.ProtectedResources                 = ProtectedResources;
        result.CanPayWithHeat                     = CanPayWithHeat;

        foreach( KeyValuePair<EResourceType, int> converterBonus in ConversionModifiers)
            result.ConversionModifiers[converterBonus.Key] = converterBonus.Value;

        return result;
    }

    /// <summary>
    /// Returns 0 for types not in ConversionModifiers; only Titanium and Steel are present from the
    /// start.
    /// </summary>
    public int GetResourceBonusValue( EResourceType aResourceType)
    {
        if( ConversionModifiers.ContainsKey(aResourceType) is false )
            return 0;
        
        return ConversionModifiers[aResourceType];
    }

    /// <summary>
    /// ETagType.None goes to the general CardDiscount; any other tag adds to its own entry.
    /// </summary>
    public void IncrementCardDiscount(ETagType aTagType, int aDiscountValue) {
        if (aTagType == ETagType.None) {
            CardDiscount += aDiscountValue;
        } else {
            CardDiscountOnTag[aTagType] += aDiscountValue;
        }
    }
    
    public void IncrementStandardProjectDiscount(EStandardProject aStandardProjectType, int aDiscountValue)
    {
        StandardProjectDiscounts[aStandardProjectType] += aDiscountValue;
    }

    public void ResetTemporaryCardDiscount()
    {
        TemporaryCardDiscount = 0;
    }

    public void ResetTemporaryGlobalParameterDiscount()
    {
        TemporaryGlobalParameterDiscount = 0;
    }

    /// <summary>
    /// A missing key is created with the given amount, and an existing one is increased; Heat at 0
    /// raised by 2 becomes 2.
    /// </summary>
    public void IncreaseConversionDiscount(EResourceType aResourceType, int aIncreaseDiscountQuantity) {
        if (ConversionDiscounts.ContainsKey(aResourceType) is false) {
            ConversionDiscounts[aResourceType] = aIncreaseDiscountQuantity;
        }
        else {
            ConversionDiscounts[aResourceType] += aIncreaseDiscountQuantity;
        }
    }

    public int GetConversionDiscount(EResourceType aResourceType) {
        if (ConversionDiscounts.ContainsKey(aResourceType) is false) {
            return 0;
        }
        else {
            return ConversionDiscounts[aResourceType];
        }
    }
}
