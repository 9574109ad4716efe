/*
 * Shows or hides the attached GameObject by comparing a configured phase ID with phases reported
 * by TM_Phase events, subscribing in Awake to either the start or the end event and unsubscribing
 * from that same one in OnDestroy.
 */
using LorvaTor;
using UnityEngine;

/// <summary>
/// Tool for triggering the activation or deactivation of a gameObject in a specificied phase of the game.
/// </summary>
public class ActivateOnPhase : MonoBehaviour 
{
	[Tooltip("The phase in which we want to activate the game object this script is attached to.")]
	[SerializeField]
    private EStateMachine m_PhaseStateMachineID;
	[Tooltip("If true, will activate when phase specified starts. Otherwise will activate when phase ends.")]
	[SerializeField]
	private bool m_ActivateOnPhaseStart = true;

	protected virtual void Awake()
	{
		if (m_ActivateOnPhaseStart)
		{
			TM_Phase.PhaseStart += UpdateGameObjectActiveState;
			// Syncs with the phase already running, so the state is right before the next start
			// event arrives.
			UpdateGameObjectActiveState(MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase);
		}
		else
		{
			TM_Phase.PhaseEnd += UpdateGameObjectActiveState;
		}
	}

	private void OnDestroy()
	{
		if (m_ActivateOnPhaseStart)
		{
			TM_Phase.PhaseStart -= UpdateGameObjectActiveState;
		}
		else
		{
			TM_Phase.PhaseEnd -= UpdateGameObjectActiveState;
		}
	}

	protected virtual void UpdateGameObjectActiveState(EStateMachine aPhaseStateMachineID)
	{
		// In end mode this activates when the configured phase ends and deactivates when any other
		// phase ends.
		bool isActive = m_PhaseStateMachineID == aPhaseStateMachineID;

		if (isActive != gameObject.activeSelf)
		{
			gameObject.SetActive(isActive);
		}
	}

	protected virtual void UpdateGameObjectActiveState(TM_Phase aPhase)
	{
		UpdateGameObjectActiveState(aPhase.StateMachineID);
	}
}
