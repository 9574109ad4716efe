/*
 * Connects the generic purchased-achievements HUD strip to milestones. It supplies the milestone
 * display data, subscribes to MilestonePlayerAction purchases, and reads current ownership from
 * MilestonesData.
 */
using System.Collections.Generic;
using System.Linq;
using LorvaTor;


public class HUD_PurchasedMilestones : HUD_PurchasedAchievements<EMilestoneType>
{
    //============================================================================================
    // IMPLEMENTATION FUNCTIONS
    //============================================================================================

    protected override IEnumerable<TM_AchievementDataInfo_UI<EMilestoneType>> GetAchievementDataSet()
    {
        // Entries that are not milestone-typed UI info are filtered out. Because the query is
        // deferred, it is evaluated again on every lookup.
        return GameManager.Instance.DataSet.AchievementsDataInfoUI.MilestoneDataInfo.OfType<TM_AchievementDataInfo_UI<EMilestoneType>>();
    }

    protected override void AttachListener()
    {
        MilestonePlayerAction.OnAchievementPurchased += OnAchievementPurchased;
    }


    protected override void DetachListener()
    {
        // Mirrors the subscription in AttachListener with the same method group, so a destroyed
        // component is no longer invoked.
        MilestonePlayerAction.OnAchievementPurchased -= OnAchievementPurchased;
    }


    protected override Eppy.Tuple<EMilestoneType, int>[] GetAchievementsData()
    {
        return GameManager.Instance.Game.GameData.MilestonesData.GetAchievements();
    }
}
