/*
 * Shows the reminder while the achievement linked to the assigned tutorial is not yet activated; a
 * tutorial with no linked achievement shows none.
 */
using LorvaTor;
using LorvaTor.AchievementModule;
using LorvaTor.TutorialModule;

public class HUDTutorialReminder : HUDReminder
{
    [UnityEngine.SerializeField]
    private Tutorial m_Tutorial;

    protected override bool HasReminder()
    {
        EAchievementList achievement;
        if (!AchievementManager.Instance.TryGetAssociatedAchievementID(m_Tutorial, out achievement))
        {
            return false;
        }

        return !AchievementManager.Instance.IsAchievementActivated(achievement);
    }
}
