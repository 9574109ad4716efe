using System.Collections.Generic;

using LorvaTor.StateMachine;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

/// <summary>
/// The state that handles a drafting event:
/// the banner must be expanded in the game UI,
/// then the player must select cards and click on the playersHandView "Confirm" button
/// to validate their choice.
/// 
/// At this time, the TM_EventProvider gets the confirm event in argument,
/// this state can proceed.
/// </summary>
public class HandleDraftCardEventState : HandleEventState<DraftCardEvent>
{
    public HandleDraftCardEventState()
    {
    }

    public override void HandleEvent(DraftCardEvent aEventToHandle)
    {
        var player = _GameData.GetPlayerBoardData(aEventToHandle.PlayerLocalID);

        // The event's list is assigned by reference, not copied.
        player.SelectedDraftCards = aEventToHandle.SelectedCards;

        // Removing a card that is not there does nothing, so repeated or unknown IDs cause no
        // failure.
        foreach (var cardID in player.SelectedDraftCards)
        {
            // The selected card belong to the player, remove them from the draworigin draw pile.
            player.AvailableCards.Remove(cardID);
        }

        // Handled at once, because drafting has no animated playback.
        UpdateEventStatus();
    }
}
