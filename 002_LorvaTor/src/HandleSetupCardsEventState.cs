/*
 * Setup-card variant of the research choice in which players holding the Beginner corporation get
 * their cards free.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;

public class HandleSetupCardsEventState : HandleSelectResearchCardsEventState
{
    public HandleSetupCardsEventState() : base()
    {
    }

    protected override bool HasToPay(TM_PlayerBoardData aPlayerBoardData)
    {
        return !(aPlayerBoardData.Corporation == ECorporationType.Beginner);
    }
}
