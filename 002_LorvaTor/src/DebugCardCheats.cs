/*
 * Cheat actions for the Cards category of the debug screen. DebugScreen finds these private static
 * methods by reflection through their Debug attributes. Each DebugDropdown names a helper at the
 * bottom of this class that lists the choices for that parameter. Every cheat edits the chosen
 * player's board data and then sets IsReplayDisabled, so a game changed by a cheat is flagged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class DebugCardCheats
{
    #region Methods

    [Debug(EDebugCategory.Cards, "Add Card")]
    private static void AddCard(
        [DebugDropdown("GetPlayerList")] int aPlayerID, 
        int aCardID)
    {
        TM_PlayerBoardData tPlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
        tPlayerBoardData.AddCardsToHand(new List<int> { aCardID });

        if (!GameManager.Instance.Game.IsReplayDisabled)
        {
            GameManager.Instance.Game.IsReplayDisabled = true;
        }
    }

    [Debug(EDebugCategory.Cards, "Clear Player Hand")]
    private static void ClearPlayerHand(
       [DebugDropdown("GetPlayerList")] int aPlayerID)
    {
        TM_PlayerBoardData tPlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
        tPlayerBoardData.ClearCardsFromHand();

        if (!GameManager.Instance.Game.IsReplayDisabled)
        {
            GameManager.Instance.Game.IsReplayDisabled = true;
        }
    }

    [Debug(EDebugCategory.Cards, "Add Card Resource")]
    private static void AddCardResource(
        [DebugDropdown("GetPlayerList")] int aPlayerID, 
        [DebugDropdown("GetCardsThatCanHoldResources")] int aCardID, 
        int aAmount)
    {
        TM_PlayerBoardData tPlayerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);
        TM_CardData tCard = GameManager.Instance.DataSet.CardDataSet.GetCardById(aCardID);

        // An unknown ID, or a card that cannot hold resources, does nothing, and replay stays
        // untouched in that case. The resource type comes from the card itself, not from the
        // caller.
        if (tCard != null && tCard.CanHoldResource)
        {
            tPlayerBoardData.AddResourceToCard(aCardID, tCard.HeldResource, aAmount);

            if (!GameManager.Instance.Game.IsReplayDisabled)
            {
                GameManager.Instance.Game.IsReplayDisabled = true;
            }
        }
    }
    #endregion

    private static IEnumerable GetPlayerList()
    {
        return GameManager.Instance.Game.GameInfo.GetPlayersLocalIDs();
    }

    private static IEnumerable GetCardsThatCanHoldResources()
    {
        // Feeds the card dropdown of AddCardResource with the IDs of every card whose
        // CanHoldResource is set, in data set order.
        List<TM_CardData> tCards = GameManager.Instance.DataSet.CardDataSet.Cards.Where(card => card.CanHoldResource).ToList();
        List<int> tCardIds = new List<int>();
        for (int i = 0; i < tCards.Count; i++)
        {
            tCardIds.Add(tCards[i].CardId);
        }
        return tCardIds;
    }
}
