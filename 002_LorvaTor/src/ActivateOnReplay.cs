using System.Collections.Generic;
using LorvaTor;
using UnityEngine;

/// <summary>
/// Logic to activate a game object (and its children) when the replay flow started, and during it.
/// </summary>
public class ActivateOnReplay : MonoBehaviour
{
    [SerializeField] private List<EStateMachine> m_AllowedPhases;
    [SerializeField, Tooltip("When true, this object will be activate at the start of the replay. It will be activate at the end of the replay otherwise.")] private bool m_DoActivateOnReplayStart = true;

    private void Awake()
    {
        // Subscribed in Awake rather than OnEnable, so the object still hears replay changes while
        // it is hidden.
        GameFlow.GameReplayStatusChanged += OnReplayStatusChanged;
        // Starts hidden; only a replay status change in an allowed phase shows it.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Static event: without this, the destroyed object would keep receiving calls.
        GameFlow.GameReplayStatusChanged -= OnReplayStatusChanged;
    }

    /// <summary>
    /// Check the signal/flow state to see if this object i allowed to be activated.
    /// </summary>
    /// <param name="aSender"></param>
    /// <param name="aArgs"></param>
    protected virtual void OnReplayStatusChanged(object aSender, GameReplayStatusChangedArgs aArgs)
    {
        GameFlow gameFlow = MonoSingleton<GameManager>.Instance.Game.GameFlow;
        // Ignore changes in the other direction, and any change raised while a saved game is being
        // reloaded.
        if (aArgs.IsReplay != m_DoActivateOnReplayStart || gameFlow.IsReloadingGame)
        {
            return;
        }

        //Check if this object is allowed to be activate for the current phase
        EStateMachine currentPhase = gameFlow.CurrentPhase;

        // Phases not in the list leave the object as it was; this method never hides it.
        if (m_AllowedPhases.Contains(currentPhase))
        {
            gameObject.SetActive(true);
        }
    }
}
