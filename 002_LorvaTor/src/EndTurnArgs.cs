using System;

/// <summary>
/// Event arg when a player end his turn
/// </summary>
public class EndTurnArgs: EventArgs
{
    /// <summary>
    /// Player ending his turn
    /// </summary>
    public TM_Player Player;
}
