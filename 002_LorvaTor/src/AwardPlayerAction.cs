/*
 * Handles the purchase of one award for a player: checking whether it can be bought, scoring it
 * for the AI, applying the purchase and animating it. The price of every purchase is looked up in
 * AwardCosts, using as the index the number of bits set in the shared PurchasedAchievements mask.
 * EvaluateCanPlayActionSpecific and EvaluateAICostSpecific read that price before a purchase.
 * HandleGameActionEvent reads it too, then spends heat and MegaCredits, records the purchase and
 * raises OnAchievementPurchased. After that, unless the acting player's AI is Easy, it raises the
 * AI's dynamic values tied to the bought award.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using DG.Tweening;
using Eppy;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;

public class AwardPlayerAction : PlayerAction
{
    /// <summary>
    /// Static, so every award action shares one listener list; it receives the award type and the
    /// buying player's local ID.
    /// </summary>
    public static Action<EAwardType, int> OnAchievementPurchased;

    public AwardPlayerAction(int aPlayerID, EAwardType aAwardType) : base(aPlayerID)
    {
        AwardType = aAwardType;
    }

    #region Properties

    public EAwardType AwardType { get; private set; }

    #endregion

    public static void TriggerOnAchievementPurchased(EAwardType aType, int aPlayerID)
    {
        // The null check keeps the raise from throwing when nothing has subscribed.
        if (OnAchievementPurchased != null)
        {
            OnAchievementPurchased(aType, aPlayerID);
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        // Awards stay locked until global parameter progress reaches the AI's
        // AwardMinimumGlobalParametersRequirement.
        float percentCompletion = GameManager.Instance.Game.GameData.GetGlobalParameterCompletionPercentage();

        if (percentCompletion < m_PlayerDynamicValues.AwardMinimumGlobalParametersRequirement)
        {
            return false;
        }

        // The count of set bits in the purchase mask picks the current price: with two awards
        // bought, AwardCosts[2] applies.
        int numberOfAchievementPurchased = BitMaskHelper.GetBinaryValueAmount(GameManager.Instance.Game.GameData.AwardsData.PurchasedAchievements);
        bool achievementAlreadyPurchased = IsPurchased();
        // Playable only if no player owns this award yet, a purchase slot remains, and the price
        // does not exceed the player's MegaCredit stock; an equal stock is enough.
        return !achievementAlreadyPurchased && 
               GameManager.Instance.Game.GameData.AwardsData.AvailableNumberOfAchievements() > 0 
               && !(GameManager.Instance.DataSet.AchievementsDataInfo.AwardCosts[numberOfAchievementPurchased] > m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity);
    }

    private bool IsPurchased()
    {
        // Entries are checked regardless of owner, and null entries in the array are skipped.
        Eppy.Tuple<EAwardType, int>[] purchasedAchievements = GameManager.Instance.Game.GameData.AwardsData.GetAchievements();
        foreach (Eppy.Tuple<EAwardType, int> purchasedAchievement in purchasedAchievements)
        {
            if (purchasedAchievement != null && purchasedAchievement.Item1 == AwardType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Score is a base from FirstAwardScoreValue times the VictoryPointValue, plus urgency, plus
    /// this player's lead in the award's metric. A lead of zero or less returns 0, discarding the
    /// base and the urgency as well.
    /// </summary>
    public override float EvaluateAIValueSpecific()
    {
        //Initial value
        float awardValue = GameManager.Instance.DataSet.AchievementsDataInfo.FirstAwardScoreValue * m_PlayerDynamicValues.VictoryPointValue;

        //Urgency
        awardValue += (3 - GameManager.Instance.Game.GameData.AwardsData.AvailableNumberOfAchievements()) * m_PlayerDynamicValues.AwardsPurchasedUrgency;

        //Ongoing separation
        Dictionary<int, int> playersOngoingPoints = new Dictionary<int, int>();
        List<int> playerIDs = GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs();
        // Builds one metric per player for the award type; any award type not listed leaves the
        // dictionary empty.
        switch (AwardType)
        {
            case EAwardType.Banker:
                foreach (int playerID in playerIDs)
                {
                    playersOngoingPoints[playerID] = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerID).ResourceBank[EResourceType.MegaCredit].ProductionQuantity;
                }
                break;

            case EAwardType.Landlord:
                TM_GameBoardData boardData = GameManager.Instance.Game.GameData.BoardData;
                foreach (int playerID in playerIDs)
                {
                    playersOngoingPoints[playerID] = boardData.GetPlacedTiles(playerID).Count;
                }
                break;

            // Miner counts stock steel and titanium plus each production scaled by
            // GenLeftMultiplier, with each product truncated to int separately.
            case EAwardType.Miner:
                foreach (int playerID in playerIDs)
                {
                    TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerID);
                    TM_PlayerProductionResourceData steel = playerBoard.ResourceBank[EResourceType.Steel];
                    TM_PlayerProductionResourceData titanium = playerBoard.ResourceBank[EResourceType.Titanium];
                    playersOngoingPoints[playerID] = steel.Quantity;
                    playersOngoingPoints[playerID] += titanium.Quantity;
                    playersOngoingPoints[playerID] += (int) (steel.ProductionQuantity * m_PlayerDynamicValues.GenLeftMultiplier);
                    playersOngoingPoints[playerID] += (int) (titanium.ProductionQuantity * m_PlayerDynamicValues.GenLeftMultiplier);
                }
                break;

            case EAwardType.Scientist:
                foreach (int playerID in playerIDs)
                {
                    playersOngoingPoints[playerID] = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerID).TagBank.GetTagQuantity(ETagType.Science);
                }
                break;

            // Thermalist counts heat stock plus heat and energy production, each scaled by
            // GenLeftMultiplier and truncated.
            case EAwardType.Thermalist:
                foreach (int playerID in playerIDs)
                {
                    TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerID);
                    TM_PlayerProductionResourceData heat = playerBoard.ResourceBank[EResourceType.Heat];
                    playersOngoingPoints[playerID] = heat.Quantity;
                    playersOngoingPoints[playerID] += (int) (heat.ProductionQuantity * m_PlayerDynamicValues.GenLeftMultiplier);
                    playersOngoingPoints[playerID] += (int)(playerBoard.ResourceBank[EResourceType.Energy].ProductionQuantity * m_PlayerDynamicValues.GenLeftMultiplier);
                }
                break;
        }

        int ongoingSeparation = CalculatePlayerLeadAmount(playersOngoingPoints);
        if (ongoingSeparation <= 0)
        {
            return 0.0f;
        }

        // The lead is weighted by the AI values that the award tracks; for example, Landlord uses
        // the city tile and city tag bonuses together.
        switch (AwardType)
        {
            case EAwardType.Banker:
                awardValue += ongoingSeparation * m_PlayerDynamicValues.MegaCreditProdResourceValue;
                break;

            case EAwardType.Landlord:
                awardValue += ongoingSeparation * (m_PlayerDynamicValues.CityTileBonus + m_PlayerDynamicValues.CityTagBonus);
                break;

            case EAwardType.Miner:
                awardValue += ongoingSeparation * (m_PlayerDynamicValues.SteelResourceValue + m_PlayerDynamicValues.TitaniumResourceValue);
                break;

            case EAwardType.Scientist:
                awardValue += ongoingSeparation * m_PlayerDynamicValues.ScienceTagBonus;
                break;

            case EAwardType.Thermalist:
                awardValue += ongoingSeparation * m_PlayerDynamicValues.HeatResourceValue;
                break;
        }

        return awardValue;
    }

    /// <summary>
    /// Returns the first negative difference (own points minus another player's) as soon as it is
    /// found. If none is found, it returns the difference against the last other entry visited.
    /// With no other players it returns 0. For example, own 5 against 7 returns -2 at once.
    /// </summary>
    private int CalculatePlayerLeadAmount(Dictionary<int, int> aPlayerPoints)
    {
        // The indexer requires PlayerID to be present in the dictionary.
        int playerPoints = aPlayerPoints[PlayerID];
        int maxDifference = 0;
        foreach (KeyValuePair<int, int> otherPlayerPoint in aPlayerPoints)
        {
            if (otherPlayerPoint.Key == PlayerID)
            {
                continue;
            }

            maxDifference = playerPoints - otherPlayerPoint.Value;
            if (maxDifference < 0)
            {
                return maxDifference;
            }
        }

        return maxDifference;
    }

    protected override float EvaluateAICostSpecific()
    {
        int numberOfAchievementPurchased = BitMaskHelper.GetBinaryValueAmount(GameManager.Instance.Game.GameData.AwardsData.PurchasedAchievements);
        // The AI cost is the current price converted through the AI's MegaCredit resource value.
        return GameManager.Instance.DataSet.AchievementsDataInfo.AwardCosts[numberOfAchievementPurchased] * m_PlayerDynamicValues.GetResourceValueByType(EResourceType.MegaCredit, false);
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent aGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int) EActionType.Award);
        aGameActionEvent.Achievement = new AchievementEventParam(1, (int) AwardType);
        return aGameActionEvent;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    /// <summary>
    /// Spends heat, then MegaCredits, records the award, notifies listeners, and adjusts AI values.
    /// The callback runs at the end of the animation sequence, or at once when no sequence exists.
    /// </summary>
    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_Game game = GameManager.Instance.Game;

        // Read before PurchaseAchievement sets another bit; reading it afterwards would price this
        // purchase at the next tier.
        int numberOfAchievementPurchased = BitMaskHelper.GetBinaryValueAmount(game.GameData.AwardsData.PurchasedAchievements);
        int megaCreditCost = GameManager.Instance.DataSet.AchievementsDataInfo.AwardCosts[numberOfAchievementPurchased];
        Sequence purchaseAchievementSequence = null;
        // No sequence is built during a reload, so the state changes still apply, but without
        // animation.
        if (!game.GameFlow.IsReloadingGame)
        {
            purchaseAchievementSequence = DOTween.Sequence();
        }

        TM_PlayerBoardData playerBoardData = game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

        if (aGameActionEvent.ResourcesToSpend.Count > 0)
        {
            // Heat offered in ResourcesToSpend lowers the MegaCredit price by HeatToMegaCredit per
            // unit. With a rate of 2, spending 3 heat cuts a price of 8 to 2.
            int additionalHeatCosts = aGameActionEvent.GetResourceToSpend(EResourceType.Heat, false);
            if (additionalHeatCosts > 0)
            {
                megaCreditCost -= additionalHeatCosts * GameManager.Instance.DataSet.ConversionDataSet.HeatToMegaCredit;
            }

            TM_PlayerProductionResourceData heatData = playerBoardData.ResourceBank[EResourceType.Heat];
            // Heat is deducted even when the amount is zero; only the animation is skipped in that
            // case.
            heatData.IncrementQuantityValue(-additionalHeatCosts);

            if (purchaseAchievementSequence != null && additionalHeatCosts > 0)
            {
                purchaseAchievementSequence.Append(game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.Heat, false, heatData.Quantity, -additionalHeatCosts));
            }
        }

        TM_PlayerProductionResourceData megacreditData = playerBoardData.ResourceBank[EResourceType.MegaCredit];
        // Deducted before the animation is queued, so the tray animates toward the already-updated
        // quantity.
        megacreditData.IncrementQuantityValue(-megaCreditCost);
        if (megaCreditCost != 0 && purchaseAchievementSequence != null)
        {
            purchaseAchievementSequence.Append(game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, megacreditData.Quantity, -megaCreditCost));
        }

        game.GameData.AwardsData.PurchaseAchievement((EAwardType) aGameActionEvent.Achievement.AchievementType, aGameActionEvent.PlayerLocalID);
        // Raised after PurchaseAchievement, so listeners see the award already recorded.
        TriggerOnAchievementPurchased((EAwardType) aGameActionEvent.Achievement.AchievementType, aGameActionEvent.PlayerLocalID);

        // The AI level is read from the player owning this action (PlayerID), not from the event's
        // player.
        if (game.GameInfo.GetPlayerWithLocalId(PlayerID).AIAgent.AILevel != EAILevel.Easy)
        {
            switch ((EAwardType) aGameActionEvent.Achievement.AchievementType)
            {
                // Non-Easy AIs value the bought award's resources, tags or tiles more afterwards,
                // 2.0 each.
                case EAwardType.Banker:
                    m_PlayerDynamicValues.MegaCreditProdResourceValue += 2.0f;
                    break;

                case EAwardType.Landlord:
                    m_PlayerDynamicValues.CityTileBonus += 2.0f;
                    m_PlayerDynamicValues.GreeneryTileBonus += 2.0f;
                    m_PlayerDynamicValues.IndustrialCenterTileBonus += 2.0f;
                    m_PlayerDynamicValues.EcologicalZoneTileBonus += 2.0f;
                    m_PlayerDynamicValues.LavaFlowsTileBonus += 2.0f;
                    m_PlayerDynamicValues.IndustrialCenterTileBonus += 2.0f;
                    m_PlayerDynamicValues.MiningAreaTileBonus += 2.0f;
                    m_PlayerDynamicValues.MoholeAreaTileBonus += 2.0f;
                    m_PlayerDynamicValues.NaturalPreserveTileBonus += 2.0f;
                    m_PlayerDynamicValues.NuclearZoneTileBonus += 2.0f;
                    m_PlayerDynamicValues.CapitalTileBonus += 2.0f;
                    m_PlayerDynamicValues.CommercialDistrictTileBonus += 2.0f;
                    break;

                case EAwardType.Miner:
                    m_PlayerDynamicValues.SteelResourceValue += 2.0f;
                    m_PlayerDynamicValues.TitaniumResourceValue += 2.0f;
                    m_PlayerDynamicValues.SteelProdResourceValue += 2.0f;
                    m_PlayerDynamicValues.TitaniumProdResourceValue += 2.0f;
                    break;

                case EAwardType.Scientist:
                    m_PlayerDynamicValues.ScienceTagBonus += 2.0f;
                    break;

                case EAwardType.Thermalist:
                    m_PlayerDynamicValues.HeatResourceValue += 2.0f;
                    m_PlayerDynamicValues.HeatProdResourceValue += 2.0f;
                    m_PlayerDynamicValues.EnergyProdResourceValue += 2.0f;
                    break;
            }
        }

        if (purchaseAchievementSequence != null)
        {
            // Appending the callback makes the game flow continue only after the heat and
            // MegaCredit animations finish.
            purchaseAchievementSequence.AppendCallback(() =>
            {
                if (aCallback != null)
                {
                    aCallback();
                }
            });
        }
        else
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
    }

    public override string GetPlayerLogString(GameActionEvent aActionEvent)
    {
        return AchievementUtility.GetAwardLocalizedName((EAwardType) aActionEvent.Achievement.AchievementType) + " (" + AchievementUtility.GetAwardLogLocalizedName() + ")";
    }

    /// <summary>
    /// Debug-style label that uses the action ID and the raw enum name, not localized text.
    /// </summary>
    public override string GetActionNameInfo()
    {
        return "(" + ActionID + ") " + "Award Action: " + AwardType.ToString();
    }
}
