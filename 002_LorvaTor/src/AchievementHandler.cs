/*
 * Static helpers that turn milestone and award identifiers into progress numbers read from the
 * running game's board and player data through GameManager. HasRequirement and GetProgressValue
 * take an action type plus an int that is cast to the milestone or award enum, so the caller must
 * pass a value of the enum matching the action type. Unknown action types and unhandled milestones
 * or awards give -1 progress.
 */
using UnityEngine;

public static class AchievementHandler
{
    /// <summary>
    /// Awards count as always met; milestones are met when the current player's progress reaches
    /// the requirement from MilestonesData; any other action type is never met.
    /// </summary>
    public static bool HasRequirement(EActionType aType, int aEventType)
    {
        switch (aType)
        {
            case EActionType.Milestone:
                return HasMilestoneRequirement((EMilestoneType)aEventType);
            case EActionType.Award:
                return true;
            default:
                return false;
        }
    }

    public static int GetProgressValue(EActionType aType, int aEventType, int aPlayerLocalId)
    {
        switch (aType)
        {
            case EActionType.Milestone:
                return GetPlayerMilestoneProgressValue((EMilestoneType)aEventType, aPlayerLocalId);
            case EActionType.Award:
                return GetPlayerAwardProgressValue((EAwardType)aEventType, aPlayerLocalId);
            default:
                return -1;
        }
    }

    /// <summary>
    /// Checks the player whose turn it is (CurrentPlayerLocalId), not a chosen player; met means
    /// progress &gt;= requirement, so 5 greeneries against a requirement of 5 counts.
    /// </summary>
    private static bool HasMilestoneRequirement(EMilestoneType aType)
    {
        int localPlayerId = GameManager.Instance.Game.GameInfo.CurrentPlayerLocalId;
        TM_MilestonesData milestoneData = GameManager.Instance.Game.GameData.MilestonesData;
        bool hasRequirement = GetPlayerMilestoneProgressValue(aType, localPlayerId) >= milestoneData.GetRequirementValue(aType);
        return hasRequirement;
    }

    public static int GetPlayerMilestoneProgressValue(EMilestoneType aType, int aPlayerLocalId)
    {
        TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalId);
        TM_GameBoardData gameBoardData = GameManager.Instance.Game.GameData.BoardData;

        switch (aType)
        {
            case EMilestoneType.Terraformer:
                return playerBoard.TerraformingRating;
            case EMilestoneType.Mayor:
                // Counts each tile of the types in GridTileTypeHelper.CityTileTypes owned by this
                // player, whereas Gardener counts Greenery tiles only.
                var placedCities = gameBoardData.GetPlacedTiles(GridTileTypeHelper.CityTileTypes, aPlayerLocalId);
                return placedCities.Count;
            case EMilestoneType.Gardener:
                var placedGreenery = gameBoardData.GetPlacedTiles(EGridTileType.Greenery, aPlayerLocalId);
                return placedGreenery.Count;
            case EMilestoneType.Builder:
                return playerBoard.TagBank.GetTagQuantity(ETagType.Building);
            case EMilestoneType.Planner:
                return playerBoard.HandCards.Count;
            default: return -1;
        }
    }

    public static int GetPlayerAwardProgressValue(EAwardType aType, int aPlayerLocalId)
    {
        TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalId);
        TM_PlayerResourceDataBank playerResourceData = playerBoard.ResourceBank;
        TM_GameBoardData gameBoardData = GameManager.Instance.Game.GameData.BoardData;

        switch (aType)
        {
            case EAwardType.Landlord:
                var placedTiles = gameBoardData.GetPlacedTiles(aPlayerLocalId);
                return placedTiles.Count;
            case EAwardType.Banker:
                return playerResourceData.MegaCredits.ProductionQuantity;
            case EAwardType.Scientist:
                return playerBoard.TagBank.GetTagQuantity(ETagType.Science);
            case EAwardType.Thermalist:
                return playerResourceData.Heat.Quantity;
            case EAwardType.Miner:
                // Miner sums the current stock of both metals, e.g. 3 steel and 2 titanium give 5;
                // Banker uses MegaCredit production and Thermalist current heat.
                return playerResourceData.Steel.Quantity + playerResourceData.Titanium.Quantity;
            default: return -1;
        }
    }
}
