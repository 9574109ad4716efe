/*
 * Base condition that holds once the current generation's event history has at least one event of
 * the given type that IsEventValid accepts. Begin caches the history, game data and local player
 * ID for subclasses, and End clears them. By default an event is valid when the local player sent
 * it.
 */
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.StateMachine;

public abstract class HasLocalPlayerPlayed<TEvent> : USerializableCondition where TEvent : IEvent
{
    private TM_EventHistory m_EventHistory;
    
    protected TM_GameData _GameData;
    protected int _MyPlayerID;
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_EventHistory = aServiceProvider.GetEventHistory();

        TM_Game game = aServiceProvider.GetCurrentGame();
        _GameData = game.GameData;
        _MyPlayerID = game.GameInfo.GetMyPlayerLocalId();
    }

    public override void End()
    {
        m_EventHistory = null;
        _GameData = null;
        _MyPlayerID = 0;
    }

    public override bool IsSatisfied()
    {
        // Fetched anew on each check for the game's current generation level; an empty list gives
        // false.
        List<TEvent> history = m_EventHistory.GetGenerationEventHistory<TEvent>(_GameData.GenerationLevel);
        for (int i = 0; i < history.Count; i++)
        {
            TEvent eventInHistory = history[i];
            if (IsEventValid(eventInHistory))
            {
                return true;
            }
        }

        return false;
    }

    protected virtual bool IsEventValid(TEvent aEvent)
    {
        return aEvent.PlayerLocalID == _MyPlayerID;
    }
}
