/*
 * Holds when the remaining action cards are enough for every player to draw the count set in the
 * configured available-cards state.
 */
using LorvaTor.StateMachine;
using UnityEngine;

public class HasEnoughCardsToResearch : USerializableCondition
{
    [SerializeField]
    [Tooltip("The research phase's initialization state to check")]
    private InitAvailableCardsState m_InitAvailableCardsState;
    
    private TM_GameData m_GameData;
    private int m_PlayerCount;

    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game game = aServiceProvider.GetCurrentGame();
        m_GameData = game.GameData;
        m_PlayerCount = game.GameInfo.GetPlayerCount();
    }

    public override void End()
    {
        m_GameData = null;
        m_PlayerCount = 0;
    }

    public override bool IsSatisfied()
    {
        // Example: 4 cards to draw and 3 players need at least 12 remaining cards.
        return m_GameData.CountRemaningActionCard() >= m_InitAvailableCardsState.CardCountToDraw * m_PlayerCount;
    }
}
