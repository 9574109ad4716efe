/*
 * Holds the tunable weights an AI player uses to score moves: resource and production values,
 * tile, tag, bonus and discount values, and global-parameter bonuses, stored as public float
 * fields grouped under inspector headers. Lookup methods map game enums (resource, tile, tag,
 * bonus, standard project, global parameter) to one of these fields, and matching Increment
 * methods add to the same fields, so an increment changes what every lookup sharing that field
 * returns. GenLeftMultiplier reads the running game through GameManager to pick an early, middle
 * or late weight from global-parameter completion, caching it per event index, and
 * TerraformingRatingValue builds on it. Copies are made by reflection over public float fields, so
 * any new public float weight is copied automatically while other fields are not.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eppy;
using UnityEngine;

/// <summary>
/// Serializable so Unity stores these fields inside the AIValuesDataSet asset and shows them,
/// grouped by the Header attributes, in the inspector; fields without an initializer start at 0.
/// </summary>
[System.Serializable]
public class AIPlayerDynamicValues : BaseData
{
    /// <summary>
    /// VictoryPointValue is the base of TerraformingRatingValue; GreeneryValue and CityValue are
    /// what GetStandardProjectValue returns for the Greenery and City projects.
    /// </summary>
    [Header("Victory Points")]
    public float VictoryPointValue = 7;

    // Map tile bonus
    public float GreeneryValue = 19;

    public float CityValue = 17;

    // Per resource type values
    [Header("Resources")]
    public float MegaCreditResourceValue = 1;

    /// <summary>
    /// The MegaCredit production value also feeds TerraformingRatingValue, scaled by
    /// GenLeftMultiplier; each Prod field is the one used when a lookup or increment passes
    /// aIsProdValue true.
    /// </summary>
    public float MegaCreditProdResourceValue = 4.5f;
    public float SteelResourceValue = 1.5f;
    public float SteelProdResourceValue = 7f;
    public float TitaniumResourceValue = 2f;
    public float TitaniumProdResourceValue = 10f;
    public float PlantResourceValue = 2.2f;
    public float PlantProdResourceValue = 12.3f;
    public float EnergyResourceValue = 1.5f;
    public float EnergyProdResourceValue = 7f;
    public float HeatResourceValue = 1.2f;
    public float HeatProdResourceValue = 6f;
    /// <summary>
    /// Microbe, animal, fighter and science have no production variant: GetResourceValueByType and
    /// IncrementResourceValue use these single fields whatever aIsProdValue says.
    /// </summary>
    public float MicrobeResourceValue = 2f;
    public float AnimalResourceValue = 3f;
    public float FighterResourceValue = 7f;
    public float ScienceResourceValue = 14f;

    // Stealing resources values
    [Header("Stealing Resources")]
    public float StealingResourceProductionValue = 1f;

    /// <summary>
    /// GetStealResourceValue picks between this and StealingResourceProductionValue; both start at
    /// 1.
    /// </summary>
    public float StealingResourceValue = 1f;

    /// <summary>
    /// FreeCardValue is what GetBonusValueByType returns for EBonusType.Card and what
    /// IncrementBonusValue raises for it.
    /// </summary>
    [Header("Cards")]
    public float FreeCardValue = 2f;

    public float CardDrawn = 5f;

    [Header("Standard Project")]
    public float StandardProjectDiscount;

    /// <summary>
    /// Returned by GetStandardProjectValue for SellPatents; like the other weights without an
    /// initializer it stays 0 unless set on the asset.
    /// </summary>
    public float SellPatentCardValue;

    [Header("Research Phase")]
    public float CardMinimumValue;

    /// <summary>
    /// GetGlobalParameterBonus returns these only while the matching parameter is below its
    /// maximum; GetBonusValueByType returns IncreaseTemperatureBonus directly for
    /// EBonusType.Temperature.
    /// </summary>
    [Header("Global Parameters")]
    public float IncreaseTemperatureBonus = 0.5f;

    public float IncreaseOxygenBonus = 0.75f;
    public float IncreaseOceanLevelBonus = 1f;

    [Header("Achievements")]
    public float AwardsPurchasedUrgency = 5;

    public float AwardMinimumGlobalParametersRequirement = 24;
    public float MilestonesPurchasedUrgency = 7;
    public float MilestoneCompetition = 5;

    // Extra points for game state
    [Header("Generation left")]
    public float GenEarlyMultiplier = 1.5f;

    /// <summary>
    /// GenLeftMultiplier chooses one of these three from the completion thresholds below; with
    /// defaults production weight in TerraformingRatingValue drops from 1.5x to 0.5x as
    /// global-parameter completion rises.
    /// </summary>
    public float GenMiddleMultiplier = 1.0f;
    public float GenLateMultiplier = 0.5f;

    /// <summary>
    /// Cache for GenLeftMultiplier: Item1 is the event index the multiplier was computed for and
    /// Item2 the multiplier; -1 forces a computation on the first read. Being private and not a
    /// float, reflection copies skip it, so each copy starts with a fresh cache.
    /// </summary>
    private Tuple<int, float> m_GenLeft = new Tuple<int, float>(-1, 0f);
    /// <summary>
    /// Upper bounds (inclusive) on global-parameter completion for the early and middle bands;
    /// completion above GenMiddlePercentage selects the late multiplier.
    /// </summary>
    public float GenEarlyPercentage = 0.28f;
    public float GenMiddlePercentage = 0.6427f;

    // Conversions
    [Header("Conversions")]
    public float HeatConvertionBaseValue = 12f;

    public float PlantConvertionBaseValue = 19f;

    // Passive discount values
    [Header("Passive Discount Values")]
    public float DiscountAllCards = 6;

    /// <summary>
    /// Read by GetResourceDiscountValueByTagType, where ETagType.None maps to DiscountAllCards.
    /// </summary>
    public float DiscountSpaceTag = 3;
    public float DiscountEarthTag = 1.4f;
    public float DiscountSpaceEventTag = 1.1f;
    public float DiscountScienceTag = 2.2f;
    public float DiscountMicrobeTag = 1f;
    public float DiscountAnimalTag = 0.6f;
    public float DiscountPlantTag = 1.4f;
    public float DiscountEventTag = 2.6f;
    public float DiscountBuildingTag = 4.5f;
    public float DiscountGlobalParameter = 1;
    public float DiscountStandardProject = 1;

    // Action bonuses
    [Header("Action Bonuses")]
    public float BonusOnStandardProject = 1;

    // End turn values
    [Header("End Turn")]
    public float EndTurnBaseValue = 0.5f;

    public float EndTurnEconomyThreshold = 25;

    // Tags bonus values
    [Header("Tag Values")]
    public float BuildingTagBonus;

    /// <summary>
    /// Tag bonuses start at 0; GetBonusByTagType reads them and IncrementTagBonusValue raises them.
    /// </summary>
    public float SpaceTagBonus;
    public float PowerTagBonus;
    public float ScienceTagBonus;
    public float JovianTagBonus;
    public float EarthTagBonus;
    public float PlantTagBonus;
    public float MicrobeTagBonus;
    public float AnimalTagBonus;
    public float CityTagBonus;
    public float EventTagBonus;

    /// <summary>
    /// Recomputed only when the game's CurrentEventIndex has moved past the cached index, so
    /// repeated reads within one event cost a single completion query. With defaults, completion
    /// 0.2 gives 1.5, exactly 0.28 still gives 1.5, 0.5 gives 1.0 (0.28 &lt; 0.5 &lt;= 0.6427) and
    /// 0.8 gives 0.5.
    /// </summary>
    public float GenLeftMultiplier
    {
        get
        {
            // Needs GameManager.Instance and an active game; when the stored index is equal to or
            // above the current one the cached value is returned unchanged.
            if (m_GenLeft.Item1 < GameManager.Instance.Game.GameInfo.GameState.CurrentEventIndex)
            {
                float completionPercentage = GameManager.Instance.Game.GameData.GetGlobalParameterCompletionPercentage();
                if (completionPercentage <= GenEarlyPercentage)
                {
                    m_GenLeft.Item2 = GenEarlyMultiplier;
                }
                else if (completionPercentage <= GenMiddlePercentage)
                {
                    m_GenLeft.Item2 = GenMiddleMultiplier;
                }
                else
                {
                    m_GenLeft.Item2 = GenLateMultiplier;
                }
                m_GenLeft.Item1 = GameManager.Instance.Game.GameInfo.GameState.CurrentEventIndex;
            }

            return m_GenLeft.Item2;
        }
    }

    /// <summary>
    /// Weight of one terraforming rating step: the victory point value plus MegaCredit production
    /// scaled by game phase. With defaults: early 7 + 4.5 * 1.5 = 13.75, middle 7 + 4.5 = 11.5,
    /// late 7 + 2.25 = 9.25.
    /// </summary>
    public float TerraformingRatingValue
    {
        get
        {
            return VictoryPointValue + (MegaCreditProdResourceValue * GenLeftMultiplier);
        }
    }

    /// <summary>
    /// Leaves every field at its initializer and the cache at -1; CreateCopy builds on this before
    /// overwriting the floats.
    /// </summary>
    public AIPlayerDynamicValues()
    {
    }

    /// <summary>
    /// Copies each public float field by name from the source through reflection; names and values
    /// come from the same field query, so index i pairs each name with its value. The new instance
    /// keeps its own cache, reset to -1.
    /// </summary>
    public AIPlayerDynamicValues(AIPlayerDynamicValues aDataSetToCopy)
    {
        var fields = aDataSetToCopy.GetType().GetFields().Where(aField => aField.FieldType == typeof(float));
        var values = fields.Select(aField => aField.GetValue(aDataSetToCopy)).ToList();
        var names = fields.Select(aField => aField.Name).Cast<string>().ToList();

        for (int i = 0; i < names.Count; i++)
        {
            GetType().GetField(names[i]).SetValue(this, values[i]);
        }
    }

    /// <summary>
    /// Supplies BaseData's copy operation through CreateCopy, giving a separate instance whose
    /// floats can be incremented without changing this one.
    /// </summary>
    protected override BaseData Copy()
    {
        return CreateCopy(this);
    }

    /// <summary>
    /// Same reflection copy as the copying constructor, applied to a freshly constructed instance
    /// that is then returned.
    /// </summary>
    private static AIPlayerDynamicValues CreateCopy(AIPlayerDynamicValues aElementToCopy)
    {
        var aNewData = new AIPlayerDynamicValues();
        var fields = aElementToCopy.GetType().GetFields().Where(aField => aField.FieldType == typeof(float));
        var values = fields.Select(aField => aField.GetValue(aElementToCopy)).ToList();
        var names = fields.Select(aField => aField.Name).Cast<string>().ToList();

        for (int i = 0; i < names.Count; i++)
        {
            aNewData.GetType().GetField(names[i]).SetValue(aNewData, values[i]);
        }
        return aNewData;
    }

    /// <summary>
    /// Return the tile placement bonus value depending on a tile type
    /// </summary>
    /// <param name="aTileType">Type of tile</param>
    /// <returns>The tile placement bonus</returns>
    public float GetTilePlacementBonusByTileType(EGridTileType aTileType)
    {
        // Ocean and Flooding share OceanTileBonus; Normal is worth 0 without logging, while an
        // unlisted type logs an error and also returns 0.
        switch (aTileType)
        {
            case EGridTileType.Normal:
                return 0;

            case EGridTileType.Ocean:
            case EGridTileType.Flooding:
                return OceanTileBonus;

            case EGridTileType.City:
                return CityTileBonus;

            case EGridTileType.Greenery:
                return GreeneryTileBonus;

            case EGridTileType.Capital:
                return CapitalTileBonus;

            case EGridTileType.NaturalPreserve:
                return NaturalPreserveTileBonus;

            case EGridTileType.MiningArea:
                return MiningAreaTileBonus;

            case EGridTileType.CommercialDistrict:
                return CommercialDistrictTileBonus;

            case EGridTileType.NuclearZone:
                return NuclearZoneTileBonus;

            case EGridTileType.IndustrialCenter:
                return IndustrialCenterTileBonus;

            case EGridTileType.EcologicalZone:
                return EcologicalZoneTileBonus;

            case EGridTileType.LavaFlows:
                return LavaFlowsTileBonus;

            case EGridTileType.MoholeArea:
                return MoholeAreaTileBonus;

            case EGridTileType.RestrictedArea:
                return RestrictedAreaTileBonus;

            default:
                Debug.LogError("EGridTileType of type " + aTileType + " is not handled by AIPlayerDynamicValues.GetTilePlacementBonusByTileType");
                return 0;
        }
    }

    // Map tile bonus
    [Header("Tile Bonuses")]
    public float OceanTileBonus;

    /// <summary>
    /// Tile bonuses have no initializer, so each tile type scores 0 in
    /// GetTilePlacementBonusByTileType until set on the asset or raised through
    /// IncrementTilePlacementBonusByTileType.
    /// </summary>
    public float CityTileBonus;
    public float GreeneryTileBonus;
    public float CapitalTileBonus;
    public float NaturalPreserveTileBonus;
    public float MiningAreaTileBonus;
    public float CommercialDistrictTileBonus;
    public float NuclearZoneTileBonus;
    public float IndustrialCenterTileBonus;
    public float EcologicalZoneTileBonus;
    public float LavaFlowsTileBonus;
    public float MoholeAreaTileBonus;
    public float RestrictedAreaTileBonus;

    /// <summary>
    /// Increment the value of a tile placement bonus depending on a tile type by a defined amount
    /// </summary>
    /// <param name="aTileType">Type of tile</param>
    /// <param name="aIncrementAmount">Amount of increase</param>
    public void IncrementTilePlacementBonusByTileType(EGridTileType aTileType, float aIncrementAmount)
    {
        // Mirrors GetTilePlacementBonusByTileType: Flooding also raises OceanTileBonus, which
        // GetStandardProjectValue (Aquifer) and GetBonusValueByType (WaterTile) read as well;
        // Normal and unlisted types are ignored without a log.
        switch (aTileType)
        {
            case EGridTileType.Ocean:
            case EGridTileType.Flooding:
                OceanTileBonus += aIncrementAmount;
                break;

            case EGridTileType.City:
                CityTileBonus += aIncrementAmount;
                break;

            case EGridTileType.Greenery:
                GreeneryTileBonus += aIncrementAmount;
                break;

            case EGridTileType.Capital:
                CapitalTileBonus += aIncrementAmount;
                break;

            case EGridTileType.NaturalPreserve:
                NaturalPreserveTileBonus += aIncrementAmount;
                break;

            case EGridTileType.MiningArea:
                MiningAreaTileBonus += aIncrementAmount;
                break;

            case EGridTileType.CommercialDistrict:
                CommercialDistrictTileBonus += aIncrementAmount;
                break;

            case EGridTileType.NuclearZone:
                NuclearZoneTileBonus += aIncrementAmount;
                break;

            case EGridTileType.IndustrialCenter:
                IndustrialCenterTileBonus += aIncrementAmount;
                break;

            case EGridTileType.EcologicalZone:
                EcologicalZoneTileBonus += aIncrementAmount;
                break;

            case EGridTileType.LavaFlows:
                LavaFlowsTileBonus += aIncrementAmount;
                break;

            case EGridTileType.MoholeArea:
                MoholeAreaTileBonus += aIncrementAmount;
                break;

            case EGridTileType.RestrictedArea:
                RestrictedAreaTileBonus += aIncrementAmount;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Get the value to steal resources of a certain type
    /// </summary>
    /// <param name="aIsProdValue">Is it a production or regular resource</param>
    /// <returns></returns>
    public float GetStealResourceValue(bool aIsProdValue)
    {
        return aIsProdValue ? StealingResourceProductionValue : StealingResourceValue;
    }

    /// <summary>
    /// Return the resource value depending on a resource type
    /// </summary>
    /// <param name="aResourceType">Type of resource</param>
    /// <param name="aIsProdValue">Is it a production or regular resource</param>
    /// <returns>The resource value</returns>
    public float GetResourceValueByType(EResourceType aResourceType, bool aIsProdValue = false)
    {
        // aIsProdValue only matters for the six resources that have a production field: (Plant,
        // true) returns PlantProdResourceValue, 12.3 by default, while (Microbe, true) still
        // returns MicrobeResourceValue. Unlisted types log an error and return 0.
        switch (aResourceType)
        {
            case EResourceType.MegaCredit:
                if (aIsProdValue)
                    return MegaCreditProdResourceValue;
                return MegaCreditResourceValue;

            case EResourceType.Steel:
                if (aIsProdValue)
                    return SteelProdResourceValue;
                return SteelResourceValue;

            case EResourceType.Titanium:
                if (aIsProdValue)
                    return TitaniumProdResourceValue;
                return TitaniumResourceValue;

            case EResourceType.Plant:
                if (aIsProdValue)
                    return PlantProdResourceValue;
                return PlantResourceValue;

            case EResourceType.Energy:
                if (aIsProdValue)
                    return EnergyProdResourceValue;
                return EnergyResourceValue;

            case EResourceType.Heat:
                if (aIsProdValue)
                    return HeatProdResourceValue;
                return HeatResourceValue;

            case EResourceType.Microbe:
                return MicrobeResourceValue;

            case EResourceType.Animal:
                return AnimalResourceValue;

            case EResourceType.Fighter:
                return FighterResourceValue;

            case EResourceType.Science:
                return ScienceResourceValue;

            default:
                Debug.LogError("Resource of type " + aResourceType + " is not handled by GetResourceValueByType.");
                return 0;
        }
    }

    /// <summary>
    /// Increment the value of a resource depending on a resource type by a defined amount
    /// </summary>
    /// <param name="aResourceType">Type of resource</param>
    /// <param name="aIsProdValue">Is it a production or regular resource</param>
    /// <param name="aIncrementAmount">Amount of increase</param>
    public void IncrementResourceValue(EResourceType aResourceType, bool aIsProdValue, float aIncrementAmount)
    {
        // Writes the same field GetResourceValueByType reads for that pair; PlantResourceValue,
        // SteelResourceValue, TitaniumResourceValue and HeatProdResourceValue are also returned by
        // GetBonusValueByType, so raising them here changes placement-bonus values too. Unlisted
        // types are ignored silently.
        switch (aResourceType)
        {
            case EResourceType.MegaCredit:
                if (aIsProdValue)
                    MegaCreditProdResourceValue += aIncrementAmount;
                else
                    MegaCreditResourceValue += aIncrementAmount;
                break;

            case EResourceType.Steel:
                if (aIsProdValue)
                {
                    SteelProdResourceValue += aIncrementAmount;
                }
                else
                {
                    SteelResourceValue += aIncrementAmount;
                }
                break;

            case EResourceType.Titanium:
                if (aIsProdValue)
                    TitaniumProdResourceValue += aIncrementAmount;
                else
                    TitaniumResourceValue += aIncrementAmount;
                break;

            case EResourceType.Plant:
                if (aIsProdValue)
                    PlantProdResourceValue += aIncrementAmount;
                else
                    PlantResourceValue += aIncrementAmount;
                break;

            case EResourceType.Energy:
                if (aIsProdValue)
                    EnergyProdResourceValue += aIncrementAmount;
                else
                    EnergyResourceValue += aIncrementAmount;
                break;

            case EResourceType.Heat:
                if (aIsProdValue)
                    HeatProdResourceValue += aIncrementAmount;
                else
                    HeatResourceValue += aIncrementAmount;
                break;

            case EResourceType.Microbe:
                MicrobeResourceValue += aIncrementAmount;
                break;

            case EResourceType.Animal:
                AnimalResourceValue += aIncrementAmount;
                break;

            case EResourceType.Fighter:
                FighterResourceValue += aIncrementAmount;
                break;

            case EResourceType.Science:
                ScienceResourceValue += aIncrementAmount;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Return the discount value depending on a tag type
    /// </summary>
    /// <param name="aTagType">Type of tag</param>
    /// <param name="aIsProdValue">Is it a production tag or regular</param>
    /// <returns>The discount value</returns>
    public float GetResourceDiscountValueByTagType(ETagType aTagType = ETagType.None, bool aIsProdValue = false)
    {
        // Tags without a discount field, such as City, Jovian or Power, reach the default, log an
        // error and return 0; None stands for the discount on all cards.
        switch (aTagType)
        {
            case ETagType.Animal:
                return DiscountAnimalTag;

            case ETagType.Building:
                return DiscountBuildingTag;

            case ETagType.Earth:
                return DiscountEarthTag;

            case ETagType.Event:
                return DiscountEventTag;

            case ETagType.Microbe:
                return DiscountMicrobeTag;

            case ETagType.Plant:
                return DiscountPlantTag;

            case ETagType.Science:
                return DiscountScienceTag;

            case ETagType.Space:
                return DiscountSpaceTag;

            case ETagType.None:
                return DiscountAllCards;

            default:
                Debug.LogError("Tag of type " + aTagType + " is not handled by PlayerDynamicValues.GetResourceDiscountValueByTagType.");
                return 0;
        }
    }

    /// <summary>
    /// Return the value of a standard project
    /// </summary>
    /// <param name="aStandardProjectType">Type of standard project</param>
    /// <returns>The standard project value</returns>
    public float GetStandardProjectValue(EStandardProject aStandardProjectType)
    {
        // Each project is valued through an existing weight rather than its own field: PowerPlant
        // by energy production, Asteroid by the temperature bonus (0 once temperature is maxed),
        // Aquifer by OceanTileBonus, Greenery and City by GreeneryValue and CityValue.
        switch (aStandardProjectType)
        {
            case EStandardProject.SellPatents:
                return SellPatentCardValue;

            case EStandardProject.PowerPlant:
                return EnergyProdResourceValue;

            case EStandardProject.Asteroid:
                return GetGlobalParameterBonus(EGlobalParameter.TemperatureLevel);

            case EStandardProject.Aquifer:
                return OceanTileBonus;

            case EStandardProject.Greenery:
                return GreeneryValue;

            case EStandardProject.City:
                return CityValue;

            default:
                Debug.LogError("Standard project of type " + aStandardProjectType + " is not supported in AIPlayerDynamicValues");
                return 0;
        }
    }

    /// <summary>
    /// Return the global parameter bonus value depending on a global parameter
    /// </summary>
    /// <param name="aGlobalParameterType">Type of global parameter</param>
    /// <returns>The global parameter bonus</returns>
    public float GetGlobalParameterBonus(EGlobalParameter aGlobalParameterType)
    {
        // Each case asks the running game whether the parameter is at its maximum and returns 0
        // then, so a maxed parameter adds no value; otherwise the configured bonus, e.g. 0.75 for
        // oxygen by default.
        switch (aGlobalParameterType)
        {
            case EGlobalParameter.TemperatureLevel:
                if (GameManager.Instance.Game.GameData.GetGlobalParameterData(EGlobalParameter.TemperatureLevel).HasReachedMaxValue())
                    return 0;
                return IncreaseTemperatureBonus;

            case EGlobalParameter.OxygenLevel:
                if (GameManager.Instance.Game.GameData.GetGlobalParameterData(EGlobalParameter.OxygenLevel).HasReachedMaxValue())
                    return 0;
                return IncreaseOxygenBonus;

            case EGlobalParameter.OceanLevel:
                if (GameManager.Instance.Game.GameData.GetGlobalParameterData(EGlobalParameter.OceanLevel).HasReachedMaxValue())
                    return 0;
                return IncreaseOceanLevelBonus;

            default:
                Debug.LogError("Global parameter bonus of type " + aGlobalParameterType + " is not supported in AIPlayerDynamicValues");
                return 0;
        }
    }

    /// <summary>
    /// Return the bonus value depending on a bonus type
    /// </summary>
    /// <param name="aPlacementBonuses">Type of bonus</param>
    /// <returns>The bonus value</returns>
    public float GetBonusValueByType(EBonusType aPlacementBonuses)
    {
        // Matched cases return from inside the switch; anything unmatched falls through to the
        // error log after it and returns 0. Temperature here is IncreaseTemperatureBonus without
        // the maximum check that GetGlobalParameterBonus applies.
        switch (aPlacementBonuses)
        {
            case EBonusType.Card:
                return FreeCardValue;

            case EBonusType.HeatProduction:
                return HeatProdResourceValue;

            case EBonusType.Plant:
                return PlantResourceValue;

            case EBonusType.Steel:
                return SteelResourceValue;

            case EBonusType.Temperature:
                return IncreaseTemperatureBonus;

            case EBonusType.Titanium:
                return TitaniumResourceValue;

            case EBonusType.WaterTile:
                return OceanTileBonus; ;
        }

        Debug.LogError("Bonus of type " + aPlacementBonuses + " is not supported in AIPlayerDynamicValues");
        return 0;
    }

    /// <summary>
    /// Increment the value of a bonus depending on a bonus type by a defined amount
    /// </summary>
    /// <param name="aPlacementBonuses">Type of bonus</param>
    /// <param name="aIncrementValue">Amount of increase</param>
    public void IncrementBonusValue(EBonusType aPlacementBonuses, float aIncrementValue)
    {
        // Targets the same fields GetBonusValueByType reads, so each pair stays consistent; adding
        // 1 for Plant with defaults makes both the Plant bonus and GetResourceValueByType(Plant)
        // 3.2.
        switch (aPlacementBonuses)
        {
            case EBonusType.Card:
                FreeCardValue += aIncrementValue;
                break;

            case EBonusType.HeatProduction:
                HeatProdResourceValue += aIncrementValue;
                break;

            case EBonusType.Plant:
                PlantResourceValue += aIncrementValue;
                break;

            case EBonusType.Steel:
                SteelResourceValue += aIncrementValue;
                break;

            case EBonusType.Temperature:
                IncreaseTemperatureBonus += aIncrementValue;
                break;

            case EBonusType.Titanium:
                TitaniumResourceValue += aIncrementValue;
                break;

            case EBonusType.WaterTile:
                OceanTileBonus += aIncrementValue;
                break;

            default:
                Debug.LogError("Bonus of type " + aPlacementBonuses + " is not supported in AIPlayerDynamicValues");
                break;
        }
    }

    /// <summary>
    /// Return the value of all bonuses
    /// </summary>
    /// <param name="aPlacementBonuses"></param>
    /// <returns>The value of all bonuses</returns>
    public float GetBonusValuesByType(List<EBonusType> aPlacementBonuses)
    {
        // Sums GetBonusValueByType over the list, counting duplicates each time; an empty list
        // gives 0. With defaults [Plant, Plant, Steel] gives 2.2 + 2.2 + 1.5 = 5.9.
        float value = 0;

        for (int i = 0; i < aPlacementBonuses.Count; i++)
        {
            value += GetBonusValueByType(aPlacementBonuses[i]);
        }
        return value;
    }

    /// <summary>
    /// Return the value of a bonus depending on a tag type
    /// </summary>
    /// <param name="aTagType"></param>
    /// <returns>The bonus value</returns>
    public float GetBonusByTagType(ETagType aTagType)
    {
        // Unlike the discount lookup, unmatched tags such as None return 0 without logging.
        switch (aTagType)
        {
            case ETagType.Animal:
                return AnimalTagBonus;

            case ETagType.Building:
                return BuildingTagBonus;

            case ETagType.City:
                return CityTagBonus;

            case ETagType.Earth:
                return EarthTagBonus;

            case ETagType.Event:
                return EventTagBonus;

            case ETagType.Jovian:
                return JovianTagBonus;

            case ETagType.Microbe:
                return MicrobeTagBonus;

            case ETagType.Plant:
                return PlantTagBonus;

            case ETagType.Power:
                return PowerTagBonus;

            case ETagType.Science:
                return ScienceTagBonus;

            case ETagType.Space:
                return SpaceTagBonus;

            default:
                return 0;
        }
    }

    /// <summary>
    /// Increment the value of a bonus depending on a tag type by a defined amount
    /// </summary>
    /// <param name="aTagType"></param>
    /// <param name="aIncrementValue"></param>
    public void IncrementTagBonusValue(ETagType aTagType, float aIncrementValue)
    {
        // Writes the field GetBonusByTagType reads for the same tag; tags not listed are ignored.
        switch (aTagType)
        {
            case ETagType.Animal:
                AnimalTagBonus += aIncrementValue;
                break;

            case ETagType.Building:
                BuildingTagBonus += aIncrementValue;
                break;

            case ETagType.City:
                CityTagBonus += aIncrementValue;
                break;

            case ETagType.Earth:
                EarthTagBonus += aIncrementValue;
                break;

            case ETagType.Event:
                EventTagBonus += aIncrementValue;
                break;

            case ETagType.Jovian:
                JovianTagBonus += aIncrementValue;
                break;

            case ETagType.Microbe:
                MicrobeTagBonus += aIncrementValue;
                break;

            case ETagType.Plant:
                PlantTagBonus += aIncrementValue;
                break;

            case ETagType.Power:
                PowerTagBonus += aIncrementValue;
                break;

            case ETagType.Science:
                ScienceTagBonus += aIncrementValue;
                break;

            case ETagType.Space:
                SpaceTagBonus += aIncrementValue;
                break;
        }
    }
}
