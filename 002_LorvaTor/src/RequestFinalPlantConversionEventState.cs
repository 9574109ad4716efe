/*
 * Builds a FinalPlantConversionEvent carrying only the player and proxy IDs. RequestInput resolves
 * both players from the current event and starts the last plant conversion for the player, on
 * behalf of the proxy.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using System;

using LorvaTor.StateMachine;

/// <summary>
/// This TM_StateMachine requests the player to convert his plants into a greenery.
/// </summary>
[Serializable]
public class RequestFinalPlantConversionEventState : RequestInputState<FinalPlantConversionEvent>
{
    public override FinalPlantConversionEvent GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        return new FinalPlantConversionEvent( aPlayerID, aProxyPlayerID );
    }

    public override void RequestInput()
    {
        IEvent currentEvent = _EventProvider.CurrentEvent;

        TM_Player player = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.PlayerLocalID );
        TM_Player proxyPlayer = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.ProxyPlayerLocalID );

        //  Launch placement.
        player.RequestLastPlantConversion( proxyPlayer );
    }
}
