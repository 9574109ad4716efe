/*
 * Condition that is true when the event provider's current event is a PlayerChange. The provider
 * is cached in Begin and released in End. Each check reads CurrentEvent again, so the result
 * follows the provider.
 */
using UnityEngine;

using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.StateMachine;

/// <summary>
/// Is true when the current event is a PlayerChange.
/// </summary>
/// <seealso cref="LorvaTor.StateMachine.USerializableCondition" />
public class IsProvidedEventPlayerChange : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    protected TM_EventProvider m_EventProvider;

    //============================================================
    // Private API
    //============================================================
    public IsProvidedEventPlayerChange()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        // The provider is taken here, and IsSatisfied needs it to be set.
        m_EventProvider = aServiceProvider.GetEventProvider();
    }

    //------------------------------------------------------------

    public override void End()
    {
        m_EventProvider = null;
    }

    //------------------------------------------------------------

    public override bool IsSatisfied()
    {
        // A null current event, or an event of any other type, gives false.
        return m_EventProvider.CurrentEvent is PlayerChange;
    }
}
