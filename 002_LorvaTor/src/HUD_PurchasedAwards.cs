/*
 * Connects the generic purchased-achievements HUD strip to awards. The base class calls these
 * overrides: the data set and listener hookup in Awake, the unhook in OnDestroy, and
 * GetAchievementsData in ResetAchievementsFromGameData.
 */
using System.Collections.Generic;
using System.Linq;
using LorvaTor;


public class HUD_PurchasedAwards : HUD_PurchasedAchievements<EAwardType>
{
    //============================================================================================
    // IMPLEMENTATION FUNCTIONS
    //============================================================================================

    protected override IEnumerable<TM_AchievementDataInfo_UI<EAwardType>> GetAchievementDataSet()
    {
        // OfType drops entries of any other type. The query is deferred, so it is re-run each time
        // the base class searches it with FirstOrDefault.
        return GameManager.Instance.DataSet.AchievementsDataInfoUI.AwardDataInfo.OfType<TM_AchievementDataInfo_UI<EAwardType>>();
    }


    protected override void AttachListener()
    {
        AwardPlayerAction.OnAchievementPurchased += OnAchievementPurchased;
    }


    protected override void DetachListener()
    {
        // Removes the same method group that AttachListener added, so the event no longer calls
        // back into this component once it is destroyed.
        AwardPlayerAction.OnAchievementPurchased -= OnAchievementPurchased;
    }


    protected override Eppy.Tuple<EAwardType, int>[] GetAchievementsData()
    {
        return GameManager.Instance.Game.GameData.AwardsData.GetAchievements();
    }
}
