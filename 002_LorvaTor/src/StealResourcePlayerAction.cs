/*
 * Takes a resource or production amount from one player and can give it to the acting player. The
 * constructor sets the candidate victims, given or derived from the card target; a victim is then
 * chosen either by the AI in ChooseVictim or by a human in the steal resource screen. Both paths
 * write the target, the amount clamped by UpdateAmountToSteal and the keep flag into the action
 * event. HandleGameActionEvent applies that event, treating the NO_STEAL_PLAYER_ID target as no
 * steal and the neutral ID as a source with nothing to lose.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StealResourcePlayerAction : PlayerAction
{
    /// <summary>
    /// Target of a new event before anyone is chosen; RequireInputToCompleteAction keys on this
    /// value.
    /// </summary>
    public const int NO_TARGET_PLAYER_ID = 0;
    /// <summary>
    /// Target meaning the steal is skipped; HandleGameActionEvent then only invokes the callback.
    /// </summary>
    public const int NO_STEAL_PLAYER_ID = -2;
    /// <summary>
    /// Target with no board data: nothing is taken from anyone, but the stolen amount can still be
    /// kept.
    /// </summary>
    private const int NEUTRAL_PLAYER_ID = -1;
    public EResourceType ResourceType { get; private set; }
    public bool IsProduction { get; private set; }
    /// <summary>
    /// The amount to take, compared through its absolute value and stored as a negative number once
    /// clamped.
    /// </summary>
    public int Amount { get; set; }
    public bool IsKeepResource { get; set; }
    public List<int> PossibleVictims { get; set; }
    /// <summary>
    /// Passed to the steal screen; this class itself does not read it otherwise.
    /// </summary>
    private bool m_CanAlwaysStealNeutral;

    public StealResourcePlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProduction, int aAmount, bool aIsKeepResource, ECardTarget aCardTarget, List<int> aPossibleVictims = null, bool aCanAlwaysStealNeutral = true) : base(aPlayerID)
    {
        // Only production steals stay mandatory; a stock steal can be declined.
        if (!aIsProduction)
        {
            IsMandatory = false;
        }
        SetResourceType(aResourceType, aIsProduction);
        Amount = aAmount;
        IsKeepResource = aIsKeepResource;
        m_CanAlwaysStealNeutral = aCanAlwaysStealNeutral;
        // An explicit victim list wins over the card target.
        if (aPossibleVictims != null)
        {
            PossibleVictims = aPossibleVictims;
        }
        else
        {
            PossibleVictims = new List<int>();
            switch (aCardTarget)
            {
                case ECardTarget.Self:
                    PossibleVictims.Add(PlayerID);
                    break;
                case ECardTarget.Opponents:
                    // Starts from all players' IDs and removes the acting player.
                    PossibleVictims = GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs();
                    PossibleVictims.Remove(PlayerID);
                    break;
                case ECardTarget.Everyone:
                    PossibleVictims = GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs();
                    break;
                // An unlisted target leaves the victim list empty, so AskUserForInput confirms a
                // skipped steal.
                default:
                    break;
            }
        }
    }

    public void SetResourceType(EResourceType aType, bool aIsProduction = false)
    {
        ResourceType = aType;
        IsProduction = aIsProduction;
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        // In solo mode the action is always playable.
        if (GameManager.Instance.Game.GameInfo.IsSoloModeGame())
        {
            return true;
        }

        TM_ResourceData resourceData = new TM_ResourceData { ResourceType = ResourceType, IsProduction = IsProduction };
        for (int i = 0; i < PossibleVictims.Count; i++)
        {
            TM_PlayerBoardData victimPlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(PossibleVictims[i]);
            // Victims whose resource is protected against this player are never counted.
            if (victimPlayerBoardData.IsResourceProtected(resourceData, PlayerID))
            {
                continue;
            }

            TM_PlayerProductionResourceData victimResourceData = victimPlayerBoardData.ResourceBank[ResourceType];
            if (IsProduction)
            {
                // A production steal needs a victim who stays at or above the minimum after losing
                // the full amount, e.g. production 2, minimum 0 and amount -3 leave -1 and fail.
                int remainingProdInAttackedPlayer = victimResourceData.ProductionQuantity - Math.Abs(Amount);
                if (remainingProdInAttackedPlayer >= victimResourceData.MinimumProduction)
                {
                    return true;
                }
            }
            else
            {
                // A stock steal only needs the victim to hold a positive amount.
                if (victimResourceData.Quantity > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        // Input is needed only while no resource info has been written and the target is still
        // unset.
        return aGameActionEvent.ResourceInfo is null && aGameActionEvent.TargetPlayerLocalID == NO_TARGET_PLAYER_ID;
    }

    public override void AskUserForInput(Action aCallback)
    {
        SetEndOfPlayCallback(aCallback);
        // With no victims or a zero amount no screen is shown and the steal is confirmed as
        // skipped.
        if (PossibleVictims.Any() && Amount != 0)
        {
            var scr = GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.StealResourceScreen) as StealResourceScreen;
            scr.Initialize(PossibleVictims, ResourceType, IsProduction, Amount, OnConfirmSteal, m_CanAlwaysStealNeutral);
        }
        else
        {
            OnConfirmSteal(NO_STEAL_PLAYER_ID);
        }
    }

    private void OnConfirmSteal(int aPlayerID)
    {
        var actionEvent = GetActionEvent();
        actionEvent.TargetPlayerLocalID = aPlayerID;
        // The target is stored first so the amount is clamped to that victim's holdings before it
        // is packed into the resource info.
        UpdateAmountToSteal(actionEvent.TargetPlayerLocalID);
        actionEvent.ResourceInfo = new ResourceInformation((int)ResourceType, IsProduction, Amount);
        actionEvent.KeepStolenResource = IsKeepResource;
        ConsumeEndOfPlayCallback();
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override float EvaluateAIValueSpecific()
    {
        // Fills the event as a side effect: the AI's chosen victim, the clamped amount and the
        // keep flag.
        var actionEvent = GetActionEvent();
        actionEvent.TargetPlayerLocalID = ChooseVictim();
        UpdateAmountToSteal(actionEvent.TargetPlayerLocalID);
        actionEvent.ResourceInfo = new ResourceInformation((int)ResourceType, IsProduction, Amount);
        actionEvent.KeepStolenResource = IsKeepResource;

        float value = 0;
        if (IsKeepResource)
        {
            // When keeping, each unit is worth its value for this resource kind plus half its
            // stock value, e.g. production value 5, stock value 2 and amount -2 give 2 * (5 + 1) =
            // 12.
            float keepValue = m_PlayerDynamicValues.GetResourceValueByType(ResourceType, false) / 2f;
            value = Math.Abs(Amount) * (m_PlayerDynamicValues.GetResourceValueByType(ResourceType, IsProduction) + keepValue);
        }
        else
        {
            // Without keeping, a fixed steal value from the player's dynamic values is used,
            // independent of the amount.
            value = m_PlayerDynamicValues.GetStealResourceValue(IsProduction);
        }
        return value;
    }

    private void UpdateAmountToSteal(int aPlayerID)
    {
        // IDs below 1 cover the no-target, neutral and no-steal values, which have no holdings to
        // clamp against.
        if (aPlayerID < 1)
        {
            return;
        }
        var victimPlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
        if (victimPlayerBoardData == null)
        {
            return;
        }

        int maxAmount = 0;
        var resourceData = victimPlayerBoardData.ResourceBank[ResourceType];
        if (IsProduction)
        {
            // The most that can be taken is what lies above the minimum production, e.g.
            // production 3 with minimum 0 allows 3.
            maxAmount = resourceData.ProductionQuantity - resourceData.MinimumProduction;
        }
        else
        {
            maxAmount = resourceData.Quantity;
        }

        // A larger amount is replaced by the negative maximum, so -5 against 3 available becomes
        // -3.
        if (Math.Abs(Amount) > maxAmount)
        {
            Amount = -maxAmount;
        }
    }

    /// <summary>
    /// Picks the unprotected victim holding the most of the resource, keeping the first on ties,
    /// and returns 0 when none qualifies.
    /// </summary>
    private int ChooseVictim()
    {
        int maxAmount = 0;
        int victimPlayerID = 0;
        TM_ResourceData resourceData = new TM_ResourceData { ResourceType = ResourceType, IsProduction = IsProduction };
        for (int i = 0; i < PossibleVictims.Count; i++)
        {
            TM_PlayerBoardData victimPlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(PossibleVictims[i]);
            if (victimPlayerBoardData.IsResourceProtected(resourceData, PlayerID))
            {
                continue;
            }

            int currentAmount = 0;
            TM_PlayerProductionResourceData victimResourceData = victimPlayerBoardData.ResourceBank[ResourceType];
            if (IsProduction)
            {
                currentAmount = victimResourceData.ProductionQuantity;
                int remainingProdInAttackedPlayer = currentAmount - Math.Abs(Amount);
                // Production victims qualify only if they stay at or above their minimum after
                // losing the full amount and hold more than zero.
                if (remainingProdInAttackedPlayer >= victimResourceData.MinimumProduction)
                {
                    if (currentAmount > maxAmount)
                    {
                        maxAmount = currentAmount;
                        victimPlayerID = PossibleVictims[i];
                    }
                }
            }
            else
            {
                currentAmount = victimResourceData.Quantity;
                if (currentAmount > 0)
                {
                    if (currentAmount > maxAmount)
                    {
                        maxAmount = currentAmount;
                        victimPlayerID = PossibleVictims[i];
                    }
                }
            }
        }
        return victimPlayerID;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        var event1 = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.StealResource);
        return event1;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        var resInfo = aGameActionEvent.ResourceInfo;
        int playerID = aGameActionEvent.TargetPlayerLocalID;
        bool isNeutral = playerID == NEUTRAL_PLAYER_ID;

        // A skipped steal or zero quantity changes nothing and only passes control on.
        if (playerID == NO_STEAL_PLAYER_ID || resInfo.Quantity == 0)
        {
            if (aCallback != null)
            {
                aCallback();
            }
            return;
        }

        if (!isNeutral)
        {
            TM_PlayerProductionResourceData victimResourceData = GameManager.Instance.Game.GameData.GetPlayerBoardData(playerID).ResourceBank[(EResourceType)resInfo.ResourceType];
            if (resInfo.IsProdResource)
            {
                // The event quantity is added as recorded, so a negative quantity lowers the
                // victim's production.
                victimResourceData.IncrementProductionQuantityValue(resInfo.Quantity);
            }
            else
            {
                int newQuantity = resInfo.Quantity;
                // A stock steal larger than the victim's holdings is cut to what they have, e.g.
                // -5 against 3 becomes -3, so the stock never goes below zero.
                if(resInfo.Quantity < 0 && victimResourceData.Quantity < Math.Abs(resInfo.Quantity))
                {
                    newQuantity = -1 * victimResourceData.Quantity;
                }

                victimResourceData.IncrementQuantityValue(newQuantity);
            }
        }

        // The acting player gains the absolute event quantity, also when the target is neutral and
        // nothing was taken.
        if (aGameActionEvent.KeepStolenResource)
        {
            TM_PlayerProductionResourceData victimResourceData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID).ResourceBank[(EResourceType)resInfo.ResourceType];
            if (resInfo.IsProdResource)
            {
                victimResourceData.IncrementProductionQuantityValue(Math.Abs(resInfo.Quantity));
            }
            else
            {
                victimResourceData.IncrementQuantityValue(Math.Abs(resInfo.Quantity));
            }
        }

        if (aCallback != null)
        {
            aCallback();
        }
    }
}
