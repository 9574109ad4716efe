/*
 * On Begin, looks up the board of the player the service provider names as requested to play;
 * holds while that board's corporation is None.
 */
using LorvaTor.StateMachine;

public class HasPlayerRevertedCorporation : USerializableCondition
{
    private TM_PlayerBoardData m_CurrentPlayerBoardData;
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        var requestedPlayer = aServiceProvider.GetRequestedPlayerToPlay();
        m_CurrentPlayerBoardData = aServiceProvider.GetCurrentGame().GameData
            .GetPlayerBoardData(requestedPlayer.PlayerID);
    }

    public override void End()
    {
        m_CurrentPlayerBoardData = null;
    }

    public override bool IsSatisfied()
    {
        return m_CurrentPlayerBoardData.Corporation == ECorporationType.None;
    }
}
