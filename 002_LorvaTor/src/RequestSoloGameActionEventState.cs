using LorvaTor;

/// <summary>
/// A RequestGameActionEventState for the solo game, where there is no limit of game actions.
/// </summary>
public class RequestSoloGameActionEventState : RequestGameActionEventState
{
    /// <summary>
    /// The full per-turn maximum is always returned, so past events never reduce the solo player's
    /// actions.
    /// </summary>
    protected override int GetRemainingActionsCount( TM_Player aPlayer )
    {
        return GameManager.Instance.DataSet.MaxNbActionPerTurn;
    }
}
