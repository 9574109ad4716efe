/*
 * Creates new action objects for a player that are not yet in any bank. The list builders return
 * fixed sets in a fixed order, and that order becomes the ID order when a list is passed to
 * PlayerActionBank.AddActions, which files every action under AvailableActions.
 */
using System.Collections.Generic;
using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class PlayerActionFactory
{
    public static PlayerAction CreateStandardProjectPlayerAction(int aPlayerID, EStandardProject aProjectType)
    {
        return new StandardProjectPlayerAction(aPlayerID, aProjectType);
    }

    /// <summary>
    /// Six standard projects, in the order listed here.
    /// </summary>
    public static List<PlayerAction> CreateAllStandardProjectPlayerAction(int aPlayerID)
    {
        return new List<PlayerAction>()
        {
            CreateStandardProjectPlayerAction(aPlayerID, EStandardProject.SellPatents),
            CreateStandardProjectPlayerAction(aPlayerID, EStandardProject.PowerPlant),
            CreateStandardProjectPlayerAction(aPlayerID, EStandardProject.Asteroid),
            CreateStandardProjectPlayerAction(aPlayerID, EStandardProject.Aquifer),
            CreateStandardProjectPlayerAction(aPlayerID, EStandardProject.Greenery),
            CreateStandardProjectPlayerAction(aPlayerID, EStandardProject.City),
        };
    }

    /// <summary>
    /// Any category other than Award builds a milestone. The int is cast straight to the award or
    /// milestone enum.
    /// </summary>
    public static PlayerAction CreateAchievementPlayerAction(int aPlayerID, EAchievementCategory aAchievementCategory, int aAchievementType)
    {
        if (aAchievementCategory == EAchievementCategory.Award)
            return new AwardPlayerAction(aPlayerID, (EAwardType)aAchievementType);
        else // milestone
            return new MilestonePlayerAction(aPlayerID, (EMilestoneType)aAchievementType);
    }

    /// <summary>
    /// Five awards followed by five milestones, given by their int enum values in the order they
    /// will be numbered.
    /// </summary>
    public static List<PlayerAction> CreateAllAchievementPlayerAction(int aPlayerID)
    {
        return new List<PlayerAction>()
        {
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Award, 2),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Award, 1),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Award, 16),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Award, 4),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Award, 8),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Milestone, 8),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Milestone, 4),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Milestone, 2),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Milestone, 16),
            CreateAchievementPlayerAction(aPlayerID, EAchievementCategory.Milestone, 1),
        };
    }

    /// <summary>
    /// Only plant and heat are handled; any other resource logs an error and returns null.
    /// </summary>
    public static PlayerAction CreateConversionPlayerAction(int aPlayerID, EResourceType aConversionResource)
    {
        switch (aConversionResource)
        {
            case EResourceType.Plant:
                return new PlantConversionPlayerAction(aPlayerID);
            case EResourceType.Heat:
                return new HeatConversionPlayerAction(aPlayerID);
            default:
                Debug.LogError("Resource of type " + aConversionResource.ToString() + " is not supported in function CreateConversionPlayerAction of ActionFactory.");
                return null;
        }
    }

    /// <summary>
    /// Both resources here are supported, so this list holds two actions and no null.
    /// </summary>
    public static List<PlayerAction> CreateAllConversionPlayerAction(int aPlayerID)
    {
        return new List<PlayerAction>()
        {
            CreateConversionPlayerAction(aPlayerID, EResourceType.Plant),
            CreateConversionPlayerAction(aPlayerID, EResourceType.Heat),
        };
    }
}
