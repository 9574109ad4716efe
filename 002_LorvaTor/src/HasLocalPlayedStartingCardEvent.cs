/*
 * Holds once the local player has a starting card event this generation.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class HasLocalPlayedStartingCardEvent : HasLocalPlayerPlayed<StartingCardEvent>
{
}
