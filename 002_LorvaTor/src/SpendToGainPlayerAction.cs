/*
 * Bundles a card's spending part and its resulting part into one action whose own event does
 * nothing. Each constructor asks every effect or card action to create a player action from the
 * same player and card IDs and adds the non-null results as children, spending ones first and
 * resulting ones after. Its own checks always allow play, need no input and report zero value and
 * cost, so the work lies in the child actions.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using System;
using System.Collections.Generic;


public class SpendToGainPlayerAction : PlayerAction
{
    /// <summary>
    /// Builds the children from card effects; null sub-actions are skipped, and the spending
    /// children are added before the resulting ones.
    /// </summary>
    public SpendToGainPlayerAction(int aPlayerID, int aCardID, List<TM_CardEffect> aSpendingEffects, List<TM_CardEffect> aResultingEffects) : base(aPlayerID)
    {
        var actionArgs = new PlayerActionCreationArgs { PlayerID = aPlayerID, CardID = aCardID };

        for (int i = 0; i < aSpendingEffects.Count; i++)
        {
            var subAction = aSpendingEffects[i].CreatePlayerAction(actionArgs);
            if (subAction != null)
            {
                AddChildAction(subAction);
            }
        }

        for (int i = 0; i < aResultingEffects.Count; i++)
        {
            var subAction = aResultingEffects[i].CreatePlayerAction(actionArgs);
            if (subAction != null)
            {
                AddChildAction(subAction);
            }
        }
    }
    /// <summary>
    /// Same as the effect-based constructor, but builds the children from card actions.
    /// </summary>
    public SpendToGainPlayerAction(int aPlayerID, int aCardID, List<TM_CardAction> aSpendingActions, List<TM_CardAction> aResultingActions) : base(aPlayerID)
    {
        var actionArgs = new PlayerActionCreationArgs { PlayerID = aPlayerID, CardID = aCardID };

        for (int i = 0; i < aSpendingActions.Count; i++)
        {
            var subAction = aSpendingActions[i].CreatePlayerAction(actionArgs);
            if (subAction != null)
            {
                AddChildAction(subAction);
            }
        }

        for (int i = 0; i < aResultingActions.Count; i++)
        {
            var subAction = aResultingActions[i].CreatePlayerAction(actionArgs);
            if (subAction != null)
            {
                AddChildAction(subAction);
            }
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        return true;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override float EvaluateAIValueSpecific()
    {
        return 0;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        // The event carries -1 for player, user and action type, since this parent has no state
        // change of its own to record.
        var ev = new GameActionEvent(-1, -1, -1);
        return ev;
    }

    /// <summary>
    /// Only passes control on through the callback.
    /// </summary>
    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        if (aCallback != null)
        {
            aCallback();
        }
    }
}
