using LorvaTor;
using LorvaTor.StateMachine;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;

/// <summary>
/// Specific and simple logic to test a condition before activating the game object (and its children).
/// If no condition is fullfil the object stay hide.
/// </summary>
public class ActivateOnPhaseWithCondition<TCondition> : ActivateOnPhase where TCondition : USerializableCondition
{
    /// <summary>
    /// Compared with the condition's result; the base activation logic runs only when the two
    /// match, otherwise the object stays as it is.
    /// </summary>
    [SerializeField, Tooltip("When true, the condition must be satisfied to activate this object. When false, the condition must not be satisfied to activate this object.")] private bool m_IsSatisfied;

    private TCondition m_Condition;

    protected override void Awake()
    {
        // Looked up once at Awake, so the condition instance is fixed for the lifetime of this
        // component.
        m_Condition = MonoSingleton<GameManager>.Instance.Game.GetCondition<TCondition>();

        string message = string.Format("Couldn't find a condition of type \"{0}\" in the game flow \"{1}\".", typeof(TCondition).Name, MonoSingleton<GameManager>.Instance.Game.GameInfo.CurrentStateMachineID);

        // Runs after the condition is resolved, so any phase update triggered by the base already
        // has a condition to test.
        base.Awake();
    }
    /// <summary>
    /// Activate or hide base on the condition.
    /// </summary>
    /// <param name="aPhaseStateMachineID"></param>
    protected override void UpdateGameObjectActiveState(EStateMachine aPhaseStateMachineID)
    {
        // With m_IsSatisfied false, the object is shown only while the condition is not satisfied.
        if(m_Condition.IsSatisfied() == m_IsSatisfied)
        {
            base.UpdateGameObjectActiveState(aPhaseStateMachineID);
        }
    }
}
