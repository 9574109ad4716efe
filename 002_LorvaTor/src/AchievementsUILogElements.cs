/*
 * Shows a single achievement icon. The Image is hidden on Awake and stays hidden until
 * ShowAchievementUI activates it. That method casts the int type to the award or milestone enum
 * for the given category, and ShowAward or ShowMilestone then assigns the matching sprite set in
 * the inspector. Only the one Image's sprite is ever swapped, so a later call replaces the icon
 * shown by an earlier one.
 */
using UnityEngine;
using UnityEngine.UI;


public class AchievementsUILogElements : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [Header("References")]

    [SerializeField]
    private Image AchievementImage;

    [Header("Awards")]
    [SerializeField]
    private Sprite LandlordAwardSprite;
    [SerializeField]
    private Sprite BankerAwardSprite;
    [SerializeField]
    private Sprite ScientistAwardSprite;
    [SerializeField]
    private Sprite ThermalistAwardSprite;
    [SerializeField]
    private Sprite MinerAwardSprite;

    [Header("Milestones")]
    [SerializeField]
    private Sprite BuilderMilestoneSprite;
    [SerializeField]
    private Sprite GardenerMilestoneSprite;
    [SerializeField]
    private Sprite MayorMilestoneSprite;
    [SerializeField]
    private Sprite PlannerMilestoneSprite;
    [SerializeField]
    private Sprite TerraformerMilestoneSprite;


    //============================================================================================
    // PUBLIC FUNCTIONS
    //============================================================================================

    public void Awake()
    {
        // The icon starts hidden so it only appears once ShowAchievementUI runs; nothing in this
        // class hides it again afterwards.
        this.AchievementImage.gameObject.SetActive(false);
    }


    /// <summary>
    /// Activate and load in the GameObject that displays the achievement the player purchased.
    /// </summary>
    /// <param name="aCategory"></param>
    /// <param name="aAchievementType"></param>
    public void ShowAchievementUI(EAchievementCategory aCategory, int aAchievementType)
    {
        // Activate the object to show the icon.
        this.AchievementImage.gameObject.SetActive(true);

        // For a category other than Award or Milestone, the image is still activated but keeps
        // whatever sprite it already had.
        switch (aCategory)
        {
            case EAchievementCategory.Award:
                {
                    // The int is reinterpreted by value, so the same number names an award here
                    // and a milestone below; callers must pass a value from the enum that matches
                    // aCategory.
                    this.ShowAward((EAwardType)aAchievementType);
                }
                break;
            case EAchievementCategory.Milestone:
                {
                    this.ShowMilestone((EMilestoneType)aAchievementType);
                }
                break;
        }
    }


    //============================================================================================
    // PRIVATE FUNCTIONS
    //============================================================================================
    private void ShowAward(EAwardType aAwardType)
    {
        // An award value with no case below leaves the previously assigned sprite on the image.
        switch (aAwardType)
        {
            case EAwardType.Landlord: this.AchievementImage.sprite = this.LandlordAwardSprite; break;
            case EAwardType.Banker: this.AchievementImage.sprite = this.BankerAwardSprite; break;
            case EAwardType.Scientist: this.AchievementImage.sprite = this.ScientistAwardSprite; break;
            case EAwardType.Thermalist: this.AchievementImage.sprite = this.ThermalistAwardSprite; break;
            case EAwardType.Miner: this.AchievementImage.sprite = this.MinerAwardSprite; break;
        }
    }


    private void ShowMilestone(EMilestoneType aMilestoneType)
    {
        // As with awards, an unlisted milestone value leaves the earlier sprite in place.
        switch (aMilestoneType)
        {
            case EMilestoneType.Builder: this.AchievementImage.sprite = this.BuilderMilestoneSprite; break;
            case EMilestoneType.Gardener: this.AchievementImage.sprite = this.GardenerMilestoneSprite; break;
            case EMilestoneType.Mayor: this.AchievementImage.sprite = this.MayorMilestoneSprite; break;
            case EMilestoneType.Planner: this.AchievementImage.sprite = this.PlannerMilestoneSprite; break;
            case EMilestoneType.Terraformer: this.AchievementImage.sprite = this.TerraformerMilestoneSprite; break;
        }
    }
}
