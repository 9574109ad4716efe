/*
 * On Begin, makes each player's selected draft cards their available cards; Update and End do
 * nothing.
 */
using System;
using System.Collections.Generic;
using LorvaTor.StateMachine;
using UnityEngine;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using IEvent = RentaBex.PlayReal.Plugin.Domain.GameState.IEvent;
public class SetDraftedCardsAsAvailableState : USerializableState
{
    public SetDraftedCardsAsAvailableState() { }

    public sealed override void Begin(IServiceProvider aServiceProvider)
    {
        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        TM_Game game = aServiceProvider.GetCurrentGame();
        List<int> playerLocalIdsList = game.GameInfo.GetPlayersLocalIDs();
        TM_GameData gameData = game.GameData;
        for (int i = 0; i < playerLocalIdsList.Count; i++)
        {
            int playerLocalId = playerLocalIdsList[i];
            TM_PlayerBoardData playerBoardData = gameData.GetPlayerBoardData(playerLocalId);
            // A fresh list copied from SelectedDraftCards is passed, so the available cards do not
            // share the selection's list instance. With no players, the loop does nothing.
            playerBoardData.SetAvailableCards(new List<int>(playerBoardData.SelectedDraftCards));
        }
    }

    public override void Update() { }

    public sealed override void End() { }
}
