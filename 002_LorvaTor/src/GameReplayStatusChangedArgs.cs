/*
 * Event payload carrying the new replay flag for GameFlow.GameReplayStatusChanged.
 */
using System;

public class GameReplayStatusChangedArgs : EventArgs
{
    public bool IsReplay;
}
