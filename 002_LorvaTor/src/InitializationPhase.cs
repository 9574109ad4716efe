/*
 * Prepares every player at game start: each player's action bank is rebuilt with the
 * always-available actions, then each board gets the serialized starting terraforming rating.
 * CustomInitializationPhase calls this first and then overwrites values.
 */
using System.Collections.Generic;
using LorvaTor;
using UnityEngine;
using LorvaTor.StateMachine;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using System;

public class InitializationPhase : TM_Phase
{
    [SerializeField]
    [Tooltip("Terraform rate at the start of the game.")]
    private int m_StartingTerraformRate;

    protected override void BeginState(IServiceProvider aServiceProvider)
    {
        base.BeginState(aServiceProvider);

        // Banks are rebuilt before ratings are set; the two loops read players from
        // GenerationPlayerOrder and GetPlayersLocalIDs respectively.
        InitializePlayerAIActionBanks();

        TM_Game lGame = GetCurrentGame();
        TM_GameInfo lGameInfo = lGame.GameInfo;
        TM_GameData lGameData = lGame.GameData;

        List<int> lPlayerLocalIDs = lGameInfo.GetPlayersLocalIDs();

        for (int i = 0; i < lPlayerLocalIDs.Count; ++i)
        {
            int lPlayerLocalID = lPlayerLocalIDs[i];
            TM_PlayerBoardData lPlayerBoardData = lGameData.GetPlayerBoardData(lPlayerLocalID);

            lPlayerBoardData.SetTerraformingRating(m_StartingTerraformRate);
        }
    }

    private void InitializePlayerAIActionBanks()
    {
        PlayerActionBank lPlayerActionBank = null;
        foreach (int lPlayerLocalId in GameManager.Instance.Game.GameInfo.GenerationPlayerOrder)
        {
            lPlayerActionBank = GameManager.Instance.Game.GameData.GetPlayerBoardData(lPlayerLocalId).PlayerActionBank;
            // The bank is reset first, so it holds only the actions added below.
            lPlayerActionBank.ResetActionBank();

            lPlayerActionBank.AddActions(PlayerActionFactory.CreateAllStandardProjectPlayerAction(lPlayerLocalId));
            lPlayerActionBank.AddActions(PlayerActionFactory.CreateAllAchievementPlayerAction(lPlayerLocalId));
            lPlayerActionBank.AddActions(PlayerActionFactory.CreateAllConversionPlayerAction(lPlayerLocalId));
            lPlayerActionBank.AddAction(new EndTurnPlayerAction(lPlayerLocalId), PlayerActionBank.EPlayerActionCategory.AvailableActions);
        }
    }
}
