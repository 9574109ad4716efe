/*
 * Makes the next event consumed from the simultaneous turn buffer the current event, marked
 * ToSave, the flag SaveEventState clears after saving.
 */
using LorvaTor.StateMachine;

public class SetBufferedEventToSaveState : USerializableState
{
    public override void Begin( IServiceProvider aServiceProvider )
    {
        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        SimultaneousTurnBuffer buffer = aServiceProvider.GetSimultaneousTurnBuffer();

        eventProvider.SetCurrentProvidedEvent( buffer.Consume(), TM_EventProvider.EStatus.ToSave );
    }

    public override void Update()
    {
    }

    public override void End()
    {
    }
}
