/*
 * Handles a PlayerChange event by making the event's player the current one in the game info and
 * then marking the event handled. ChangePlayerToNextPlayer is virtual so subclasses can delay or
 * extend the switch.
 */
using System;

[Serializable]
public class HandlePlayerChangeState : HandleEventState<RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange>
{
    private RequestedPlayerService m_RequestedPlayerToPlay;

    public HandlePlayerChangeState() : base()
    {
    }

    public override void InitializeData(IServiceProvider aServiceProvider)
    {
        base.InitializeData(aServiceProvider);

        m_RequestedPlayerToPlay = aServiceProvider.GetRequestedPlayerToPlay();
    }

    public override void CleanData()
    {
        base.CleanData();

        m_RequestedPlayerToPlay = null;
    }
    
    public override void HandleEvent(RentaBex.PlayReal.Game.Domain.GameState.Events.PlayerChange aEventToHandle)
    {
        ChangePlayerToNextPlayer(aEventToHandle.PlayerLocalID);
    }

    /// <summary>
    /// UpdateEventStatus comes last, after the player has changed.
    /// </summary>
    protected virtual void ChangePlayerToNextPlayer(int aNextPlayerLocalID)
    {
        _GameInfo.ChangePlayerToNextPlayer(aNextPlayerLocalID);

        UpdateEventStatus();
    }
}
