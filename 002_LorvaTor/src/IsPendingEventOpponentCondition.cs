/*
 * Condition that is true when the game state's next event belongs to someone other than the local
 * player. Begin caches the game info and End drops it. Each check fetches the next event again.
 */
using LorvaTor.StateMachine;
using System;
using System.Diagnostics.CodeAnalysis;

using RentaBex.PlayReal.Plugin.Domain.GameState;

/// <summary>
/// Verify if the next game event is performed by the opponent or not.
/// </summary>
[SuppressMessage("ReSharper", "InconsistentNaming")]
public class IsPendingEventOpponentCondition : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private TM_GameInfo m_GameInfo = null;

    //============================================================
    // Private API
    //============================================================
    public IsPendingEventOpponentCondition()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game game = aServiceProvider.GetCurrentGame();

        m_GameInfo = game.GameInfo;
    }

    //------------------------------------------------------------

    public override void End()
    {
        m_GameInfo = null;
    }

    //------------------------------------------------------------

    public override bool IsSatisfied()
    {
        IEvent pendingEvent;
        // Uses the game state's next event, not the event provider's current one.
        pendingEvent = m_GameInfo.GameState.GetNextEvent();

        // ReSharper disable once ConvertIfStatementToReturnStatement
        if (null == pendingEvent)
        {
            // With no pending event, the condition is false.
            return false;
        }

        int pendingEventPlayerID;
        pendingEventPlayerID = pendingEvent.PlayerLocalID;

        // Any ID other than the local one counts as an opponent. Example: with local ID 1, a
        // pending event by player 2 gives true and one by player 1 gives false.
        return pendingEventPlayerID != m_GameInfo.GetMyPlayerLocalId();
    }
}
