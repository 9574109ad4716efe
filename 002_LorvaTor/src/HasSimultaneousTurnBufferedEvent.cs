/*
 * Condition that holds while the simultaneous turn buffer, fetched from the service provider on
 * Begin, has a buffered event.
 */
using LorvaTor.StateMachine;

public class HasSimultaneousTurnBufferedEvent : USerializableCondition
{
    private SimultaneousTurnBuffer m_SimultaneousTurnBuffer;
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_SimultaneousTurnBuffer = aServiceProvider.GetSimultaneousTurnBuffer();
    }

    public override void End()
    {
        m_SimultaneousTurnBuffer = null;
    }

    public override bool IsSatisfied()
    {
        return null != m_SimultaneousTurnBuffer.BufferedEvent;
    }
}
