/*
 * Awards variant of the achievement panel. It reports how many awards were bought and, each time
 * it is shown, fills the first and second place reward labels from the data set after the base
 * show logic runs.
 */
using UnityEngine;
using TMPro;

public class AwardsPanel : AchievementPanelBase
{
    [Header("Sub Header")]
    [SerializeField]
    private TextMeshProUGUI m_FirstPlaceRewardAmountText;
    [SerializeField]
    private TextMeshProUGUI m_SecondPlaceRewardAmountText;

    protected override int GetPurchasedAmount()
    {
        return GameManager.Instance.Game.GameData.AwardsData.PurchasedAchievements;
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
        m_FirstPlaceRewardAmountText.text = GameManager.Instance.DataSet.AchievementsDataInfo.FirstAwardScoreValue.ToString();
        m_SecondPlaceRewardAmountText.text = GameManager.Instance.DataSet.AchievementsDataInfo.SecondAwardScoreValue.ToString();
    }
}
