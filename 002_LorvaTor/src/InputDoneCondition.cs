/*
 * Base class for conditions that are met when the event provider's current event has a given type
 * and its input is filled in. IsSatisfied checks the type, then calls IsEventValid. By default
 * IsEventValid rejects -1 in either player ID, and subclasses add field checks on top of
 * base.IsEventValid. Begin and End are sealed and call the overridable InitializeData and
 * CleanData, so a subclass can add setup without skipping the provider lookup.
 */
using System;

using UnityEngine;

using LorvaTor.StateMachine;
using RentaBex.PlayReal.Plugin.Domain.GameState;

public abstract class InputDoneCondition<TInput> : USerializableCondition
    where TInput : IEvent
{
    //============================================================
    // Fields
    //============================================================
    protected TM_EventProvider _EventProvider = null;

    //============================================================
    // Private API
    //============================================================
    protected InputDoneCondition()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public sealed override void Begin(IServiceProvider aServiceProvider)
    {
        InitializeData(aServiceProvider);
    }

    //------------------------------------------------------------

    public sealed override void End()
    {
        CleanData();
    }

    //------------------------------------------------------------

    public override bool IsSatisfied()
    {
        // The type test comes first and && short-circuits, so the cast cannot fail and a null
        // CurrentEvent gives false.
        return _EventProvider.CurrentEvent is TInput
            && IsEventValid((TInput)_EventProvider.CurrentEvent);
    }

    //============================================================
    // Protected API
    //============================================================
    protected virtual void InitializeData(IServiceProvider aServiceProvider)
    {
        _EventProvider = aServiceProvider.GetEventProvider();
    }

    //------------------------------------------------------------

    protected virtual void CleanData()
    {
        _EventProvider = null;
    }

    //------------------------------------------------------------

    // Event input should not default to -1 and thus valid.
    public virtual bool IsEventValid(TInput aInput)
    {
        // Example: PlayerLocalID 0 with ProxyPlayerLocalID -1 is rejected; both IDs must differ
        // from -1.
        return (-1 != aInput.PlayerLocalID
            && (-1 != aInput.ProxyPlayerLocalID));
    }
}
