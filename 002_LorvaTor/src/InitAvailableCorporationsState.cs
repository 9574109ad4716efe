/*
 * Offers corporations at game start by drawing a separate batch for each player and storing it as
 * that player's available corporations. Subclasses change the offer by overriding
 * GetAvailableCorporations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LorvaTor.StateMachine;
using LorvaTor;
using LorvaTor.ScreenModule;
using LorvaTor.Localization;

public class InitAvailableCorporationsState : USerializableState
{
    [SerializeField]
    [Tooltip("Amount of corporation cards to draw at the start of the phase.")]
    private int m_CorporationCountToDraw = 2;

    public InitAvailableCorporationsState() : base()
    {
    }

    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game lGame = aServiceProvider.GetCurrentGame();
        TM_GameData lGameData = lGame.GameData;
        List<int> lPlayersLocalIDs = lGame.GameInfo.GetPlayersLocalIDs();

        List<ECorporationType> lDrawnCorporations = null;

        // Players are served in GetPlayersLocalIDs order, each with a newly drawn list; unlike the
        // card state, no remaining-count check is made here.
        for (int i = 0; i < lPlayersLocalIDs.Count; ++i)
        {
            lDrawnCorporations = GetAvailableCorporations(lGameData);

            TM_PlayerBoardData lPlayerBoardData = lGameData.GetPlayerBoardData(lPlayersLocalIDs[i]);
            lPlayerBoardData.SetAvailableCorporations(lDrawnCorporations);
        }
    }

    public override void Update()
    {
    }

    public override void End()
    {   
    }

    protected virtual List<ECorporationType> GetAvailableCorporations(TM_GameData aGameData)
    {
        List<ECorporationType> lCorporations = aGameData.DrawCorporations(m_CorporationCountToDraw);

        return lCorporations;
    }
}
