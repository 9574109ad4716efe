/*
 * Fires a UnitySenderEvent, with the state machine as sender, when that machine's current state is
 * the expected one. The check runs each time the object is enabled and whenever TryInvokeAction is
 * called from elsewhere.
 */
using System;
using LorvaTor;
using LorvaTor.Events;
using LorvaTor.StateMachine;
using UnityEngine;

public class InvokeActionForExpectedState : MonoBehaviour
{
    [SerializeField]
    [Tooltip("State machine to check the current state on Enable.")]
    private USerializableStateMachine m_StateMachine = null;

    [SerializeField]
    [Tooltip("Expected current state of the state machine.")]
    private USerializableState m_ExpectedState = null;

    [SerializeField]
    [Tooltip("Action to invoke when the current state matches the expected state.")]
    private UnitySenderEvent m_Action = null;

    void OnEnable()
    {
        if (null == m_StateMachine)
        {
            return;
        }

        TryInvokeAction(m_StateMachine);
    }

    public void TryInvokeAction(UnityEngine.Object aSender)
    {
        // A sender that is not a USerializableStateMachine becomes null here, and nothing is
        // invoked.
        IStateMachine stateMachine = aSender as USerializableStateMachine;

        if (null != stateMachine && stateMachine.CurrentState == m_ExpectedState)
        {
            m_Action.Invoke(aSender);
        }
    }
}
