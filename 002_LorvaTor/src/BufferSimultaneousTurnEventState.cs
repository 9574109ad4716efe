/*
 * Passes the event provider's current event to the simultaneous turn buffer once, when the state
 * begins. Update and End do nothing, so the state keeps no reference to either service after Begin
 * returns.
 */
using System;

using LorvaTor.StateMachine;

/// <summary>
/// <para>
/// Stores the current event in the simultaneous turn buffer.
/// </para>
/// </summary>
public class BufferSimultaneousTurnEventState : USerializableState
{
    //============================================================
    // Public API
    //============================================================
    public BufferSimultaneousTurnEventState()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_EventProvider eventProvider;
        eventProvider = aServiceProvider.GetEventProvider();

        SimultaneousTurnBuffer buffer;
        buffer = aServiceProvider.GetSimultaneousTurnBuffer();

        // Whatever CurrentEvent holds at Begin is buffered as is; no type check or null check is
        // made here.
        buffer.BufferEvent(eventProvider.CurrentEvent);
    }

    //============================================================
    // Public API
    //============================================================
    public override void Update()
    {
    }

    public override void End()
    {
    }
}
