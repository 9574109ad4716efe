/*
 * Gathers, in one ScriptableObject asset, the references to the game's sub-datasets (board, cards,
 * corporations, AI, UI resources, variants, state machine). It also holds the scalar start-of-game
 * rules, the three global parameter definitions and the per-resource production floors. Code reads
 * these values rather than changing them. The one method maps a global parameter enum value to its
 * matching TM_GlobalResourceData field, so callers can handle ocean, temperature and oxygen
 * through a single path.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

public class TM_GameDataSet : ScriptableObject
{
    public HexagonalGridDataSet            BoardDataSet;
    public TM_InitializationDataSet        InitializationDataSet;
    public TM_CardDataSet                  CardDataSet;
    public TM_CorporationDataSet           CorporationDataSet;
    public ColorBank                       ColorBank;

    public ScreenResourceDataSet            ScreenResourceDataSet;
    public CardResourceDataSet              CardResourceDataSet;
    public HUDAnimationDataSet              HUDAnimationDataSet;

    public TM_CustomSetupData               VerticalSliceSetupDataSet;

    public AIDataSet                        AIDataSet;
    
    public GameVariantDataSet               GameVariantDataSet;
    
    public StateMachineDataSet              StateMachineDataSet;
    
    public TM_AchievementDataSet_UI         AchievementsDataInfoUI;
    
    public int                              InitialTerraformingRating;
    public int                              MaxNbActionPerTurn;
    public int                              InitialGenerationLevel;
    [Tooltip("Number of M€ earned when placing a tile near Water.")]
    public int                              MCreditEarnedPerAdjacentWaterTile;

    public TM_GlobalResourceData                OceanData;
    public TM_GlobalResourceData                TemperatureData;
    public TM_GlobalResourceData                OxygenData;

    /// <summary>
    /// These three serializable containers are built inline, so a newly created asset starts with
    /// empty, non-null sets instead of null references.
    /// </summary>
    public TM_StandardProjectDataSet StandardProjectDataSet = new TM_StandardProjectDataSet();
    public TM_ConversionDataSet      ConversionDataSet      = new TM_ConversionDataSet();
    public TM_AchievementDataInfo    AchievementsDataInfo   = new TM_AchievementDataInfo();

    /// <summary>
    /// Default production floors: each of the six listed resources starts with a production minimum
    /// of 0, so production for these resources is bounded below by zero unless the asset overrides
    /// it.
    /// </summary>
    public List<TM_PlayerResourceLimit>         ProductionLimits = new List<TM_PlayerResourceLimit>()
                                                {
                                                        new TM_PlayerResourceLimit()
                                                        {
                                                                Resource        = EResourceType.MegaCredit,
                                                                ProductionMin   = 0,
                                                        },
                                                        new TM_PlayerResourceLimit()
                                                        {
                                                                Resource        = EResourceType.Steel,
                                                                ProductionMin   = 0,
                                                        },

                                                        new TM_PlayerResourceLimit()
                                                        {
                                                                Resource        = EResourceType.Titanium,
                                                                ProductionMin   = 0,
                                                        },

                                                        new TM_PlayerResourceLimit()
                                                        {
                                                                Resource        = EResourceType.Plant,
                                                                ProductionMin   = 0,
                                                        },

                                                        new TM_PlayerResourceLimit()
                                                        {
                                                                Resource        = EResourceType.Energy,
                                                                ProductionMin   = 0,
                                                        },

                                                        new TM_PlayerResourceLimit()
                                                        {
                                                                Resource        = EResourceType.Heat,
                                                                ProductionMin   = 0,
                                                        },

                                                };

    /// <summary>
    /// Picks one of the three definition fields from the enum value. Any other value logs an error
    /// and falls through to return null, so a caller passing an unhandled type must cope with a
    /// null result.
    /// </summary>
    public TM_GlobalResourceData GetGlobalResourceDataByGlobalParameterType(EGlobalParameter aGlobalParameterType)
    {
        switch (aGlobalParameterType)
        {
            case EGlobalParameter.OceanLevel:
                return OceanData;
            case EGlobalParameter.TemperatureLevel:
                return TemperatureData;
            case EGlobalParameter.OxygenLevel:
                return OxygenData;
            default:
                Debug.LogError("Global parameter of type");
                break;
        }

        return null;
    }
}
