/*
 * Handles a combined starting event by turning it into a corporation event and a research card
 * event, each passed to its own nested handler. The nested handlers are serialized fields, so
 * their data setup and cleanup are forwarded from here.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using UnityEngine;

[Serializable]
public class HandleStartingCardEventState : HandleEventState<StartingCardEvent>
{
    [SerializeField]
    private HandleStartingCorporationEventState m_HandleStartingCorporationEventState;
    [SerializeField]
    private HandleSelectResearchCardsEventState m_HandleSelectResearchCardsEventState;

    public HandleStartingCardEventState() : base()
    {
    }

    public override void InitializeData(IServiceProvider aServiceProvider)
    {
        base.InitializeData(aServiceProvider);
        m_HandleSelectResearchCardsEventState.InitializeData(aServiceProvider);
        m_HandleStartingCorporationEventState.InitializeData(aServiceProvider);
    }

    public override void CleanData()
    {
        base.CleanData();
        m_HandleSelectResearchCardsEventState.CleanData();
        m_HandleStartingCorporationEventState.CleanData();
    }

    public override void HandleEvent(StartingCardEvent aEventToHandle)
    {
        // The corporation is set before the cards are handled, so a HasToPay override that reads
        // the board's corporation sees the new one.
        m_HandleStartingCorporationEventState.HandleEvent(new StartingCorporationEvent(aEventToHandle));
        m_HandleSelectResearchCardsEventState.HandleEvent(new SelectResearchCardsEvent(aEventToHandle));
        
        UpdateEventStatus();
    }
}
