/*
 * Condition that is true while the game info reports the local player as resuming a synchronous
 * game. The local player's ID and the game info are cached in Begin and cleared in End.
 */
using LorvaTor.StateMachine;
using System;

/// <summary>
/// Is true when a synchronous game is resumed by the local player.
/// </summary>
public class IsLocalPlayerResumingSynchronousGame : USerializableCondition
{
    //============================================================
    // Fields
    //============================================================
    private int m_MyPlayerID = 0;
    private TM_GameInfo m_GameInfo = null;

    //============================================================
    // Private API
    //============================================================
    public IsLocalPlayerResumingSynchronousGame()
    {
    }

    //============================================================
    // Public API
    //============================================================
    public override void Begin(IServiceProvider aServiceProvider)
    {
        TM_Game game = aServiceProvider.GetCurrentGame();

        m_GameInfo = game.GameInfo;
        // The local player's ID is read once here and reused for every later check until End.
        m_MyPlayerID = m_GameInfo.GetMyPlayerLocalId();
    }

    //------------------------------------------------------------

    public override void End()
    {
        m_GameInfo = null;
        // The ID returns to its field default and is read again on the next Begin.
        m_MyPlayerID = 0;
    }

    //------------------------------------------------------------

    public override bool IsSatisfied()
    {
        bool isResuming;
        // Only the local player is asked about; other players' resume status never affects this
        // condition.
        isResuming = m_GameInfo.IsPlayerResumingSynchronousGame(m_MyPlayerID);

        return isResuming;
    }
}
