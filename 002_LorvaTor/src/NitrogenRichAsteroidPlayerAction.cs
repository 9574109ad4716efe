/*
 * Attaches one child action that increases plant resources based on plant tags, configured with
 * fixed counts in the constructor. The action itself can always be played, has zero AI cost and
 * value, and needs no input. Its handler only invokes the callback, so any effect comes from the
 * child action.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using System;

public class NitrogenRichAsteroidPlayerAction : PlayerAction
{
    public NitrogenRichAsteroidPlayerAction(int aPlayerID) 
        : base(aPlayerID)
    {
        // The numeric arguments are passed unchanged to the child action.
        AddChildAction(new IncreaseResourceByTagConditionPlayerAction(aPlayerID, EResourceType.Plant, true, ETagType.Plant, 3, 1, 4));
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
        GameActionEvent lGameActionEvent = new GameActionEvent(PlayerID, MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.NitrogenRichAsteroid);
       
        return lGameActionEvent;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        
       
        // This handler changes no state; it only signals completion when a callback is supplied.
        if (aCallback != null)
        {
            aCallback.Invoke();
        }
    }
}
