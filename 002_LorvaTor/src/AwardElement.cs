/*
 * Supplies award data to the achievement element base: the award action type, its enum as element
 * type, the awards list, the purchased count and the award cost list from the data set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Eppy;

public class AwardElement : AchievementElementBase
{
    [Header("Element Type")]
    [SerializeField]
    private EAwardType AwardType;

    protected override EActionType GetActionType()
    {
        return EActionType.Award;
    }

    protected override int GetElementType()
    {
        return (int)AwardType;
    }

    /// <summary>
    /// Drops null entries and casts each first item to int, so the base gets one Tuple&lt;int,
    /// int&gt; shape.
    /// </summary>
    protected override IEnumerable<Tuple<int, int>> GetAchievements()
    {
        var achievements = GameManager.Instance.Game.GameData.AwardsData.GetAchievements()
            .Where(achievement => achievement != null)
            .Select(achievement => new Tuple<int, int>((int)achievement.Item1, achievement.Item2));

        return achievements;
    }

    protected override int GetPurchasedAmount()
    {
        return GameManager.Instance.Game.GameData.AwardsData.PurchasedAchievements;
    }

    protected override List<int> GetCostList()
    {
        return GameManager.Instance.DataSet.AchievementsDataInfo.AwardCosts;
    }

    protected override int GetPurchasedAchievement()
    {
        return GameManager.Instance.Game.GameData.AwardsData.PurchasedAchievements;
    }

    /// <summary>
    /// True while at least one award can still be bought.
    /// </summary>
    protected override bool HasAvailableAchievements()
    {
        return GameManager.Instance.Game.GameData.AwardsData.AvailableNumberOfAchievements() > 0;
    }
}
