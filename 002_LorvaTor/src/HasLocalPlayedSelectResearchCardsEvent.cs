/*
 * Holds once the local player has a select research cards event in the current generation's
 * history.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using LorvaTor.StateMachine;

public class HasLocalPlayedSelectResearchCardsEvent : HasLocalPlayerPlayed<SelectResearchCardsEvent>
{
}
