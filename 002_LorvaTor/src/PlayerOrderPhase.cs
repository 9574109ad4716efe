/*
 * Opens a new generation with a timed DOTween sequence. The HUD first shows only the global
 * parameters and the generation counter plays its effect. The generation level is then incremented
 * and temporary discounts are cleared for every player. Finally the HUD switches to the player
 * tabs and ReadyForPlayerChangeEvent turns true. When a game is being reloaded, every interval is
 * zero and the counter effect is skipped, so the same state is reached without waiting.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using LorvaTor;
using LorvaTor.ScreenModule;

public class PlayerOrderPhase : TM_Phase
{
    /// <summary>
    /// Serialized, yet InitializeData and CleanData both reset it to false, so only the sequence's
    /// last callback makes it true.
    /// </summary>
    [SerializeField]
    private bool m_ReadyForPlayerChangeEvent = false;
    public bool ReadyForPlayerChangeEvent
    {
        get
        {
            return m_ReadyForPlayerChangeEvent;
        }
        private set
        {
            m_ReadyForPlayerChangeEvent = value;
        }
    }

    protected override void InitializeData(IServiceProvider aServiceProvider)
    {
        base.InitializeData(aServiceProvider);

        ReadyForPlayerChangeEvent = false;
    }

    protected override void CleanData()
    {
        base.CleanData();

        ReadyForPlayerChangeEvent = false;
    }

    protected override void BeginState(IServiceProvider aServiceProvider)
    {
        base.BeginState(aServiceProvider);

        TM_Game lGame = aServiceProvider.GetCurrentGame();

        bool lIsReloadingGame = lGame.GameFlow.IsReloadingGame;

        HUDScreen lGameHUD = lGame.HUD;
        lGameHUD.HideSpecificHudElements(new List<EHudScreenElements>() { EHudScreenElements.PlayerTray, EHudScreenElements.PlayerTabs });
        lGameHUD.ShowSpecificHudElements(new List<EHudScreenElements>() { EHudScreenElements.GlobalParameters });

        // Live timing: 1.5 s, counter effect, 1 s, increment, 1 s, HUD swap, 1.5 s, ready, so the
        // flag turns true 5 s after the sequence starts.
        DOTween.Sequence()
            .AppendInterval(lIsReloadingGame ? 0f : 1.5f)
            .AppendCallback(() =>
            {
                if(!lIsReloadingGame)
                {
                    lGameHUD.GlobalParameters.GenerationLevelCounter.TriggerFXAnimation();
                }
            })
            .AppendInterval(lIsReloadingGame ? 0f : 1f)
            .AppendCallback(() =>
            {
                TM_GameData lGameData = lGame.GameData;

                // Also runs on reloads; only the delays and the counter effect differ.
                lGameData.IncrementGenerationLevel(1);

                lGameHUD.GlobalParameters.GenerationLevelCounter.SetCounter(lGameData.GenerationLevel);

                var lResetTemporaryDiscounts = lGameData.PlayerBoardData;
                foreach (var lPlayerData in lResetTemporaryDiscounts)
                {
                    // Both temporary discounts are cleared for every board in PlayerBoardData.
                    var lPassiveValues = lPlayerData.Value.PassiveValues;
                    lPassiveValues.ResetTemporaryCardDiscount();
                    lPassiveValues.ResetTemporaryGlobalParameterDiscount();
                }
            })
            .AppendInterval(lIsReloadingGame ? 0f : 1f)
            .AppendCallback(() =>
            {
                lGameHUD.HideSpecificHudElements(new List<EHudScreenElements>() { EHudScreenElements.GlobalParameters });
                lGameHUD.ShowSpecificHudElements(new List<EHudScreenElements>() { EHudScreenElements.PlayerTabs });
            })
            .AppendInterval(lIsReloadingGame ? 0f : 1.5f)
            .AppendCallback(() =>
            {
                ReadyForPlayerChangeEvent = true;
            });
    }
}
