/*
 * Event data holding a single root GameActionEvent.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class PlayingEventArgs : EventArgs
{
	public GameActionEvent RootEvent;
}
