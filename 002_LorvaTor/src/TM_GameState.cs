/*
 * Game state type created by TM_GameInfo, adding nothing to its base.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class TM_GameState : GameState
{
    public TM_GameState(TM_GameInfo aGameInfo) : base(aGameInfo) { }
}
