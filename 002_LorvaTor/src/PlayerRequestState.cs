/*
 * Publishes a chosen player ID to the requested-player service while this state runs. Each
 * subclass supplies the ID through GetRequestedPlayerID. BeginState writes that ID, and EndState
 * writes -1 back.
 */
using LorvaTor.StateMachine;

// Abstract TM_StateMachine setting the player requested to play.
public abstract class PlayerRequestState : TM_StateMachine
{
    /// <summary>
    /// Cached in InitializeData so EndState can reset the ID without a service provider, and
    /// cleared in CleanData.
    /// </summary>
    private RequestedPlayerService m_RequestedPlayerService;

    protected override void InitializeData( IServiceProvider aServiceProvider )
    {
        base.InitializeData( aServiceProvider );
        m_RequestedPlayerService = aServiceProvider.GetRequestedPlayerToPlay();
    }

    protected override void CleanData()
    {
        base.CleanData();
        m_RequestedPlayerService = null;
    }

    protected override void BeginState( IServiceProvider aServiceProvider )
    {
        base.BeginState( aServiceProvider );
        // Subclasses compute the ID from the provider. For example, CurrentPlayerRequestState
        // returns GameInfo.CurrentPlayerLocalId.
        aServiceProvider.GetRequestedPlayerToPlay().PlayerID = GetRequestedPlayerID(aServiceProvider);
    }

    protected override void EndState()
    {
        base.EndState();
        // -1 marks that no player is requested once the state ends.
        m_RequestedPlayerService.PlayerID = -1;
    }

    public abstract int GetRequestedPlayerID( IServiceProvider aServiceProvider );
}
