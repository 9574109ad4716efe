/*
 * Condition that is met once the online synchronization service reports the game state as
 * synchronized. CommitActionToServer sets that flag when the server answers its end-of-turn
 * message.
 */
using System;

using UnityEngine;

using LorvaTor.EltaVio;
using LorvaTor.StateMachine;

public class IsGameStateSynchronized : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private OnlineSynchronizationService m_OnlineSynchronizationService = null;

    //============================================================
    // Private API
    //============================================================
    public IsGameStateSynchronized()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        // The service is taken in Begin and dropped in End, so IsSatisfied can only be evaluated
        // between the two calls.
        m_OnlineSynchronizationService = aServiceProvider.GetOnlineSynchronization();
    }

    //------------------------------------------------------------
    public override void End()
    {
        m_OnlineSynchronizationService = null;
    }

    //------------------------------------------------------------
    public override bool IsSatisfied()
    {
        // The flag is read on every check; this condition never resets it.
        return m_OnlineSynchronizationService.IsGameStateSynchronized;
    }
}
