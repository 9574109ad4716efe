/*
 * Condition that is true when the game info's current player reports itself as an opponent. Begin
 * caches the game info and End drops it.
 */
using System;

using UnityEngine;

using LorvaTor.StateMachine;

/// <summary>
/// Is true when the current player is an opponent of the local user.
/// </summary>
public class IsCurrentPlayerOpponent : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private TM_GameInfo m_GameInfo = null;

    //============================================================
    // Private API
    //============================================================
    public IsCurrentPlayerOpponent()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game game = aServiceProvider.GetCurrentGame();

        // Only the game info is kept, not the player, so the check always sees the current player
        // at that moment.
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
        bool isOpponent;
        // CurrentPlayer is read again on every call, so the result changes as soon as the current
        // player changes, with no new Begin.
        isOpponent = m_GameInfo.CurrentPlayer.IsOpponent();

        return isOpponent;
    }
}
