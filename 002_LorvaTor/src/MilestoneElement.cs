/*
 * Milestone variant of the achievement element. It supplies the milestone action type, its enum as
 * element type, the milestone achievements, the purchased count and the costs. On every refresh it
 * also writes this milestone's requirement value to RequirementText.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Eppy;

public class MilestoneElement : AchievementElementBase
{
    [Header("Element Type")]
    [SerializeField]
    private EMilestoneType MilestoneType;

    [Header("Requirement Text")]
    [SerializeField]
    private TMPro.TextMeshProUGUI RequirementText;

    protected override EActionType GetActionType()
    {
        return EActionType.Milestone;
    }

    protected override int GetElementType()
    {
        return (int)MilestoneType;
    }

    protected override IEnumerable<Tuple<int, int>> GetAchievements()
    {
        // Drops null entries and casts each first item to int to match the shared Tuple<int, int>
        // form.
        var achievements = GameManager.Instance.Game.GameData.MilestonesData.GetAchievements()
            .Where(achievement => achievement != null)
            .Select(achievement => new Tuple<int, int>((int)achievement.Item1, achievement.Item2));

        return achievements;
    }

    protected override int GetPurchasedAmount()
    {
        return GameManager.Instance.Game.GameData.MilestonesData.PurchasedAchievements;
    }

    protected override List<int> GetCostList()
    {
        return GameManager.Instance.DataSet.AchievementsDataInfo.MilestoneCosts;
    }

    protected override int GetPurchasedAchievement()
    {
        return GameManager.Instance.Game.GameData.MilestonesData.PurchasedAchievements;
    }

    protected override bool HasAvailableAchievements()
    {
        return GameManager.Instance.Game.GameData.MilestonesData.AvailableNumberOfAchievements() > 0;
    }

    public override void UpdateElement()
    {
        // The base refresh runs before the requirement text is filled.
        base.UpdateElement();
        UpdateRequirements();
    }

    private void UpdateRequirements()
    {
        // Expects a requirement entry for this MilestoneType in the data set; the first match is
        // used.
        TM_MilestoneRequirement requirement = GameManager.Instance.DataSet.AchievementsDataInfo.MilestonesRequirements.Find(r => r.MilestoneType == MilestoneType);
        RequirementText.text = requirement.RequirementValue.ToString();
    }
}
