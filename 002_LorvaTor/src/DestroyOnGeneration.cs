using LorvaTor;
using UnityEngine;

/// <summary>
/// This script ensure the game object it is attach to and its direct children will be destroyed during a game generation.
/// </summary>
public class DestroyOnGeneration :MonoBehaviour
{
    [Tooltip("The generation level we will destroy the game object this script is attached to.")]
    [SerializeField] private int m_GenerationLevelToDestroy;

    /// <summary>
    /// Register for game data's changed generation callback.
    /// </summary>
    private void Awake()
    {
        // Checked once at wake, so an object created after the level was reached is destroyed
        // straight away.
        TM_GameData gameData = MonoSingleton<GameManager>.Instance.Game.GameData;
        CheckToDestroyAtGeneration(gameData.GenerationLevel);
        MonoSingleton<GameManager>.Instance.Game.GameData.OnGenerationLevelChanged += CheckToDestroyAtGeneration;
    }
    /// <summary>
    /// Unregister from game data's changed generation callback.
    /// </summary>
    private void OnDestroy()
    {
        // During shutdown the manager or the game may already be gone, so unsubscribing is
        // skipped.
        if (MonoSingleton<GameManager>.IsInstantiated && MonoSingleton<GameManager>.Instance.Game != null)
        {
            // Without this, the level change event would call into a destroyed object.
            MonoSingleton<GameManager>.Instance.Game.GameData.OnGenerationLevelChanged -= CheckToDestroyAtGeneration;
        }
    }

    /// <summary>
    /// Destroy the game object this script is attached to if its generation level has been reach.
    /// </summary>
    /// <param name="aGenerationLevel">The current generation level of the game.</param>
    private void CheckToDestroyAtGeneration(int aGenerationLevel)
    {
        // Destroyed at the configured level and at any level above it, for example levels 3, 4 and
        // 5 for a value of 3.
        if(aGenerationLevel >= m_GenerationLevelToDestroy)
        {
            Destroy(gameObject);
        }
    }
}
