/*
 * Lets a player buy a milestone: it checks whether the milestone can be bought, scores it for the
 * AI, builds the action event and, when the event is handled, pays the cost and records the
 * purchase. Availability and AI scoring read shared game state through the GameManager singleton,
 * and the purchase updates MilestonesData and the player's resource bank. Handling charges mega
 * credits, less any heat spent at the conversion rate, and chains HUD animations unless a game is
 * being reloaded. It then raises the static OnAchievementPurchased event and completes through the
 * callback once the animations finish.
 */
using RentaBex.PlayReal.Game.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using DG.Tweening;
using Eppy;
using LorvaTor;
using System;

public class MilestonePlayerAction : PlayerAction
{
    #region Events
    /// <summary>
    /// Static, so one subscriber list is shared by every milestone action; it is raised with the
    /// milestone type and the buying player's local ID.
    /// </summary>
    public static Action<EMilestoneType, int> OnAchievementPurchased;

#endregion
    #region Data members

    #endregion

    #region Constructor
    public MilestonePlayerAction(int aPlayerID, EMilestoneType aMilestoneType)
        :base(aPlayerID)
    {
        MilestoneType = aMilestoneType;
    }
    #endregion

    #region Properties
    public EMilestoneType MilestoneType { get; private set; }

    #endregion

    #region Public methods
    /// <summary>
    /// The null check avoids invoking an event that has no subscribers; HandleGameActionEvent calls
    /// this after the purchase is recorded.
    /// </summary>
    public static void TriggerOnAchievementPurchased(EMilestoneType aType, int aPlayerID)
    {
        if (OnAchievementPurchased != null)
        {
            OnAchievementPurchased(aType, aPlayerID);
        }
    }
    #endregion
    #region Protected methods
    protected override bool EvaluateCanPlayActionSpecific()
    {
        // No milestone can be bought while the tutorial is active, whatever the player's
        // resources.
        if (TM_TutorialManager.Instance.IsTutorialActive())
        {
            return false;
        }
        return !IsPurchased() && AreRequirementsMetForPlayer(PlayerID);
    }
    #endregion
    #region Private methods
    /// <summary>
    /// Matches on milestone type only, not on player, so once anyone has bought this milestone it
    /// counts as purchased for every player; null entries in the achievement array are skipped.
    /// </summary>
    private bool IsPurchased()
    {
        Eppy.Tuple<EMilestoneType, int>[] lAchievements = MonoSingleton<GameManager>.Instance.Game.GameData.MilestonesData.GetAchievements();
        foreach (Eppy.Tuple<EMilestoneType, int> lAchievement in lAchievements)
        {
            if (lAchievement != null && lAchievement.Item1 == MilestoneType)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Takes a player ID rather than using PlayerID so the AI scoring can run the same check for
    /// opponents. All three conditions must hold: at least one achievement still available, enough
    /// mega credits for the first MilestoneCosts entry, and the milestone's own requirement from
    /// AchievementHandler.
    /// </summary>
    private  bool AreRequirementsMetForPlayer(int aPlayerLocalID)
    {
        TM_PlayerBoardData lPlayerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalID);
        
        return MonoSingleton<GameManager>.Instance.Game.GameData.MilestonesData.AvailableNumberOfAchievements() > 0
            && MonoSingleton<GameManager>.Instance.DataSet.AchievementsDataInfo.MilestoneCosts[0] <= lPlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity
            && AchievementHandler.HasRequirement(EActionType.Milestone, (int)MilestoneType)
        ;
    }
    public override float EvaluateAIValueSpecific()
    {
        float lValue = MonoSingleton<GameManager>.Instance.DataSet.AchievementsDataInfo.MilestoneScoreValue * m_PlayerDynamicValues.VictoryPointValue;

        // Urgency grows as fewer achievements remain: with 1 still available the term is (3 - 1) =
        // 2 times MilestonesPurchasedUrgency, and with 3 available it adds nothing.
        lValue += (3 - MonoSingleton<GameManager>.Instance.Game.GameData.MilestonesData.AvailableNumberOfAchievements()) * m_PlayerDynamicValues.MilestonesPurchasedUrgency;
        TM_Player lPlayer = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(PlayerID);
        // Only AI at Hard level and above weighs competition from other players.
        if (lPlayer.AIAgent.AILevel >= EAILevel.Hard)
        {
            int lNbPlayerCanPurchase = 0;
            foreach(int lPlayerID in MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayersLocalIDs())
            {
                // Skips the acting player and reuses AreRequirementsMetForPlayer for each other
                // player.
                if (lPlayerID != PlayerID && AreRequirementsMetForPlayer(lPlayerID))
                {
                    lNbPlayerCanPurchase++;
                }
            }
            // Adds the count of other players able to buy plus MilestoneCompetition; with 2 such
            // players and a competition value of 1.5, this adds 3.5.
            lValue += lNbPlayerCanPurchase + m_PlayerDynamicValues.MilestoneCompetition;
        }

        return lValue;
    }

    protected override float EvaluateAICostSpecific()
    {
        // Uses the first MilestoneCosts entry weighted by the player's mega credit value, the same
        // entry the affordability check uses.
        return MonoSingleton<GameManager>.Instance.DataSet.AchievementsDataInfo.MilestoneCosts[0] * m_PlayerDynamicValues.GetResourceValueByType(EResourceType.MegaCredit, false);
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.Milestone);
        // Carries the milestone type as an int, so HandleGameActionEvent and GetPlayerLogString
        // can cast it back from the event.
        lGameActionEvent.Achievement = new AchievementEventParam((int)EAchievementCategory.Milestone, (int)MilestoneType);
        return lGameActionEvent;
    }

    
    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Counted from the PurchasedAchievements bit mask before this purchase is recorded, so it
        // indexes the cost of the next milestone; with none bought yet it selects
        // MilestoneCosts[0].
        int lPurchasedAchievementsNumber = BitMaskHelper.GetBinaryValueAmount(MonoSingleton<GameManager>.Instance.Game.GameData.MilestonesData.PurchasedAchievements);

        int lCost = MonoSingleton<GameManager>.Instance.DataSet.AchievementsDataInfo.MilestoneCosts[lPurchasedAchievementsNumber];
        Sequence lResourceAnimationSequence = null;
        // No sequence is built while reloading, so resource changes apply without HUD animation
        // and the callback runs at once at the end.
        if (!MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame)
        {
            lResourceAnimationSequence = DOTween.Sequence();
        }

        TM_PlayerBoardData lPlayerBoardData = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
       
        if (aGameActionEvent.ResourcesToSpend.Count > 0)
        {
            // Spent heat replaces mega credits at the data set rate: with a cost of 8, 2 heat and
            // a rate of 2, the mega credit charge drops to 4.
            int lToSpend = aGameActionEvent.GetResourceToSpend(EResourceType.Heat, false);

            if (lToSpend > 0)
            {
                lCost -= lToSpend * MonoSingleton<GameManager>.Instance.DataSet.ConversionDataSet.HeatToMegaCredit;
            }
            TM_PlayerProductionResourceData lHeatInPlayerBank = lPlayerBoardData.ResourceBank[EResourceType.Heat];
            lHeatInPlayerBank.IncrementQuantityValue(-lToSpend);
            if (lResourceAnimationSequence != null && lToSpend > 0)
            {
                lResourceAnimationSequence.Append(MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.Heat, false, lHeatInPlayerBank.Quantity, -lToSpend));
            }
        }

        TM_PlayerProductionResourceData lMegaCreditInPlayerBank = lPlayerBoardData.ResourceBank[EResourceType.MegaCredit];
        // A negative increment deducts the remaining cost from the mega credit bank.
        lMegaCreditInPlayerBank.IncrementQuantityValue(-lCost);

        if (lCost!= 0 && lResourceAnimationSequence != null)
        {
            lResourceAnimationSequence.Append(MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, lMegaCreditInPlayerBank.Quantity, -lCost));
        }

        // The milestone type is read from the event, not from MilestoneType, so the handler
        // records whatever milestone the event carries.
        MonoSingleton<GameManager>.Instance.Game.GameData.MilestonesData.PurchaseAchievement((EMilestoneType)aGameActionEvent.Achievement.AchievementType, aGameActionEvent.PlayerLocalID);
        // Raised after PurchaseAchievement, so subscribers run once the purchase has been
        // recorded.
        TriggerOnAchievementPurchased((EMilestoneType)aGameActionEvent.Achievement.AchievementType, aGameActionEvent.PlayerLocalID);
        if (lResourceAnimationSequence != null)
        {
            // The callback is appended to the sequence, so the action completes only after the
            // heat and mega credit animations have played.
            lResourceAnimationSequence.AppendCallback(
                delegate
                {
                    if (aCallback != null)
                    {
                        aCallback.Invoke();
                    }
                }
            );
        }
        else if(aCallback != null)
        {
            aCallback.Invoke();
        }
    }

    public override string GetPlayerLogString(GameActionEvent aActionEvent)
    {
        return AchievementUtility.GetMilestoneLocalizedName((EMilestoneType)aActionEvent.Achievement.AchievementType) + " (" + AchievementUtility.GetMilestoneLogLocalizedName() + ")";
    }

    public override string GetActionNameInfo()
    {
        return "(" + ActionID + ") Milestone Action: " + MilestoneType.ToString();
    }
    #endregion
    #region Private methods

    #endregion
    #region Callback methods


    #endregion
}
