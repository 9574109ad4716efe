/*
 * Applies a player's research card choice: the selected cards join the hand, their price is
 * charged in MegaCredits, the unpicked offered cards are discarded and the offer is emptied.
 * Subclasses decide through HasToPay whether the purchase is charged.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using System;

[Serializable]
public class HandleSelectResearchCardsEventState : HandleEventState<SelectResearchCardsEvent>
{
    public HandleSelectResearchCardsEventState() : base()
    {
    }

    public override void HandleEvent(SelectResearchCardsEvent aEventToHandle)
    {
        TM_PlayerBoardData lPlayerBoardData = _GameData.GetPlayerBoardData(aEventToHandle.PlayerLocalID);

        lPlayerBoardData.AddCardsToHand(aEventToHandle.SelectedCards);

        TM_PlayerProductionResourceData lResourceBank_MegaCredit = lPlayerBoardData.ResourceBank[EResourceType.MegaCredit];
        bool lAnimateResource = false;
        int lPurchaseCost = 0;

        if (HasToPay(lPlayerBoardData))
        {
            // The amount is negative so that the increment subtracts: 3 cards at a purchase cost
            // of 3 gives -9.
            lPurchaseCost = -(aEventToHandle.SelectedCards.Count * _GameData.CardPurchaseCost);

            lResourceBank_MegaCredit.IncrementQuantityValue(lPurchaseCost);

            lAnimateResource = lPurchaseCost > 0;
        }

        // Selected cards are removed from the offer first, so only the unchosen ones reach
        // DiscardActionCards.
        for (int i = 0; i < aEventToHandle.SelectedCards.Count; ++i)
        {
            int lCardId = aEventToHandle.SelectedCards[i];

            lPlayerBoardData.AvailableCards.Remove(lCardId);
        }

        _GameData.DiscardActionCards(lPlayerBoardData.AvailableCards);

        lPlayerBoardData.AvailableCards.Clear();

        // Update UI
        if (_GameInfo.CurrentPlayer.IsMe() && lAnimateResource)
        {
            // UpdateEventStatus is passed as the animation's completion callback, so in this
            // branch the event is marked handled only after the animation ends.
            _CurrentGame.HUD.PlayerTray.TriggerResourceAnimation(EResourceType.MegaCredit, false, lResourceBank_MegaCredit.Quantity, lPurchaseCost, UpdateEventStatus);
        }
        else
        {
            UpdateEventStatus();
        }
    }

    protected virtual bool HasToPay(TM_PlayerBoardData aPlayerBoardData)
    {
        return true;
    }
}
