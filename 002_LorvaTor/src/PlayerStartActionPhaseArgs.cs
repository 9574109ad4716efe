/*
 * Event data naming the player whose action phase begins.
 */
using System;

public class PlayerStartActionPhaseArgs : EventArgs
{
    public TM_Player CurrentPlayer;
}
