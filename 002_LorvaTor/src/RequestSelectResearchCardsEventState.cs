/*
 * Asks the player named by the current event to choose which of the board's AvailableCards to buy,
 * passing the proxy player. The base state registers the resulting SelectResearchCardsEvent when
 * it ends.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using System;

using LorvaTor.StateMachine;

/// <summary>
/// This TM_StateMachine requests research cards buy from the player.
/// </summary>
[Serializable]
public class RequestSelectResearchCardsEventState : RequestInputState<SelectResearchCardsEvent>
{
    public override SelectResearchCardsEvent GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        return new SelectResearchCardsEvent( aPlayerID, aProxyPlayerID );
    }

    public override void RequestInput()
    {
        IEvent currentEvent = _EventProvider.CurrentEvent;

        TM_Player player = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.PlayerLocalID );
        TM_Player proxyPlayer = CurrentGameInfo.GetPlayerWithLocalId( currentEvent.ProxyPlayerLocalID );
        
        TM_PlayerBoardData boardData = CurrentGameData.GetPlayerBoardData( player.LocalID );
        player.SelectCardsToPurchase( boardData.AvailableCards, proxyPlayer );
    }
}
