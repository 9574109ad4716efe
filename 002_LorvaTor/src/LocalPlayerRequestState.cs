
// A PlayerRequestState for the local player.
public class LocalPlayerRequestState : PlayerRequestState
{
    /// <summary>
    /// Requests input from the player on this device, whoever's turn it is.
    /// </summary>
    public override int GetRequestedPlayerID( IServiceProvider aServiceProvider )
    {
        return aServiceProvider.GetCurrentGame().GameInfo.GetMyPlayerLocalId();
    }
}
