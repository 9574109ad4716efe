using System;

using UnityEngine;

using LorvaTor.StateMachine;
using RentaBex.PlayReal.Plugin.Domain.GameState;

/// <summary>
/// <para>
/// Handle any game state event, that should modify the game data;
/// is somehow disconnected from the game flow, which basically allows the player to play.
/// </para>
/// </summary>
public abstract class HandleEventState : USerializableState
{
    //============================================================
    // Constructor
    //============================================================
    protected HandleEventState()
    {
    }

    //============================================================
    // Public API
    //============================================================
    /// <summary>
    /// this method should check the type of the event and return
    /// if the event can be handled by this instance of handleevent.
    /// </summary>
    public abstract bool CanHandle(IEvent aEventToHandle);
}

/// <summary>
/// <para>
/// "Modifies" the game data according to a given game state event instance.
/// This class is abstract since it still doesn't know which derivative instance of event we deal with.
/// </para>
/// </summary>
public abstract class HandleEventState<TEvent> : HandleEventState
    where TEvent : IEvent
{
    //============================================================
    // Fields
    //============================================================
    protected TM_EventProvider _EventProvider = null;

    /// <summary>
    /// Event handlers are static and are shared by every state handling this TEvent type.
    /// </summary>
    private TM_EventHistory m_HandledEventHistory = null;

    protected TM_Game _CurrentGame = null;
    protected TM_GameData _GameData = null;
    protected TM_GameInfo _GameInfo = null;

    //============================================================
    // Event
    //============================================================
    public static event Action<TEvent> StartHandlingGameStateEvent;
    public static event Action<TEvent> GameStateEventHandled;

    //============================================================
    // Public API
    //============================================================
    public sealed override void Begin(IServiceProvider aServiceProvider)
    {
        // Data is set up before the start event is raised, so its listeners see a ready state.
        InitializeData(aServiceProvider);

        if (null != StartHandlingGameStateEvent)
        {
            StartHandlingGameStateEvent((TEvent)_EventProvider.CurrentEvent);
        }

        // Assumes the current event is a TEvent; CanHandle is there so callers can check this
        // before entering.
        HandleEvent((TEvent)_EventProvider.CurrentEvent);
    }

    //------------------------------------------------------------
    public override void Update()
    {
    }

    //------------------------------------------------------------
    public sealed override void End()
    {
        CleanData();
    }

    //============================================================
    // Private API
    //============================================================
    public abstract void HandleEvent(TEvent aEventToHandle);

    //------------------------------------------------------------

    public virtual void InitializeData(IServiceProvider aServiceProvider)
    {
        _EventProvider = aServiceProvider.GetEventProvider();

        _CurrentGame = aServiceProvider.GetCurrentGame();
        m_HandledEventHistory = aServiceProvider.GetEventHistory();
        _GameData = _CurrentGame.GameData;
        _GameInfo = _CurrentGame.GameInfo;
    }

    //------------------------------------------------------------
    public virtual void CleanData()
    {
        _EventProvider = null;
        _CurrentGame = null;
        m_HandledEventHistory = null;
        _GameData = null;
        _GameInfo = null;
    }

    //------------------------------------------------------------
    public void UpdateEventStatus()
    {
        // Ignored if the current event changed during asynchronous playback, so another event is
        // not marked as handled.
        if (!(_EventProvider.CurrentEvent is TEvent))
        {
            return;
        }

        // Clears only the handling bit and leaves any other status flags as they were.
        _EventProvider.CurrentStatus &= ~TM_EventProvider.EStatus.ToHandle;
        // Recorded against the current generation, taken at the time of completion.
        m_HandledEventHistory.RegisterHandledEvent(_EventProvider.CurrentEvent, _GameData.GenerationLevel);

        if (null != GameStateEventHandled)
        {
            GameStateEventHandled((TEvent)_EventProvider.CurrentEvent);
        }
    }

    //============================================================
    // Public API
    //============================================================
    public sealed override bool CanHandle(IEvent aEventToHandle)
    {
        return aEventToHandle is TEvent;
    }
}
