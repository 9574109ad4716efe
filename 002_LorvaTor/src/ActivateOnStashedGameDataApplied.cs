using UnityEngine;

/// <summary>
/// Specific logic to activate a game object (and its children) when the stashed game data are fully applied to the game.
/// </summary>
public class ActivateOnStashedGameDataApplied : MonoBehaviour
{
    /// <summary>
    /// Register for ApplyStashedGameDataState.StashedGameDataApplied event.
    /// </summary>
    private void Awake()
    {
        // Subscribed in Awake so that the event is still received after the object is hidden
        // below.
        ApplyStashedGameDataState.StashedGameDataApplied += OnStashedGameDataApplied;
        // Hidden until the stashed data have been applied.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Static event, so it must be removed to stop calls on a destroyed object.
        ApplyStashedGameDataState.StashedGameDataApplied -= OnStashedGameDataApplied;
    }

    private void OnStashedGameDataApplied(StashGameDataService.StashedGameData aArgs)
    {
        gameObject.SetActive(true);
    }
}
