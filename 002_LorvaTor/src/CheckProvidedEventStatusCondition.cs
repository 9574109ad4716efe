/*
 * Caches the event provider on Begin and holds when the provider's current status has the flags
 * chosen in the inspector, so several flags can be required at once.
 */
using LorvaTor;
using LorvaTor.StateMachine;
using UnityEngine;

public class CheckProvidedEventStatusCondition : USerializableCondition
{
    [SerializeField]
    private TM_EventProvider.EStatus m_StatusToCheck;

    protected TM_EventProvider _EventProvider;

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
        return _EventProvider.CurrentStatus.HasFlags(m_StatusToCheck);
    }
}
