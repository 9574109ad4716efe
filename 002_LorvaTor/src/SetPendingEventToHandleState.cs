/*
 * On Begin, takes the next pending event from the game state, advances the game state's event
 * index past it, and hands it to the event provider marked ToHandle. Subclasses change which event
 * is picked by overriding GetPendingEventToHandle.
 */
using System;
using LorvaTor.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using IEvent = RentaBex.PlayReal.Plugin.Domain.GameState.IEvent;

public class SetPendingEventToHandleState : USerializableState 
{
    //============================================================
    // INTERNAL MECANISM
    //============================================================
    //------------------------------------------------------------
    public SetPendingEventToHandleState() { }

    //------------------------------------------------------------
    public override void Begin(IServiceProvider aServiceProvider)
    {
        GameState gameState = aServiceProvider.GetCurrentGame().GameInfo.GameState;
        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        TM_EventHistory eventHistory = aServiceProvider.GetEventHistory();
        IEvent nextEvent = GetPendingEventToHandle(gameState, eventHistory);

        // With no event left, the provider keeps whatever event and status it already had.
        if (nextEvent != null)
        {
            eventProvider.SetCurrentProvidedEvent(nextEvent, TM_EventProvider.EStatus.ToHandle);
        }
    }
    //------------------------------------------------------------
    public override void Update() { }

    //------------------------------------------------------------
    public override void End() { }

    //------------------------------------------------------------
    protected virtual IEvent GetPendingEventToHandle(GameState aGameState, TM_EventHistory aEventHistory)
    {
        IEvent nextEvent = aGameState.GetNextEvent();
        // The index is advanced even when GetNextEvent returned null, so each call moves it by
        // exactly one.
        aGameState.CurrentEventIndex++;

        return nextEvent;
    }
}
