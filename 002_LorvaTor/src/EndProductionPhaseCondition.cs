/*
 * Holds once the configured production phase counts at least as many ready players as the game has
 * players, with the player info cached on Begin.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.StateMachine;
using UnityEngine;

public class EndProductionPhaseCondition : USerializableCondition
{
    [SerializeField]
    private ProductionPhase m_ProductionPhase;
    
    private TM_GameInfo m_GameInfo;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        m_GameInfo = aServiceProvider.GetCurrentGame().GameInfo;
    }

    public override void End()
    {
        m_GameInfo = null;
    }

    public override bool IsSatisfied()
    {
        // Example: with 3 players, a ready count of 3 or more satisfies it.
        return m_ProductionPhase.PlayerReadyCount >= m_GameInfo.GetPlayerCount();
    }
}
