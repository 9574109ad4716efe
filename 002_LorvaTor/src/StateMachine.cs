/*
 * Int-keyed state machine whose states are registered with optional enter, update, fixed-update
 * and exit callbacks. SetState runs the old state's exit, then OnStateChanged, then the new
 * state's enter, before zeroing StateTimer and StateFrame. The owner must call Update and
 * FixedUpdate each frame for timing and per-state callbacks to run, and -1 stands for no state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachine
{
    private List<StateData> m_States = new List<StateData>();
    private StateData m_CurrentState;
    private int m_NextState = -1;
    public float StateTimer;
    public int StateFrame;

    public int CurrentState => m_CurrentState == null ? -1 : m_CurrentState.m_State;

    public Action<int, int> OnStateChanged;

    public class StateData
    {
        public int m_State;
        public Action<int> EnterState;
        public Action UpdateState;
        public Action FixedUpdateState;
        public Action<int> ExitState;
    }

    public void AddState(int aState, Action<int> aEnterState = null, Action aUpdateState = null, Action<int> aExitState = null, Action aFixedUpdateState =  null)
    {
        StateData data = new StateData();
        data.m_State = aState;
        data.EnterState = aEnterState;
        data.UpdateState = aUpdateState;
        data.FixedUpdateState = aFixedUpdateState;
        data.ExitState = aExitState;

        // Duplicate ids are not rejected; lookups use the first registered match.
        m_States.Add(data);
    }

    public void SetState(int aState, bool aForceTransition = false)
    {
        // Unless forced, switching to the current state or to one already being entered does
        // nothing; forcing re-runs exit and enter on the same state.
        if (!aForceTransition && m_CurrentState != null)
        {
            if (m_CurrentState.m_State == aState || aState == m_NextState)
            {
                return;
            }
        }

        StateData newState = m_States.Find(s => s.m_State == aState);
        if (newState == null)
        {
            Debug.LogError("State : " + aState + " not found");
            return;
        }

        StateData oldState = m_CurrentState;
        m_NextState = newState.m_State;
        // The current state is swapped before ExitState runs, so CurrentState inside the exit
        // callback already reports the new state.
        m_CurrentState = newState;

        if (oldState != null && oldState.ExitState != null)
        {
            oldState.ExitState(m_NextState);
        }

        m_NextState = -1;

        if (OnStateChanged != null)
        {
            OnStateChanged(oldState != null ? oldState.m_State : -1, newState.m_State);
        }

        if (m_CurrentState.EnterState != null)
        {
            m_CurrentState.EnterState(oldState != null ? oldState.m_State : -1);
        }

        StateTimer = 0;
        StateFrame = 0;
    }

    public void Update()
    {
        if (m_CurrentState == null || m_CurrentState.UpdateState == null)
        {
            return;
        }

        // Timer and frame advance only when the state has this callback; a state with both update
        // and fixed-update callbacks advances them from both.
        StateTimer += Time.deltaTime;
        StateFrame++;
        m_CurrentState.UpdateState();
    }

    public void FixedUpdate()
    {
        if (m_CurrentState == null || m_CurrentState.FixedUpdateState == null)
        {
            return;
        }

        StateTimer += Time.fixedDeltaTime;
        StateFrame++;
        m_CurrentState.FixedUpdateState();
    }
}
