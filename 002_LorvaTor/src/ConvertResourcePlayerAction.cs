/*
 * Pays a fixed amount of a resource, or of its production, in exchange for the child actions built
 * from the card's resulting actions. The playability check counts the player's stock, and for a
 * MegaCredit cost it also counts steel, titanium or heat that may stand in for it. The AI estimate
 * records in the action event how much of those substitutes to spend. HandleGameActionEvent
 * deducts each recorded substitute, lowers the main cost by their worth, deducts the rest from the
 * main resource, and chains the tray animations before the callback.
 */
using LorvaTor;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConvertResourcePlayerAction : PlayerAction
{
    private const int CONVERT_PRODUCT_TO_RESOURCE_ACTION_TYPE = 15;
    /// <summary>
    /// These two card IDs select which extra resource may stand in for MegaCredit: steel for one
    /// and titanium for the other.
    /// </summary>
    private const int BUILDING_INDUSTRIES_CARD_ID = 187;
    private const int SPONSOR_CARD_ID = 12;

    protected bool m_IsProductionResource;
    /// <summary>
    /// When set, the action is limited to generations in which the player's terraforming rating
    /// went up, as checked in EvaluateCanPlayActionSpecific.
    /// </summary>
    protected bool m_IsActiveWhenResourceIncreased;

    protected int m_ConvertQuantity;

    protected EResourceType m_ResourceType;

    private int m_CardID;

    public ConvertResourcePlayerAction(int aPlayerID, int aCardID, EResourceType aResource, bool aIsProd, bool aActiveWhenResInc, int aQuantity, List<TM_CardAction> aResultingActions)
        : base(aPlayerID)
    {
        m_CardID = aCardID;
        m_ResourceType = aResource;
        m_IsProductionResource = aIsProd;
        m_IsActiveWhenResourceIncreased = aActiveWhenResInc;
        m_ConvertQuantity = aQuantity;

        PlayerActionCreationArgs creationArgs = new PlayerActionCreationArgs()
        {
            PlayerID = PlayerID,
            CardID = aCardID
        };

        // Each resulting card action becomes a child built for the same player and card; these
        // children are what the conversion yields.
        foreach (TM_CardAction action in aResultingActions)
        {
            PlayerAction playerAction = action.CreatePlayerAction(creationArgs);
            AddChildAction(playerAction);
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        TM_GameData gameData = GetEvaluableGameData();
        TM_PlayerBoardData aiBoardData = gameData.GetPlayerBoardData(PlayerID);

        // With the flag set, the action is playable only when
        // LastTerraformingRatingGenerationIncrease equals the current generation level.
        if (m_IsActiveWhenResourceIncreased && (aiBoardData.LastTerraformingRatingGenerationIncrease != gameData.GenerationLevel))
        {
            return false;
        }

        TM_PlayerResourceDataBank bank = aiBoardData.ResourceBank;
        TM_PlayerProductionResourceData data = bank[m_ResourceType];

        if (m_IsProductionResource)
        {
            // A production cost needs at least that much current production; substitutes are never
            // counted for production.
            if (data.ProductionQuantity < m_ConvertQuantity)
            {
                return false;
            }
        }
        else
        {
            // Substitutes count, in their MegaCredit value, only when the cost resource is
            // MegaCredit. For example, a cost of 10 with 6 MegaCredit passes if the extra
            // resources are worth 4 or more.
            int extraRessourceMcQuantity = 0;

            if (m_ResourceType == EResourceType.MegaCredit)
            {
                TM_Game game = GameManager.Instance.Game;

                if (m_CardID == BUILDING_INDUSTRIES_CARD_ID)
                {
                    EResourceType resource = EResourceType.Steel;
                    extraRessourceMcQuantity = game.GetPlayerResourceToMegaCreditValue(PlayerID, resource, bank[resource].Quantity);
                }
                else if (m_CardID == SPONSOR_CARD_ID)
                {
                    EResourceType resource = EResourceType.Titanium;
                    extraRessourceMcQuantity = game.GetPlayerResourceToMegaCreditValue(PlayerID, resource, bank[resource].Quantity);
                }

                // Heat is added on top of steel or titanium when the player's passive values allow
                // paying with heat.
                if (aiBoardData.PassiveValues.CanPayWithHeat)
                {
                    EResourceType resource = EResourceType.Heat;
                    extraRessourceMcQuantity += game.GetPlayerResourceToMegaCreditValue(PlayerID, resource, bank[resource].Quantity);
                }
            }

            if ((data.Quantity + extraRessourceMcQuantity) < m_ConvertQuantity)
            {
                return false;
            }
        }

        return true;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    protected override float EvaluateAICostSpecific()
    {
        TM_GameData gameData = GetEvaluableGameData();
        TM_PlayerBoardData aiBoardData = gameData.GetPlayerBoardData(PlayerID);

        float resourceValue = m_PlayerDynamicValues.GetResourceValueByType(m_ResourceType, m_IsProductionResource);
        float cost;

        if (m_IsProductionResource)
        {
            // A production cost is scaled by GenLeftMultiplier.
            cost = m_ConvertQuantity * resourceValue * m_PlayerDynamicValues.GenLeftMultiplier;
        }
        else
        {
            // A stock cost subtracts the passive conversion discount first, e.g. quantity 3,
            // discount 1 and resource value 1.5 give a cost of 3.0.
            int discount = aiBoardData.PassiveValues.GetConversionDiscount(m_ResourceType);
            cost = ((float)(m_ConvertQuantity - discount) * resourceValue);
        }

        return cost;
    }

    public override float EvaluateAIValueSpecific()
    {
        GameActionEvent gameActionEvent = GetActionEvent();

        TM_GameData gameData = GetEvaluableGameData();
        TM_PlayerBoardData aiBoardData = gameData.GetPlayerBoardData(PlayerID);
        int mcQuantityOwned = aiBoardData.ResourceBank[EResourceType.MegaCredit].Quantity;
        // leftover starts as the cost minus the MegaCredit owned, e.g. 10 - 6 = 4. Each substitute
        // in turn (steel or titanium first, then heat) lowers it by the value DefineMinValue
        // returns. The count that DefineMinValue gives out is recorded in ResourcesToSpend for
        // HandleGameActionEvent.
        int leftover = m_ConvertQuantity - mcQuantityOwned;

        if (m_ResourceType == EResourceType.MegaCredit)
        {
            int decreaseResourceQuantity = 0;
            if (m_CardID == BUILDING_INDUSTRIES_CARD_ID)
            {
                leftover -= CardCostDecreaseController.DefineMinValue(leftover, EResourceType.Steel, aiBoardData, aiBoardData.ResourceBank[EResourceType.Steel].Quantity, out decreaseResourceQuantity);
                ResourceHelper.AddOrUpdate(gameActionEvent.ResourcesToSpend, EResourceType.Steel, false, decreaseResourceQuantity);
            }
            else if (m_CardID == SPONSOR_CARD_ID)
            {
                leftover -= CardCostDecreaseController.DefineMinValue(leftover, EResourceType.Titanium, aiBoardData, aiBoardData.ResourceBank[EResourceType.Titanium].Quantity, out decreaseResourceQuantity);
                ResourceHelper.AddOrUpdate(gameActionEvent.ResourcesToSpend, EResourceType.Titanium, false, decreaseResourceQuantity);
            }

            if (aiBoardData.PassiveValues.CanPayWithHeat)
            {
                leftover -= CardCostDecreaseController.DefineMinValue(leftover, EResourceType.Heat, aiBoardData, aiBoardData.ResourceBank[EResourceType.Heat].Quantity, out decreaseResourceQuantity);
                ResourceHelper.AddOrUpdate(gameActionEvent.ResourcesToSpend, EResourceType.Heat, false, decreaseResourceQuantity);
            }
        }

        // The estimate itself is always 0; only the spend list in the event is changed.
        return 0.0f;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent gameEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, CONVERT_PRODUCT_TO_RESOURCE_ACTION_TYPE)
        {
            ResourcesToSpend = new List<ResourceInformation>(1),
            ResourceInfo = new ResourceInformation((int)m_ResourceType, m_IsProductionResource, m_ConvertQuantity)
        };

        return gameEvent;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_Game game = GameManager.Instance.Game;
        TM_PlayerBoardData aiBoardData = game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        TM_PlayerProductionResourceData gameData = aiBoardData.ResourceBank[(EResourceType)aGameActionEvent.ResourceInfo.ResourceType];
        Sequence sequence = DOTween.Sequence();

        int convertQuantity = aGameActionEvent.ResourceInfo.Quantity;

        HUD_PlayerTray tray = game.HUD.PlayerTray;

        for (int i = 0; i < aGameActionEvent.ResourcesToSpend.Count; i++)
        {
            ResourceInformation resInfo = aGameActionEvent.ResourcesToSpend[i];
            EResourceType resourceType = (EResourceType)resInfo.ResourceType;
            int resQuantity = resInfo.Quantity;

            if (resQuantity > 0)
            {
                // Each spent substitute lowers the remaining cost by its quantity times the data
                // set's MegaCredit rate plus the player's bonus for it. For example, a cost of 10
                // paid with 2 steel at rate 2 and bonus 0 leaves 6.
                convertQuantity -= resQuantity * (GameManager.Instance.DataSet.ConversionDataSet.GetMegaCreditConversionByResourceType(resourceType) + m_PlayerPassiveValues.GetResourceBonusValue(resourceType));

                TM_PlayerProductionResourceData resourceData = aiBoardData.ResourceBank[resourceType];
                resourceData.IncrementQuantityValue(-resQuantity);

                sequence.Append(tray.GetResourceAnimationSequence(resourceType, false, resourceData.Quantity, -resQuantity));
            }
        }

        // When the substitutes cover the whole cost or more, convertQuantity is 0 or negative and
        // nothing is taken from the cost resource.
        if(convertQuantity >= 0)
        {
            // Production and stock are deducted separately, and each animation is given the new
            // total together with the negative change.
            if(aGameActionEvent.ResourceInfo.IsProdResource)
            {
                gameData.IncrementProductionQuantityValue(-convertQuantity);
                sequence.Append(tray.GetResourceAnimationSequence(m_ResourceType, true, gameData.ProductionQuantity, -convertQuantity));
            }
            else
            {
                gameData.IncrementQuantityValue(-convertQuantity);
                sequence.Append(tray.GetResourceAnimationSequence(m_ResourceType, false, gameData.Quantity, -convertQuantity));
            }
        }

        if(sequence != null)
        {
            // The callback is appended to the sequence so it runs only after all deduction
            // animations have played.
            sequence.AppendCallback(() =>
            {
                if (aCallback != null)
                {
                    aCallback();
                }
            });
        }
        else if(aCallback != null)
        {
            aCallback();
        }        
    }
}
