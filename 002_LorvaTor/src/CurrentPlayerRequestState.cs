
// A PlayerRequestState for the current player.
public class CurrentPlayerRequestState : PlayerRequestState
{
    /// <summary>
    /// Requests input from whoever holds the current turn.
    /// </summary>
    public override int GetRequestedPlayerID( IServiceProvider aServiceProvider )
    {
        return aServiceProvider.GetCurrentGame().GameInfo.CurrentPlayerLocalId;
    }
}
