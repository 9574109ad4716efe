/*
 * Prepares drafting by giving every player in generation order a new, empty set of selected draft
 * cards, dropping any earlier selection. Update and End do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LorvaTor.StateMachine;

public class InitDraftCardState : USerializableState
{
    public InitDraftCardState() : base()
    {
    }

    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game lGame = aServiceProvider.GetCurrentGame();
        TM_GameData lGameData = lGame.GameData;
        List<int> lPlayersLocalIDs = lGame.GameInfo.GenerationPlayerOrder;

        for (int i = 0; i < lPlayersLocalIDs.Count; ++i)
        {
            int lPlayerLocalID = lPlayersLocalIDs[i];
            TM_PlayerBoardData lPlayerBoardData = lGameData.GetPlayerBoardData(lPlayerLocalID);
            // Each player gets a fresh set, so no two boards share the same collection.
            lPlayerBoardData.SelectedDraftCards = new HashSet<int>();
        }
    }

    public override void Update()
    {
    }

    public override void End()
    {
    }
}
