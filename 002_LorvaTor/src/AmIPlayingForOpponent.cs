/*
 * Holds when the local player's ID equals the ID allowed to play but differs from the current
 * player's ID, with the game info cached on Begin and dropped on End.
 */
using LorvaTor.Events;
using LorvaTor.StateMachine;

public class AmIPlayingForOpponent : USerializableCondition
{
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
        int myPlayerID = m_GameInfo.GetMyPlayerLocalId();
        // Example: local 1, allowed 1 and current 2 gives true; if current is also 1, it gives
        // false.
        return myPlayerID == m_GameInfo.UserAllowedToPlayLocalID && m_GameInfo.CurrentPlayerLocalId != myPlayerID;
    }
}
