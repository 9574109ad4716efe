using System;

using UnityEngine;

using LorvaTor.StateMachine;
using RentaBex.PlayReal.Plugin.Domain.GameState;

/// <summary>
/// Applies the stashed game data to the current game:
/// rewinds the game state, replaces the game data, redraws the board
/// and restores the random generator.
/// </summary>
public class ApplyStashedGameDataState : USerializableState
{
    //============================================================
    // Constructor
    //============================================================
    public ApplyStashedGameDataState()
    {
    }

    //============================================================
    // Events
    //============================================================
    public static event Action<StashGameDataService.StashedGameData> StashedGameDataApplied;

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        // Consuming the stash means the data is applied at most once per stash.
        var stasher = aServiceProvider.GetStashGameDataService();

        StashGameDataService.StashedGameData stashedGameData;
        stashedGameData = stasher.Consume();

        if (null == stashedGameData)
        {
            // An empty stash leaves the game as it is, so entering this state without stashed data
            // does nothing.
            return;
        }

        TM_Game currentGame;
        currentGame = aServiceProvider.GetCurrentGame();

        RandomGeneratorService randomService;
        randomService = aServiceProvider.GetRandomGeneratorService();

        ApplyStashedGameData(
            stashedGameData,
            currentGame,
            randomService);
    }

    //------------------------------------------------------------

    public override void Update()
    {
    }

    //------------------------------------------------------------

    public override void End()
    {
    }

    //============================================================
    // Private API
    //============================================================
    private void ApplyStashedGameData(
        StashGameDataService.StashedGameData stashedGameData,
        TM_Game game,
        RandomGeneratorService aRNGService)
    {
        // The event index is rewound before the data is replaced, so that replayed events start
        // from the restored snapshot.
        ResetGameState(
            game.GameInfo.GameState,
            stashedGameData.GameStateEventIndex);

        game.ForceSetGameData(stashedGameData.GameData); // Replaces the game data.
        game.Board.RedrawBoardBasedOnGameData();

        // Copying the saved generator state makes the rolls after restore follow the same sequence
        // as before.
        aRNGService.DeepCopy(stashedGameData.RNGService); // copies the saved RNG service, to get the same seed and use the same sequence of number generation.

        if(null != StashedGameDataApplied)
        {
            StashedGameDataApplied(stashedGameData);
        }
    }

    /// <summary>
    /// Is used for resuming a game effects, the game state, the game data...
    /// </summary>
    private void ResetGameState(GameState gameState, int aResetIndex)
    {
        // Every action event between the saved index and the current index is marked unplayed, so
        // it can be played again; if the saved index is ahead, nothing is cleared.
        for (int i = aResetIndex; i < gameState.CurrentEventIndex; i++)
        {
            IEvent eventToReset;
            eventToReset = gameState.Base.Events[i];

            var gameActionEvent = eventToReset as RentaBex.PlayReal.Game.Domain.GameState.Events.GameActionEvent;
            if(null != gameActionEvent)
            {
                gameActionEvent.ResetHasPlayedAction(); // Force all actions in this event to reset to unplayed.
            }
        }

        // Moves the index back even when no event needed a reset.
        gameState.ForceSetCurrentEventIndex(aResetIndex);
    }
}
