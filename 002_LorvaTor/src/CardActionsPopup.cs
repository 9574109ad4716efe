/*
 * Lists the player's blue card actions, one row per action, and hides itself through the HUD
 * screen manager when closed by button or back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvaTor.ScreenModule;

public class CardActionsPopup : BaseCardCollectionInfoPopup
{
    protected override bool ShouldDisplayCardInCollection(int aCardId, int aPlayerID)
    {
        TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerID);

        CardPlayerAction cardAction = playerBoard.PlayerActionBank.GetCardPlayerAction(aCardId);
        // Requires both an action for the card in the bank and that action being playable now.
        return cardAction != null && cardAction.CanPlayAction();
    }

    /// <summary>
    /// Returns the ids of all blue card actions in the player's action bank, in bank order, in
    /// place of the base list of used cards.
    /// </summary>
    protected override List<int> GetCardCollection(int aPlayerLocalId)
    {
        TM_PlayerBoardData playerBoard = GameManager.Instance.Game.GameData.GetPlayerBoardData(aPlayerLocalId);

        return playerBoard.PlayerActionBank.GetAllBlueCardPlayerAction().Select(c => c.CardID).Cast<int>().ToList();
    }

    public void OnCloseButtonClick()
    {
        HideScreen();
    }

    public override bool OnBackButtonClick()
    {
        HideScreen();
        return true;
    }

    public override void HideScreen()
    {
        GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(this, false);
    }
}
