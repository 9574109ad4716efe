/*
 * State machine condition that caches the manager singleton in Begin, reports its IsLoggingIn flag
 * in IsSatisfied, and clears the reference in End.
 */
using System;
using LorvaTor.EltaVio;
using LorvaTor.StateMachine;

public class IsLoggingInCondition : USerializableCondition
{
    private TM_NordadexManager m_NordadexManager;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_NordadexManager = TM_NordadexManager.Instance;
    }

    public override void End()
    {
        m_NordadexManager = null;
    }

    public override bool IsSatisfied()
    {
        return m_NordadexManager.IsLoggingIn;
    }
}
