/*
 * Narrows the local-player check: a draft card event from this player counts only if it offered
 * exactly one more card than the player's board now holds and contains every card still on the
 * board.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class HasLocalPlayedDraftCardEvent : HasLocalPlayerPlayed<DraftCardEvent>
{
    private TM_PlayerBoardData m_LocalPlayerBoardData;
    
    public override void Begin(IServiceProvider aServiceProvider)
    {
        base.Begin(aServiceProvider);
        m_LocalPlayerBoardData = _GameData.GetPlayerBoardData(_MyPlayerID);
    }

    public override void End()
    {
        base.End();
        m_LocalPlayerBoardData = null;
    }

    protected override bool IsEventValid(DraftCardEvent aEvent)
    {
        return base.IsEventValid(aEvent)
               && m_LocalPlayerBoardData.AvailableCards.Count == aEvent.AvailableCards.Count - 1
               && m_LocalPlayerBoardData.AvailableCards.TrueForAll(cardID => aEvent.AvailableCards.Contains(cardID));
    }
}
