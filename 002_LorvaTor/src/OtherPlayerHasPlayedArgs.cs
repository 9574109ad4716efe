/*
 * Event arguments that carry one player in a public field.
 */
using System;

public class OtherPlayerHasPlayedArgs : EventArgs
{
    public TM_Player Player;
}
