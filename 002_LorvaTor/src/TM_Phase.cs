/*
 * A state machine that announces its own begin and end through static events shared by every
 * phase. The events are raised after the base work, so listeners see the phase already begun or
 * ended. Listeners such as ActivateOnPhase tell phases apart by StateMachineID.
 */
using System;
using LorvaTor.StateMachine;
using LorvaTor;

[Serializable]
public class TM_Phase : TM_StateMachine
{
    //============================================================
    // EXPOSED EVENTS
    //============================================================
    public static event Action<TM_Phase> PhaseStart = null;
    public static event Action<TM_Phase> PhaseEnd = null;

    //============================================================
    // INTERNAL MECANISM
    //============================================================
    //------------------------------------------------------------
    protected override void BeginState(IServiceProvider aServiceProvider)
    {
        base.BeginState(aServiceProvider);

        // The null check skips raising the event when nobody is subscribed.
        if (PhaseStart != null)
        {
            PhaseStart(this);
        }
    }
    
    //------------------------------------------------------------
    protected override void EndState()
    {
        base.EndState();

        if (PhaseEnd != null)
        {
            PhaseEnd(this);
        }
    }
}
