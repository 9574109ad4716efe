/*
 * Asks the player named by the current event to pick one of the board's AvailableCorporations,
 * passing the proxy player. RequestStartingCardEventState listens to this state's PlayerInputSent
 * to gather the chosen corporation.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;


using LorvaTor.StateMachine;

/// <summary>
/// This TM_StateMachine requests the starting corporation card from the player.
/// </summary>
public class RequestStartingCorporationEventState : RequestInputState<StartingCorporationEvent>
{
    public override StartingCorporationEvent GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        return new StartingCorporationEvent( aPlayerID, aProxyPlayerID );
    }

    public override void RequestInput()
    {
        IEvent currentEvent = _EventProvider.CurrentEvent;

        TM_Player player = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.PlayerLocalID );
        TM_Player proxyPlayer = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.ProxyPlayerLocalID );
        TM_PlayerBoardData boardData = CurrentGameData.GetPlayerBoardData( player.LocalID );
        player.SelectCorporation( boardData.AvailableCorporations, proxyPlayer );
    }
}
