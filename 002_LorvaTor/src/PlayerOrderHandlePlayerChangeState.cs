/*
 * Handles the player change at the start of a generation. The player tabs play their reorder
 * animation before the switch, and when the device must pass to a human, a popup naming the next
 * player's color waits for confirmation. After the switch the generation order is also changed.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using System;
using UnityEngine;
using UnityEngine.Events;

public class PlayerOrderHandlePlayerChangeState : HandlePlayerChangeState
{
    public PlayerOrderHandlePlayerChangeState() : base()
    {
    }

    public override void HandleEvent(PlayerChange aEventToHandle)
    {
        HUD_PlayerTabs playerTabs = _CurrentGame.HUD.PlayerTabs;

        // During a reload the popup is skipped, and the switch happens right after the reorder
        // animation.
        if (_GameInfo.WasDevicePassedToHuman(aEventToHandle.PlayerLocalID) && !_CurrentGame.GameFlow.IsReloadingGame)
        {
            GenericPopupInfo lTheNextPlayerIsHuman = new GenericPopupInfo()
            {
                OkButtonCallback = () =>
                {
                    // The player changes only when the popup's OK button is pressed.
                    ChangePlayerToNextPlayer(aEventToHandle.PlayerLocalID);
                }
            };

            TM_PlayerBoardData lNextPlayerData = _GameData.GetPlayerBoardData(aEventToHandle.PlayerLocalID);

            string lNextPLayerColorName = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition(lNextPlayerData.PlayerColor).GetLocalizedName();

            playerTabs.TriggerReorderAnimation(() =>
            {
                GenericPopup.Show(
                    EGenericPopupPreset.YesOnly,
                    aTitle: LocalizationInterface.GetLocalizedText("GameMessage/NewGenerationTitle"),
                    aMessage: String.Format(LocalizationInterface.GetLocalizedText("GameMessage/PassDevice"), lNextPLayerColorName),
                    lTheNextPlayerIsHuman);
            });

        }
        else
        {
            playerTabs.TriggerReorderAnimation(() =>
            {
                ChangePlayerToNextPlayer(aEventToHandle.PlayerLocalID);
            });
        }
    }

    /// <summary>
    /// The generation order changes after the base switch, which has already called
    /// UpdateEventStatus.
    /// </summary>
    protected override void ChangePlayerToNextPlayer(int aNextPlayerLocalID)
    {
        base.ChangePlayerToNextPlayer(aNextPlayerLocalID);

        _GameInfo.ChangeGenerationOrder();
    }
}
