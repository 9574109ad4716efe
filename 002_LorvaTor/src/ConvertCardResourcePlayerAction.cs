/*
 * Groups card-resource changes into one action. The spending entries come first, then the
 * resulting entries, each becoming its own AddResourceToCardPlayerAction on the same card. The
 * parent itself needs no input, is always playable and carries zero AI cost and value. Its event
 * holds -1 for player, user and action type, and handling it only invokes the callback, so any
 * effect comes from the children.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using System;
using System.Collections.Generic;

public class ConvertCardResourcePlayerAction : PlayerAction
{
    public ConvertCardResourcePlayerAction(int aPlayerID, int aCardID, List<AddResourceToCardAction> aSpendingActions, List<AddResourceToCardAction> aResultingActions) : base(aPlayerID)
    {
        for (int i = 0; i < aSpendingActions.Count; i++)
        {
            AddResourceToCardAction spendingAction = aSpendingActions[i];
            // The final false is passed the same way for both spending and resulting children; the
            // signed Value from the card data decides whether an entry removes or adds resources.
            AddChildAction(new AddResourceToCardPlayerAction(PlayerID, aCardID, spendingAction.ResourceType, spendingAction.CardResourceTarget, spendingAction.Value, spendingAction.MinimumAmountNeeded, false));
        }
        for (int i = 0; i < aResultingActions.Count; i++)
        {
            AddResourceToCardAction resultingAction = aResultingActions[i];
            AddChildAction(new AddResourceToCardPlayerAction(PlayerID, aCardID, resultingAction.ResourceType, resultingAction.CardResourceTarget, resultingAction.Value, resultingAction.MinimumAmountNeeded, false));
        }
    }
    
    #region Implementation of PlayerAction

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
        return 0f;
    }

    public override float EvaluateAIValueSpecific()
    {
        return 0f;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent gameActionEvent = new GameActionEvent(-1, -1, -1);
        return gameActionEvent;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Callback once action finished
        if (aCallback != null)
        {
            aCallback();
        }
    }

    #endregion
}
