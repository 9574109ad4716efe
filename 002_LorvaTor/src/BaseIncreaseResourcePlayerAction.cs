/*
 * Base for actions that add to or take from one of a player's resources, either the stock or the
 * production value, by the signed amount that Quantity gives in each subclass. A negative amount
 * is treated as a cost: the playability check stops stock from going below 0 and production from
 * going below its configured minimum. The AI values the change at the resource's dynamic value,
 * and HandleGameActionEvent applies it, then hands the callback to the player tray's animation.
 */
using System;
using System.Collections.Generic;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;

public abstract class BaseIncreaseResourcePlayerAction : PlayerAction
{
    //If the resource value is negative, it means that it has to be spent, if positive it is increased
    public abstract int Quantity { get; }

    public BaseIncreaseResourcePlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProdResource) : base(aPlayerID)
    {
        ResourceType = aResourceType;
        IsProdResource = aIsProdResource;
    }

    #region Properties

    public EResourceType ResourceType { get; private set; }
    public bool IsProdResource { get; private set; }

    /// <summary>
    /// Looked up fresh on every access, so it follows any later change made by SetResourceType.
    /// </summary>
    private TM_PlayerProductionResourceData m_ResourceData
    {
        get { return m_PlayerBoardData.ResourceBank[ResourceType]; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Also rewrites the cached action event's ResourceInfo, so the event sent later matches the
    /// new type.
    /// </summary>
    public void SetResourceType(EResourceType aType, bool aIsProduction = false)
    {
        ResourceType = aType;
        IsProdResource = aIsProduction;

        GameActionEvent actionEvent = GetActionEvent();
        actionEvent.ResourceInfo.ResourceType = (int) ResourceType;
        actionEvent.ResourceInfo.IsProdResource = IsProdResource;
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        // Gains are always playable; only spending is limited.
        if (Quantity < 0)
        {
            if (IsProdResource)
            {
                // Production may fall to the first matching ProductionMin: with minimum 0,
                // production 1 and Quantity -2, the result of -1 makes the action unplayable.
                int minProdAllowed = GameManager.Instance.DataSet.ProductionLimits.Find(pl => pl.Resource == m_ResourceData.ResourceType).ProductionMin;
                if (minProdAllowed > Quantity + m_ResourceData.ProductionQuantity)
                {
                    return false;
                }
            }
            else
            {
                // Stock must stay at 0 or above: 3 stock with Quantity -3 is allowed.
                if (0 > Quantity + m_ResourceData.Quantity)
                {
                    return false;
                }
            }
        }

        return true;
    }

    protected override Dictionary<TM_ResourceData, int> EvaluateResourcesCost()
    {
        Dictionary<TM_ResourceData, int> resourcesCosts = new Dictionary<TM_ResourceData, int>();

        if (Quantity < 0)
        {
            // The cost is stored as the negative Quantity itself, keyed by resource type and
            // production flag.
            resourcesCosts.Add(new TM_ResourceData {ResourceType = ResourceType, IsProduction = IsProdResource}, Quantity);
        }

        return resourcesCosts;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0.0f;
    }

    public override float EvaluateAIValueSpecific()
    {
        float increaseValue = 0.0f;

        // A negative Quantity yields a negative value, so losses count against the action.
        increaseValue += m_PlayerDynamicValues.GetResourceValueByType(m_ResourceData.ResourceType, IsProdResource) * Quantity;

        if (IsProdResource)
        {
            // Production changes are scaled by GenLeftMultiplier, as in the award scoring.
            increaseValue *= m_PlayerDynamicValues.GenLeftMultiplier;
        }

        return increaseValue;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        return new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int) EActionType.IncreaseResource) {ResourceInfo = new ResourceInformation((int) ResourceType, IsProdResource)};
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // A zero Quantity changes nothing and calls back at once, with no animation.
        if (Quantity != 0)
        {
            HUD_PlayerTray playerTray = GameManager.Instance.Game.HUD.PlayerTray;
            playerTray.Initialize(PlayerID);

            EResourceType resourceType = (EResourceType) aGameActionEvent.ResourceInfo.ResourceType;
            bool isProduction = aGameActionEvent.ResourceInfo.IsProdResource;

            int finalValue;
            // Chooses stock or production from the event's flag, but the change is applied to this
            // action's own ResourceType.
            if (aGameActionEvent.ResourceInfo.IsProdResource)
            {
                m_ResourceData.IncrementProductionQuantityValue(Quantity);
                finalValue = m_ResourceData.ProductionQuantity;
            }
            else
            {
                m_ResourceData.IncrementQuantityValue(Quantity);
                finalValue = m_ResourceData.Quantity;
            }

            // The tray gets the final value plus the signed change, and runs the callback when its
            // animation ends.
            playerTray.TriggerResourceAnimation(resourceType, isProduction, finalValue, Quantity, aCallback);
        }
        else
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
    }

    #endregion
}
