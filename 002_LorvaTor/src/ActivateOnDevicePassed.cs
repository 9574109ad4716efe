using LorvaTor;
using UnityEngine;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

/// <summary>
/// UI Games specific, just enables the gameObject if current player has passed its device.
/// </summary>
public class ActivateOnDevicePassed : MonoBehaviour 
{
	/// <summary>
	/// Starts hidden and is shown by a handled PlayerChange, so it subscribes in Awake to keep
	/// listening while inactive.
	/// </summary>
	private void Awake()
	{
        HandleEventState<PlayerChange>.GameStateEventHandled += OnPlayerChangeHandled;
		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
        HandleEventState<PlayerChange>.GameStateEventHandled -= OnPlayerChangeHandled;
	}


    private void OnPlayerChangeHandled(PlayerChange aPlayerChange)
    {
        EStateMachine phase = MonoSingleton<GameManager>.Instance.Game.GameFlow.CurrentPhase;
        // Player changes during the PlayerOrder phase are ignored. Nothing here hides the object
        // again.
        if (phase != EStateMachine.PlayerOrder)
        {
            gameObject.SetActive(true);
        }
    }
}
