/*
 * Routes the event provider's current event to a handler state: once the base checks pass, it
 * moves to the first state in EventHandlerStates whose CanHandle accepts the event. The provider
 * is cached in Begin and cleared in End, so the transition must only be evaluated between those
 * calls.
 */
using System;
using System.Collections.Generic;
using LorvaTor.StateMachine;
using IEvent = RentaBex.PlayReal.Plugin.Domain.GameState.IEvent;

[Serializable]
public class ToHandleTransition : FromSpecificStateTransition
{
    //============================================================
    // EXPOSED MEMBERS
    //============================================================
    //------------------------------------------------------------
    public List<HandleEventState> EventHandlerStates;

    //============================================================
    // INTERNAL MEMBERS
    //============================================================
    //------------------------------------------------------------
    private TM_EventProvider m_EventProvider;

    //------------------------------------------------------------
    public override void Begin(IServiceProvider aServiceProvider)
    {
        base.Begin(aServiceProvider);

        m_EventProvider = aServiceProvider.GetEventProvider();
    }

    //------------------------------------------------------------
    public override void End()
    {
        base.End();

        m_EventProvider = null;
    }

    //------------------------------------------------------------
    public override bool CanTransitionToNextState(IState aCurrentState)
    {
        if (!base.CanTransitionToNextState(aCurrentState))
        {
            return false;
        }

        // Without a handler for the event, the transition stays closed even when the base checks
        // pass.
        HandleEventState nextEventHandlingState = GetNextState(m_EventProvider.CurrentEvent);

        return nextEventHandlingState != null;
    }

    //------------------------------------------------------------
    public override void TransitionToNextState(IStateMachine aStateMachine)
    {
        // The handler is looked up again and written into NextState, replacing any serialized
        // value, before the base assigns it; the same current event yields the same handler as in
        // the check.
        NextState = GetNextState(m_EventProvider.CurrentEvent);
        
        base.TransitionToNextState(aStateMachine);
    }

    //------------------------------------------------------------
    public HandleEventState GetNextState(IEvent aEventToHandle)
    {
        // List order matters, because the first handler that accepts wins. Example: with [A, B]
        // where both accept, A is chosen.
        for (int i = 0; i < EventHandlerStates.Count; i++)
        {
            HandleEventState eventHandler = EventHandlerStates[i];

            if (eventHandler.CanHandle(aEventToHandle))
            {
                return eventHandler;
            }
        }

        return null;
    }
}
