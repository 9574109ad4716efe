/*
 * On Begin, replaces the stash service's current stash with a snapshot of the game. The snapshot
 * holds a Copy of the game data, the game state's current event index, and a new
 * RandomGeneratorService built from the current one. Update and End do nothing.
 */
using System;
using LorvaTor.StateMachine;
using UnityEngine;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class StashGameDataState : USerializableState
{
    public StashGameDataState() { }

    public override void Begin(IServiceProvider aServiceProvider)
    {
        StashGameDataService stashDataService = aServiceProvider.GetStashGameDataService();
        TM_Game game = aServiceProvider.GetCurrentGame();
        TM_GameData gameData = game.GameData;
        GameState gameState = game.GameInfo.GameState;
        RandomGeneratorService rngService = aServiceProvider.GetRandomGeneratorService();

        stashDataService.CurrentStash = new StashGameDataService.StashedGameData()
        {
            GameData = game.GameData.Copy<TM_GameData>(),
            GameStateEventIndex = game.GameInfo.GameState.CurrentEventIndex,
            RNGService = new RandomGeneratorService(rngService)
        };
    }

    public override void Update()
    {

    }

    public override void End()
    {
    }
}
