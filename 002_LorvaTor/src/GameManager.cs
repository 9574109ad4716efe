/*
 * Singleton that owns the game data set, the deck map and the current TM_Game. SetCurrentGame
 * attaches the server connection's game info and notifies OnNewGame subscribers. EndCurrentGame
 * clears input and passive-effect listeners before dropping the game, so it needs a current game.
 * LoadGamescene hides menu screens and plays the background transition when a background screen
 * exists. It then loads the game scene additively and runs the caller's callback.
 */
using LorvaTor;
using System;
using LorvaTor.Audio;
using LorvaTor.Game.Screen;
using LorvaTor.InputModule;
using LorvaTor.ScreenModule;
using UnityEngine;
using UnityEngine.SceneManagement;
using Logger = LorvaTor.LoggerModule.Logger;

public class GameManager : MonoSingleton<GameManager>
{
    public TM_GameDataSet DataSet;
    public DeckMap DeckMap;

    public Action<TM_Game> OnNewGame;
    public TM_Game Game { get; private set; }

    public void SetCurrentGame(TM_Game aGame)
    {
        Game = aGame;
        // Game info always comes from the server connection and replaces whatever aGame already
        // held.
        Game.GameInfo = TM_NordadexManager.Instance.ServerConnection.GameInfo;

        if (OnNewGame != null)
        {
            OnNewGame(Game);
        }
    }

    public void EndCurrentGame()
    {
        MonoSingleton<InputManager>.Instance.OnTouchUpTrigger = null;
        // Must run while Game is still set, because it reads Game.GameData.
        DetachPlayerBoardListeners();
        Game = null;
    }

    private void DetachPlayerBoardListeners()
    {
        var lGameData = Game.GameData;
        if (lGameData == null) { return; }

        foreach (var keyValue in lGameData.PlayerBoardData)
        {
            keyValue.Value.PassiveEffectBank.DetachPassiveEffectsListeners();
        }
    }

    public void LoadGamescene(Action aCallback = null)
    {
        AudioInterface.StopMusic(2f);
        Logger.Log("Loading GameScene", ELogType.DataInitialization);
        MonoSingleton<ScreenManager>.Instance.HideAllScreens(new System.Collections.Generic.List<EScreen>() { EScreen.MainMenuScreen, EScreen.BackgroundScreen });
        // The scene load waits for the transition callback, so it starts only after the animation,
        // or at once when no background screen exists.
        TriggerPlanetAnimation(() =>
        {
            MonoSingleton<ScreenManager>.Instance.HideAllScreens(new System.Collections.Generic.List<EScreen>() { EScreen.LoadingScreen });
            // Additive mode keeps the scenes already loaded alongside the game scene.
            MonoSingleton<LorvaTor.ScreenModule.SceneManager>.Instance.LoadScene(EScene.Gamescene, LoadSceneMode.Additive, () =>
            {
                Logger.Log("Finished loading GameScene", ELogType.DataInitialization);
                if (aCallback != null)
                { aCallback(); }
            });
        });
    }

    private void TriggerPlanetAnimation(Action aCallback)
    {
        var lBackgroundScreen = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.BackgroundScreen) as BackgroundScreen;
        // With no background screen, the loading screen is shown and the callback runs at once,
        // synchronously.
        if (lBackgroundScreen == null)
        {
            MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.LoadingScreen);
            if (aCallback != null)
            {
                aCallback();
            }
        }
        else
        {
            lBackgroundScreen.StartTransitionToGamescene(aCallback);
        }
    }
}
