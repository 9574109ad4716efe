/*
 * Solo variant of the starting corporation handling that, after the normal setup, gives
 * TharsusRepublic 2 extra MegaCredit production.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using UnityEngine;
public class HandleSoloStartingCorporationEventState : HandleStartingCorporationEventState
{
    public HandleSoloStartingCorporationEventState() : base()
    {
    }

    public override void HandleEvent(StartingCorporationEvent aEventToHandle)
    {
        base.HandleEvent(aEventToHandle);

        // Read after base.HandleEvent, so Corporation already holds the type that was just set.
        TM_PlayerBoardData lCurrentPlayerBoardData = _GameData.GetPlayerBoardData(aEventToHandle.PlayerLocalID);
        if (lCurrentPlayerBoardData.Corporation == ECorporationType.TharsusRepublic)
        {
            TM_PlayerProductionResourceData lResourceBank_MegaCredit = lCurrentPlayerBoardData.ResourceBank[EResourceType.MegaCredit];
            lResourceBank_MegaCredit.IncrementProductionQuantityValue(2);
        }
    }
}
