/*
 * Conditions that hold when the event provider's current event is of a given type and passes a
 * subclass test; the action variant accepts game action events whose type is end turn.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.StateMachine;

[Serializable]
public class ActionEndTurnEventCondition : EndTurnEventCondition<GameActionEvent>
{
    public override bool IsEndTurnEvent(GameActionEvent aInput)
    {
        // Any end-turn type counts here, pass or otherwise.
        return aInput.ActionType == (int)EActionType.EndTurn;
    }
}

public abstract class EndTurnEventCondition<TEvent> : USerializableCondition where TEvent : IEvent
{
    protected TM_EventProvider _EventProvider;
    
    public abstract bool IsEndTurnEvent(TEvent aInput);
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        _EventProvider = aServiceProvider.GetEventProvider();
    }

    public override void End()
    {
        _EventProvider = null;
    }

    public override bool IsSatisfied()
    {
        // Read on each check, so the result follows whatever event the provider holds now; a null
        // or other-typed event gives false.
        IEvent curEvent = _EventProvider.CurrentEvent;
        return curEvent is TEvent && IsEndTurnEvent((TEvent) curEvent);
    }
}
