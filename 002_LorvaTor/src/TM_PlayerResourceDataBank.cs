/*
 * Keeps one TM_PlayerProductionResourceData per EResourceType member marked with
 * TM_ProductionResourceAttribute, in a dictionary filled once by CreateData from the constructors.
 * Each entry's initial production comes from the first matching limit's ProductionMin, or zero.
 * The indexer and named properties read entries, UpdateResources adds external increments to stock
 * or production, and the two bulk methods set production or clear stock across all entries. Copy
 * builds a fresh bank and replaces each entry with a copy of the source entry.
 */
using System.Reflection;
using System.Linq;
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin;
using RentaBex.PlayReal.Plugin.Domain.GameState;

/// <summary>
/// Player resource databank
/// </summary>
public class TM_PlayerResourceDataBank : BaseData 
{
    /***********************************************************************/
    /*********************************PRIVATE***********************************/
    #region private
    /// <summary>
    /// Resources dictionary
    /// </summary>
    private Dictionary<EResourceType, TM_PlayerProductionResourceData> m_Resources = 
        new Dictionary<EResourceType, TM_PlayerProductionResourceData>();
    #endregion

    /***********************************************************************/
    /*********************************PUBLIC************************************/
    #region public
    /// <summary>
    /// Constructor
    /// </summary>
    public TM_PlayerResourceDataBank()
    {
        // An empty limit list gives every production resource a starting production of zero.
        CreateData(new List<TM_PlayerResourceLimit>());
    }

    public TM_PlayerResourceDataBank(List<TM_PlayerResourceLimit> aProductionLimits)
    {
        // A null list is accepted: GetProductionValue skips it and returns zero for every
        // resource.
        CreateData(aProductionLimits);
    }

    /// <summary>
    /// [] operator
    /// </summary>
    /// <param name="aResourceType">Resource type</param>
    public TM_PlayerProductionResourceData this[EResourceType aResourceType] 
    {
        get {
            return GetResourceByType(aResourceType);
        }
    }

    /// <summary>
    /// Resources
    /// </summary>
    public TM_PlayerProductionResourceData MegaCredits 
    {
        get {
            // Each named property goes through the indexer, so it throws if that enum member lacks
            // the attribute.
            return this[EResourceType.MegaCredit];
        }
    }

    public TM_PlayerProductionResourceData Steel
    {
        get {
            return this[EResourceType.Steel];
        }
    }

    public TM_PlayerProductionResourceData Titanium
    {
        get {
            return this[EResourceType.Titanium];
        }
    }

    public TM_PlayerProductionResourceData Plant
    {
        get {
            return this[EResourceType.Plant];
        }
    }

    public TM_PlayerProductionResourceData Energy
    {
        get {
            return this[EResourceType.Energy];
        }
    }

    public TM_PlayerProductionResourceData Heat
    {
        get {
            return this[EResourceType.Heat];
        }
    }

    /// <summary>
    /// Creates resources
    /// </summary>
    /// <param name="aProductionLimits">Production limits</param>
    public void CreateData(List<TM_PlayerResourceLimit> aProductionLimits)
    {
        // Create resources dictionary
        Type typeOfAttribute = typeof(TM_ProductionResourceAttribute);
        // Reflects over the enum's public fields and keeps only those marked with
        // TM_ProductionResourceAttribute; GetRawConstantValue returns each field's constant, cast
        // back to EResourceType.
        EResourceType[] resourceTypesArray = typeof(EResourceType).GetFields().Where(field => field.GetCustomAttributes(typeOfAttribute, false).Any()).Select(field => (EResourceType)field.GetRawConstantValue()).ToArray();
        foreach (EResourceType resourceType in resourceTypesArray)
        {
            TM_PlayerProductionResourceData resourceData = new TM_PlayerProductionResourceData(resourceType, GetProductionValue(resourceType, aProductionLimits));
            // Dictionary.Add throws on an existing key, and the constructors already call
            // CreateData, so a second call on the same bank throws.
            m_Resources.Add(resourceData.ResourceType, resourceData);
        }
    }

    /// <summary>
    /// Copies data
    /// </summary>
    /// <returns>Base data</returns>
    protected override BaseData Copy()
    {
        TM_PlayerResourceDataBank copy = new TM_PlayerResourceDataBank();
        foreach (KeyValuePair<EResourceType, TM_PlayerProductionResourceData> keyValuePair in m_Resources)
        {
            // Overwrites the zero-production entries the parameterless constructor made, so the
            // copy carries the source's values.
            copy.m_Resources[keyValuePair.Key] = keyValuePair.Value.Copy<TM_PlayerProductionResourceData>(); 
        }

        return copy;
    }
    #endregion

    /***********************************************************************/
    /*********************************PRIVATE***********************************/
    #region private
    /// <summary>
    /// Returns the resource by type
    /// </summary>
    /// <param name="aResourceType">Resource type</param>
    /// <returns>Resource data</returns>
    public TM_PlayerProductionResourceData GetResourceByType(EResourceType aResourceType)
    {
        // The dictionary indexer throws KeyNotFoundException for a type that was never added, such
        // as one without the attribute.
        return m_Resources[aResourceType];
    }

    /// <summary>
    /// Gets production value
    /// </summary>
    /// <param name="aResourceType">Resource type</param>
    /// <param name="aProductionLimits">Production limits</param>
    /// <returns>Production value</returns>
    private int GetProductionValue(EResourceType aResourceType, List<TM_PlayerResourceLimit> aProductionLimits)
    {
        if(null != aProductionLimits)
        {
            for (int i = 0; i < aProductionLimits.Count; i++)
            {
                TM_PlayerResourceLimit productionLimit = aProductionLimits[i];
                // The first limit for a resource wins; later duplicates for the same resource are
                // ignored.
                if (aResourceType == productionLimit.Resource)
                {
                    return productionLimit.ProductionMin;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Updates resources from external source
    /// </summary>
    /// <param name="aResourceIncrements">Resource increments</param>
    public void UpdateResources(List<ResourceInformation> aResourceIncrements)
    {
        for (int i = 0; i < aResourceIncrements.Count; ++i)
        {
            ResourceInformation resource = aResourceIncrements[i];
            // The external number is cast straight to EResourceType, so it has to use the same
            // values as the enum; a type missing from the dictionary throws below.
            EResourceType resourceType = (EResourceType)resource.ResourceType;
            // IsProdResource picks the target: for example Quantity 3 on Steel with IsProdResource
            // false goes to Steel's stock increment, while true sends it to Steel's production
            // increment.
            if (resource.IsProdResource)
            {
                m_Resources[resourceType].IncrementProductionQuantityValue(resource.Quantity);
            }
            else
            {
                m_Resources[resourceType].IncrementQuantityValue(resource.Quantity);
            }
        }
    }

    /// <summary>
    /// Sets all starting production resource value
    /// </summary>
    /// <param name="aStartingProductionResourceValue">The starting production resource value</param>
    public void SetAllStartingProductionResourceValue(int aStartingProductionResourceValue)
    {
        foreach(KeyValuePair<EResourceType, TM_PlayerProductionResourceData> keyValuePair in m_Resources)
        {
            // Gives every entry the same production value, replacing the per-resource minimums
            // taken from the limits at construction.
            keyValuePair.Value.SetProductionQuantityValue(aStartingProductionResourceValue); 
        }
    }

    /// <summary>
    /// Resets all quantity values
    /// </summary>
    public void ResetAllQuantityValues()
    {
        foreach(KeyValuePair<EResourceType, TM_PlayerProductionResourceData> keyValuePair in m_Resources)
        {
            // Sets only the stock quantity to zero; production is not touched here.
            keyValuePair.Value.SetQuantityValue(0);
        }
    }

    #endregion
}
