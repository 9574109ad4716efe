/*
 * Wraps the game's top-level state machine: Initialize binds it to a TM_Game and starts it, and
 * each Update ticks it unless the flow is not started or is paused. After loading, the flow stays
 * in a reloading state until the current event index reaches the number of events the game state
 * held at Initialize. It then hides the loading screen and raises the static GameReloadingDone
 * event. The static GameReplayStatusChanged event fires only when the replay flag really changes.
 * Pause and Resume toggle a flag, and the active tutorial step can hold Resume back.
 */
using System;
using LorvaTor;
using LorvaTor.LoggerModule;
using LorvaTor.ScreenModule;
using UnityEngine;
using Logger = LorvaTor.LoggerModule.Logger;

[Serializable]
public class GameFlow
{
    /// <summary>
    /// Static, so subscribers hear changes from any GameFlow instance and must unsubscribe
    /// themselves.
    /// </summary>
    public static event EventHandler<GameReplayStatusChangedArgs> GameReplayStatusChanged;
    public static event Action GameReloadingDone;
    private bool m_IsReplay;

    [SerializeField]
    [ReadOnly]
    private TM_StateMachine m_StateMachine;
    /// <summary>
    /// Number of events already in the game state at Initialize. Reloading cannot end before
    /// CurrentEventIndex reaches it.
    /// </summary>
    private int m_ReloadIndex;
    private TM_GameInfo m_GameInfo;
    private TM_EventProvider m_EventProvider;

    [SerializeField]
    [ReadOnly]
    private bool m_IsReloadingGame;

    public EStateMachine CurrentPhase
    {
        get
        {
            if (!IsStarted)
            {
                return EStateMachine.None;
            }
            // Only a nested TM_StateMachine state reports a phase. Any other state type yields
            // None.
            TM_StateMachine lTMStateMachine = m_StateMachine.CurrentState as TM_StateMachine;
            if (lTMStateMachine == null)
            {
                return EStateMachine.None;
            }
            return lTMStateMachine.StateMachineID;
        }
    }

    public bool IsReplay
    {
        get
        {
            return m_IsReplay;
        }
        set
        {
            // Setting the same value does nothing, so listeners only see real transitions.
            if (value == IsReplay)
            { return; }

            m_IsReplay = value;
            if (GameReplayStatusChanged != null)
            {
                GameReplayStatusChangedArgs lEventArgs = new GameReplayStatusChangedArgs();
                lEventArgs.IsReplay = IsReplay;
                GameReplayStatusChanged(this, lEventArgs);
            }
        }
    }

    public bool IsStarted
    {
        get
        {
            return m_StateMachine != null && m_StateMachine.IsStarted();
        }
    }

    public bool IsPaused { get; private set; }

    public bool IsReloadingGame
    {
        get
        {
            return m_IsReloadingGame;
        }

        private set
        {
            if (value == m_IsReloadingGame)
            { return; }

            m_IsReloadingGame = value;

            // Only the change to false raises GameReloadingDone. Entering the reloading state
            // raises nothing.
            if (GameReloadingDone != null && !m_IsReloadingGame)
            { GameReloadingDone(); }
        }
    }

    public void Initialize(TM_Game aGame)
    {
        m_GameInfo = aGame.GameInfo;
        // Set before the state machine starts, so the first Update already treats the game as
        // reloading.
        IsReloadingGame = true;
        // Example: a state holding 120 events gives a reload index of 120, so reloading ends no
        // earlier than CurrentEventIndex 120.
        m_ReloadIndex = m_GameInfo.GameState.Base.Events.Count;
        m_EventProvider = aGame.GetEventProvider();

        m_StateMachine = aGame.GetCurrentStateMachine();
        m_StateMachine.Begin(aGame);
    }

    public void Update()
    {
        // Also makes Update before Initialize return here, since IsStarted is false while
        // m_StateMachine is null.
        if (!IsStarted || IsPaused)
        {
            return;
        }

        CheckForLoadingIndex();

        m_StateMachine.Update();
    }

    private void CheckForLoadingIndex()
    {
        int lMyLocalId = m_GameInfo.GetMyPlayerLocalId();

        // All five conditions must hold: the flow is still reloading, the event provider has no
        // ToHandle flag, the reload index is reached, the machine is past
        // CustomInitializationPhase, and the local player is not resuming a synchronous game.
        if (IsReloadingGame
            && !BitMaskHelper.HasFlags(m_EventProvider.CurrentStatus, TM_EventProvider.EStatus.ToHandle)
            && m_GameInfo.GameState.CurrentEventIndex >= m_ReloadIndex
            && !(m_StateMachine.CurrentState is CustomInitializationPhase)
            && !m_GameInfo.IsPlayerResumingSynchronousGame(lMyLocalId))
        {
            IsReloadingGame = false;
            MonoSingleton<ScreenManager>.Instance.HideScreenIfShowed(EScreen.LoadingScreen);
        }
    }

    public void Pause()
    {
        Logger.Log("GameFlow paused.", ELogType.StateMachine);
        IsPaused = true;
    }

    public void Stop()
    {
        if (IsStarted)
        {
            m_StateMachine.End();
        }
    }

    public void Resume(bool aFromTutorial = false)
    {
        // Unless the tutorial itself calls Resume, a tutorial step flagged PauseGameFlowOnStep
        // keeps the flow paused.
        if (!aFromTutorial && TM_TutorialManager.Instance.IsTutorialActive() && TM_TutorialManager.Instance.CurrentTMTutorial.CurrentTMStep.PauseGameFlowOnStep)
        { return; }

        Logger.Log("GameFlow resumes.", ELogType.StateMachine);
        IsPaused = false;
    }
}
