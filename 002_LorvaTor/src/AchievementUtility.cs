/*
 * Maps each milestone and award enum value to a localization key and returns its translated title
 * through LocalizationInterface. It also returns fixed keys for the milestone and award log
 * labels. Lookups use the dictionary indexer, so an enum value missing from its five-entry table
 * throws KeyNotFoundException instead of falling back to a default text.
 */
using LorvaTor.Localization;

using UnityEngine;
using System.Collections.Generic;

public static class AchievementUtility
{
    #region Strings Translation
    private static Dictionary<EMilestoneType, string> MilestoneNames_LocalizationKeys = new Dictionary<EMilestoneType, string>()
    {
        { EMilestoneType.Terraformer, "Board/ms_terraformer_title" },
        { EMilestoneType.Mayor, "Board/ms_mayor_title" },
        { EMilestoneType.Gardener, "Board/ms_gardener_title" },
        { EMilestoneType.Builder, "Board/ms_builder_title" },
        { EMilestoneType.Planner, "Board/ms_planner_title" }
    };

    private static Dictionary<EAwardType, string> AwardNames_LocalizationKeys = new Dictionary<EAwardType, string>()
    {
        { EAwardType.Landlord, "Board/award_landlord_title" },
        { EAwardType.Banker, "Board/award_banker_title" },
        { EAwardType.Scientist, "Board/award_scientist_title" },
        { EAwardType.Thermalist, "Board/award_thermalist_title" },
        { EAwardType.Miner, "Board/award_miner_title" }
    };

    public static string GetMilestoneLocalizedName(EMilestoneType eMilestoneType)
    {
        return LocalizationInterface.GetLocalizedText(MilestoneNames_LocalizationKeys[eMilestoneType]);
    }

    public static string GetAwardLocalizedName(EAwardType aAwardType)
    {
        return LocalizationInterface.GetLocalizedText(AwardNames_LocalizationKeys[aAwardType]);
    }

    /// <summary>
    /// Returns the generic log label for milestones, which does not depend on any particular enum
    /// value.
    /// </summary>
    public static string GetMilestoneLogLocalizedName()
    {
        return LocalizationInterface.GetLocalizedText("Log/Milestone");
    }

    public static string GetAwardLogLocalizedName()
    {
        return LocalizationInterface.GetLocalizedText("Log/Award");
    }
    #endregion
}
