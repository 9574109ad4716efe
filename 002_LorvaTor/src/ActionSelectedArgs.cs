using System;

/// <summary>
/// Event arg when a player action is selected/executed
/// </summary>
public class ActionSelectedArgs : EventArgs
{
    /// <summary>
    /// Player that did the action
    /// </summary>
    public TM_Player Player;

    /// <summary>
    /// Action selected
    /// </summary>
    public PlayerAction SelectedAction;
}
