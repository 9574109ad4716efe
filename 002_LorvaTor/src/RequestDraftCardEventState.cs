/*
 * Asks the player named by the current event to draft cards. The count per draft turn comes from
 * m_CardCountToSelect.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;

using System.Collections.Generic;

using LorvaTor.StateMachine;

using UnityEngine;

// A RequestInputState that ask a player to draft a card.
public class RequestDraftCardEventState : RequestInputState<DraftCardEvent>
{
    public int CardCountToSelect { get { return m_CardCountToSelect; } }

    [SerializeField, Tooltip("Number of cards to select for each draft turn.")]
    private int m_CardCountToSelect = 1;

    public override DraftCardEvent GetDefaultInput( int aPlayerID, int aProxyPlayerID )
    {
        TM_PlayerBoardData playerBoard = CurrentGameData.GetPlayerBoardData( aPlayerID );

        // The board's available and selected card collections are copied into new HashSets, so
        // edits to the event leave the board's collections alone.
        return new DraftCardEvent( aPlayerID, aProxyPlayerID )
        {
            AvailableCards = new HashSet<int>( playerBoard.AvailableCards ),
            SelectedCards = new HashSet<int>( playerBoard.SelectedDraftCards )
        };
    }

    public override void RequestInput()
    {
        // This is the DraftCardEvent that the base BeginState built through GetDefaultInput and
        // marked ToInput.
        IEvent inputType = _EventProvider.CurrentEvent;

        TM_Player player = CurrentGameInfo.GetPlayerWithLocalId( inputType.PlayerLocalID );
        player.SelectDraftCard( m_CardCountToSelect );
    }
}
