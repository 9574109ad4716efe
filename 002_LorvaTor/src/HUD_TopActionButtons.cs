using System.Collections.Generic;
using LorvaTor;
using LorvaTor.ScreenModule;
using UnityEngine;


/// <summary>
/// Container class for the top row of action buttons, as well as the method to handle all of their click functionality.
/// </summary>
public class HUD_TopActionButtons : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================
    [SerializeField]
    private List<HUD_TopActionButton> ActionButtons;

    [SerializeField]
    private HUD_PurchasedMilestones PurchasedMilestoneAchievements;
    [SerializeField]
    private HUD_PurchasedAwards PurchasedAwardAchievements;

    //============================================================================================
    // PUBLIC FUNCTIONS
    //============================================================================================

    public void Start()
    {
        // special case for the solo Version
        if (GameManager.Instance.Game.GameInfo.GameVariantInfo.VariantType == EGameVariant.SoloMode)
        {
            // Iterates backwards so RemoveAt does not skip the next element.
            for (int i = ActionButtons.Count - 1; i >= 0; i--)
            {
                if (ActionButtons[i].GetActionType() != EActionType.StandardProject)
                {
                    ActionButtons[i].gameObject.SetActive(false);
                    // Removed buttons are left out of later enable, select and hide calls.
                    ActionButtons.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Enables or disables all the buttons at once. Used to allow/disallow players to click the top action buttons.
    /// </summary>
    /// <param name="aActive"></param>
    public void EnableButtons(bool aActive)
    {
        foreach (HUD_TopActionButton button in this.ActionButtons)
        {
            button.EnableButton(aActive);
        }
    }


    /// <summary>
    /// When a game flow state handler is exiting, it may show something on the screen, and as such the action buttons 
    /// could still be showing a selected state, despite being set as inactive. This method makes sure that when the 
    /// player re-enters the game flow state and we activate the buttons, they'll have no initial selected state.
    /// </summary>
    public void DisableSelectedStateAllButtons()
    {
        foreach (HUD_TopActionButton button in this.ActionButtons)
        {
            button.EnableSelectedState(false);
        }
    }


    /// <summary>
    /// Callback for when any top action buttons is clicked on. Only one popup can be open at a time, and associated 
    /// popups with the buttons means this function must handle a lot of the early work to instantiation decisions.
    /// </summary>
    /// <param name="aActionType"></param>
    public void OnClick(EActionType aActionType)
    {
        // An open action popup is switched to the new action instead of a second one being opened.
        if (ScreenManager.Instance.IsScreenShown(EScreen.ActionPopup))
        {
            ActionPopup screen = ScreenManager.Instance.GetScreen(EScreen.ActionPopup) as ActionPopup;
            screen.ActivatePopup(aActionType);
        }
        else
        {
            GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(
                EScreen.ActionPopup, string.Empty, aActionType, new List<EHudScreenElements>()
                {
                    EHudScreenElements.ActionButtons, EHudScreenElements.PlayerTray
                }
            );
        }

        // Only the clicked action's button ends up selected; all others are cleared.
        foreach (HUD_TopActionButton thisButton in this.ActionButtons)
        {
            thisButton.EnableSelectedState(thisButton.GetActionType() == aActionType);
        }
    }


    /// <summary>
    /// Turn off the award/milestone action buttons. Used when Terraforming has been won, if the game continues. We
    /// won't need these buttons at that point.
    /// </summary>
    public void HideAwardsAndMilestoneButtons()
    {
        foreach (HUD_TopActionButton actionButton in this.ActionButtons)
        {
            if (actionButton.GetActionType() == EActionType.Milestone ||
                actionButton.GetActionType() == EActionType.Award)
            {
                // Disables the component only, so the GameObject and its Button stay visible and
                // clickable.
                actionButton.enabled = false;
            }
        }
    }


    /// <summary>
    /// Called when reloading game - reset the map of purchased game card awards and milestones.
    /// </summary>
    public void UpdateAwardsAndMilestones()
    {
        // Milestones are rebuilt before awards; each resets its own slot index.
        this.PurchasedMilestoneAchievements.ResetAchievementsFromGameData();
        this.PurchasedAwardAchievements.ResetAchievementsFromGameData();
    }
}
