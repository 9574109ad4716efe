/*
 * Stores the current event in the game state, writes the save game, then clears only the ToSave
 * bit of the provider's status.
 */
using RentaBex.PlayReal.Plugin.Domain.GameState;

using LorvaTor;
using LorvaTor.StateMachine;

// A USerializableState that saves the current event.
public class SaveEventState : USerializableState
{
    public override void Begin( IServiceProvider aServiceProvider )
    {
        TM_GameInfo gameInfo = aServiceProvider.GetCurrentGame().GameInfo;
        IEvent currentEvent = aServiceProvider.GetEventProvider().CurrentEvent;

        gameInfo.GameState.SaveEvent( currentEvent );
        SaveGameManager.Instance.SaveCurrentGame();

        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        // The AND with the complement keeps every other status bit, such as ToInput.
        eventProvider.CurrentStatus &= ~TM_EventProvider.EStatus.ToSave;
    }

    public override void Update()
    {
    }

    public override void End()
    {
    }
}
