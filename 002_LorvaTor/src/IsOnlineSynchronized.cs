/*
 * Condition that is met when the online synchronization service's IsSynchronized property is true.
 * The service is cached in Begin and dropped in End.
 */
using System;

using UnityEngine;

using LorvaTor.EltaVio;
using LorvaTor.StateMachine;

public class IsOnlineSynchronized : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private OnlineSynchronizationService m_OnlineSynchronizationService = null;

    //============================================================
    // Private API
    //============================================================
    public IsOnlineSynchronized()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        // IsSatisfied dereferences this reference, so it can only be evaluated between Begin and
        // End.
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
        // IsSynchronized is a separate property from the two flags CommitActionToServer sets, and
        // it is the only one read here.
        return m_OnlineSynchronizationService.IsSynchronized;
    }
}
