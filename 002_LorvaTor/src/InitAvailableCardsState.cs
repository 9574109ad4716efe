/*
 * Deals each player, in generation order, a fixed number of research cards into their
 * available-card offer at the start of a research round. If the action deck cannot cover every
 * player, nothing is dealt.
 */
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.StateMachine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InitAvailableCardsState : USerializableState
{
    [SerializeField]
    [Tooltip("Amount of cards to draw at the start of the phase.")]
    private int m_CardCountToDraw = 4;
    public int CardCountToDraw { get { return m_CardCountToDraw; } }
    
    public InitAvailableCardsState() : base()
    {
    }

    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game lGame = aServiceProvider.GetCurrentGame();
        TM_GameData lGameData = lGame.GameData;
        List<int> lPlayersLocalIDs = lGame.GameInfo.GenerationPlayerOrder;

        // Example: 4 cards for 3 players needs 12; with 10 cards left, no player draws and the
        // state returns.
        if(lGameData.CountRemaningActionCard() < m_CardCountToDraw * lPlayersLocalIDs.Count)
        {
            GameFlow lFlow = lGame.GameFlow;

            // While reloading, no popup is shown and the flow is not paused; only a live game
            // stops until the player confirms.
            if(!lFlow.IsReloadingGame)
            {
                lFlow.Pause();

                GenericPopupInfo lNoMoreCardPopupInfo = new GenericPopupInfo()
                {
                    OkButtonCallback = () =>
                    {
                        lFlow.Resume(false);
                    }
                };

                GenericPopup.Show(EGenericPopupPreset.YesOnly, string.Format(LocalizationInterface.GetLocalizedText("GameMessage/NoCardsResearch")), lNoMoreCardPopupInfo);
            }
            

            return;
        }

        List<int> lDrawnCardsID = null;

        for (int i = 0; i < lPlayersLocalIDs.Count; ++i)
        {
            // Each player draws a separate batch from the shared deck, so players earlier in
            // generation order draw first.
            lDrawnCardsID = lGameData.DrawActionCards(m_CardCountToDraw);

            int lPlayerLocalID = lPlayersLocalIDs[i];
            TM_PlayerBoardData lPlayerBoardData = lGameData.GetPlayerBoardData(lPlayerLocalID);

            lPlayerBoardData.SetAvailableCards(lDrawnCardsID);
        }
    }

    public override void Update()
    {
    }

    public override void End()
    {
    }

    
}
