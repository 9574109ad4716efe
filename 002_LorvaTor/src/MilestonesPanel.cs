/*
 * Milestones variant of the achievement panel: it reports the purchased milestone count and, after
 * the base show logic, fills the reward label whenever the panel is shown.
 */
using UnityEngine;
using TMPro;

public class MilestonesPanel : AchievementPanelBase
{
    [Header("Sub Header")]
    [SerializeField]
    private TextMeshProUGUI m_RewardAmountText;

    protected override int GetPurchasedAmount()
    {
        return GameManager.Instance.Game.GameData.MilestonesData.PurchasedAchievements;
    }

    public override void ShowPanel(bool aValue)
    {
        base.ShowPanel(aValue);

        if (aValue)
        {
            UpdateRewardAmount();
        }
    }

    private void UpdateRewardAmount()
    {
        m_RewardAmountText.text = GameManager.Instance.DataSet.AchievementsDataInfo.MilestoneScoreValue.ToString();
    }
}
