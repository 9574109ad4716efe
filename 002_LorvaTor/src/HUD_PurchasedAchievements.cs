using System.Collections.Generic;
using System.Linq;
using Eppy;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Base for a row of purchased-achievement images; subclasses supply the data set, the saved
/// purchases and the purchase event. Slots fill in order, one per shown achievement.
/// </summary>
public abstract class HUD_PurchasedAchievements<T> : MonoBehaviour
    where T : struct
{
    //============================================================================================
    // FIELDS
    //============================================================================================

    // The set of prefab images we have for displaying achievements.
    public List<Image> AchievementsPurchased;

    // The set of achievemens we'll be able to find.
    private IEnumerable<TM_AchievementDataInfo_UI<T>> achievementDataSet = null;

    // The index we'll use in the event we want to show an achievement we're currently managing.
    private int AchievementsPurchasedIndex;


    protected abstract IEnumerable<TM_AchievementDataInfo_UI<T>> GetAchievementDataSet();
    protected abstract void AttachListener();
    protected abstract void DetachListener();
    protected abstract Tuple<T, int>[] GetAchievementsData();


    /// <summary>
    /// The data set is fetched before the listener is attached so a purchase event never finds it
    /// null.
    /// </summary>
    private void Awake()
    {
        achievementDataSet = GetAchievementDataSet();
        AttachListener();
    }


    private void OnDestroy()
    {
        DetachListener();
    }


    /// <summary>
    /// Rebuilds the row from game data; the slot counter restarts at zero, so slots are filled from
    /// the first one again.
    /// </summary>
    public void ResetAchievementsFromGameData()
    {
        Tuple<T, int>[] achievementsPurchased = GetAchievementsData();
        AchievementsPurchasedIndex = 0;

        // The index to manage the prefabs with.
        int prefabIndex = 0;
        foreach (Tuple<T, int> achievement in achievementsPurchased)
        {
            // A null entry marks an unpurchased slot and hides the image at the same position.
            if (achievement != null)
            {
                // First find the matching award that was purchased.
                TM_AchievementDataInfo_UI<T> achievementDataInfo = achievementDataSet.FirstOrDefault(x => x.Value.Equals(achievement.Item1));
                // An entry with no matching UI data neither shows nor hides anything, leaving that
                // slot as it was.
                if (achievementDataInfo != null)
                {
                    // Show it!
                    ShowAchievementSprite(achievementDataInfo.Sprite, achievement.Item2);
                    prefabIndex++;
                }
            }
            else
            {
                // We need to turn off this prefab.
                AchievementsPurchased[prefabIndex].gameObject.SetActive(false);
                prefabIndex++;
            }
        }
    }


    /// <summary>
    /// Assumes the type exists in the data set; a missing entry makes the sprite lookup throw.
    /// </summary>
    protected void OnAchievementPurchased(T aType, int aPlayerId)
    {
        // Find the data for this awardType.
        TM_AchievementDataInfo_UI<T> achievementDataInfo = achievementDataSet.FirstOrDefault(x => x.Value.Equals(aType));
        // Show it!
        ShowAchievementSprite(achievementDataInfo.Sprite, aPlayerId);
    }


    /// <summary>
    /// Each call takes the next slot, so more purchases than images in AchievementsPurchased throws
    /// out of range.
    /// </summary>
    protected void ShowAchievementSprite(Sprite sprite, int aPlayerId)
    {
        // Show the UI element that displays this award.
        Image achievementImage = AchievementsPurchased[AchievementsPurchasedIndex];

        // Set the sprite for the prefab.
        achievementImage.sprite = sprite;

        // Finally, display it!
        achievementImage.gameObject.SetActive(true);

        // Prep for the next prefab.
        AchievementsPurchasedIndex++;
    }
}
