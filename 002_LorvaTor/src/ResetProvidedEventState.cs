/*
 * Clears the event provider once on Begin; Update and End do nothing.
 */
using LorvaTor.StateMachine;

// A StateMachine that resets the current event
public class ResetProvidedEventState : USerializableState
{
    public override void Begin( IServiceProvider aServiceProvider )
    {
        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        eventProvider.Reset();
    }

    public override void Update()
    {
    }

    public override void End()
    {
    }
}
