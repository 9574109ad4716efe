/*
 * Applies a TM_TutorialStep's settings to the running game when the step is entered and undoes
 * them when it is exited. On enter it may pause game flow, hide the HUD overlay, close a screen,
 * show the step popup and blocker, restrict tile placement, refresh card selection, change a
 * player's resources, and disable every UI button but the allowed ones. On exit it records the
 * step's duration and clears the tile restriction. It then resumes game flow, hides the blocker
 * and re-enables the disabled buttons. Both hooks depend on
 * TM_TutorialManager.Instance.TutorialScreen being set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using LorvaTor.ScreenModule;
using LorvaTor.TutorialModule;
using LorvaTor.LoggerModule;
using UnityEngine;
using UnityEngine.UI;
using Logger = LorvaTor.LoggerModule.Logger;

public class TM_TutorialStepBehaviour : TutorialStepBehaviour
{
    public TM_TutorialStep TMData
    {
        // Null if the attached step data is not a TM_TutorialStep.
        get { return Data as TM_TutorialStep; }
    }

    protected override void CustomEnterStep()
    {
        Logger.Log("Enter Tutorial Step : " + TMData.Name, ELogType.Tutorial);
        TMData.StepStartTime = Time.time;

        if (TMData.PauseGameFlowOnStep)
        {
            MonoSingleton<GameManager>.Instance.Game.GameFlow.Pause();
        }

        if(TMData.HideHUDBlackOverlay)
        {
            MonoSingleton<GameManager>.Instance.Game.HUD.ShowBlackOverlay(aShow: false);
        }

        if(TMData.CloseScreen && MonoSingleton<ScreenManager>.Instance.IsScreenShown(TMData.ScreenToClose))
        {
            MonoSingleton<ScreenManager>.Instance.HideScreen(TMData.ScreenToClose);
        }

        // Show popup
        TM_TutorialManager.Instance.TutorialScreen.ShowPopup(TMData);

        // Show blocker
        if (TMData.ActivateBlocker)
        {
            TM_TutorialManager.Instance.TutorialScreen.ShowBlocker(TMData.UseBlackOpacity);
        }

        // Lock tiles
        if (TMData.ForceTilePosition)
        {
            // A copy, so the Clear in CustomExitStep does not empty the step's own
            // ForcedTilePositions.
            PlaceTilePlayerAction.TutorialForcedIds = new List<int>(TMData.ForcedTilePositions);
        }

        // Force card selection to AvailableCards
        if (TMData.SpecificCardSelection && MonoSingleton<ScreenManager>.Instance.IsScreenShown(EScreen.ExpandPlayerCardsScreen))
        {
            var exContainer = MonoSingleton<ScreenManager>.Instance.GetScreen(EScreen.ExpandPlayerCardsScreen) as ExpandPlayerCardsScreen;
            // Only refreshes a card screen that is already open. If the screen opens later, this
            // step does not update it.
            exContainer.UpdateBasedOnTutorialSelectableCards();
        }

        // Increment game resources
        if (TMData.ResInc_Use)
        {

            // Target player is chosen by ResInc_TargetPlayerID in game data. The HUD is refreshed
            // only when that id matches the local player tray.
            TM_PlayerBoardData pb_data = MonoSingleton<GameManager>.Instance.Game.GameData.GetPlayerBoardData(TMData.ResInc_TargetPlayerID);
            if (TMData.ResInc_IsProd)
            {
                TM_PlayerProductionResourceData pbProdData = pb_data.ResourceBank[TMData.ResInc_Type];
                if (TMData.ResInc_ForceSetRes)
                {
                    pbProdData.SetProductionQuantityValue(TMData.ResInc_Quantity);
                }
                else
                {
                    pbProdData.IncrementProductionQuantityValue(TMData.ResInc_Quantity);
                }

                if (MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.m_PlayerData.PlayerLocalID == TMData.ResInc_TargetPlayerID)
                {
                    // The HUD is set from the bank's resulting production value, so it shows the
                    // value after the set or increment.
                    MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.GetResource(TMData.ResInc_Type).SetProduction(pbProdData.ProductionQuantity);
                }
            }
            else
            {
                if (TMData.ResInc_CardID != -1)
                {
                    // Card resources are always added; ResInc_ForceSetRes has no effect on this
                    // path.
                    pb_data.AddResourceToCard(TMData.ResInc_CardID, TMData.ResInc_Type, TMData.ResInc_Quantity);
                }
                else
                {
                    TM_PlayerResourceData pbData = pb_data.ResourceBank[TMData.ResInc_Type];
                    if (TMData.ResInc_ForceSetRes)
                    {
                        pbData.SetQuantityValue(TMData.ResInc_Quantity);
                    }
                    else
                    {
                        pbData.IncrementQuantityValue(TMData.ResInc_Quantity);
                    }

                    if (MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.m_PlayerData.PlayerLocalID == TMData.ResInc_TargetPlayerID)
                    {
                        MonoSingleton<GameManager>.Instance.Game.HUD.PlayerTray.GetResource(TMData.ResInc_Type).SetValue(pbData.Quantity);
                    }
                }
            }
        }

        // Allow only 1 button
        if (TMData.BlockUIButtons)
        {
            TMData.DisabledButtons = new List<Button>();
            List<Button> buttons;
            var screens = MonoSingleton<ScreenManager>.Instance.GetActiveScreens();
            // Debug, tutorial and game option screens are skipped, so their buttons are never
            // disabled here.
            for (int i = 0; i < screens.Count; i++)
            {
                switch (screens[i].ScreenEnumValue)
                {
                    case EScreen.DebugScreen:
                    case EScreen.TutorialScreen:
                    case EScreen.GameOptionScreen:
                        continue;
                }

                // Passing true also collects buttons on inactive children, so buttons that appear
                // later during the step are disabled too.
                buttons = screens[i].transform.GetComponentsInChildren<Button>(true).ToList();
                foreach (Button button in buttons)
                {
                    List<TutorialButton> tutoButtons = button.GetComponents<TutorialButton>().ToList();

                    // If tutorial button is allowed
                    if (tutoButtons.Count > 0)
                    {
                        // Buttons with a TutorialButton of the allowed type, or marked AlwaysKeep,
                        // are left alone. If AllowedButton is None, buttons tagged None also stay
                        // enabled.
                        if (tutoButtons.Exists(x => x.ButtonType == TMData.AllowedButton) || tutoButtons.Exists(x => x.AlwaysKeep))
                        {
                            continue;
                        }
                    }

                    // Buttons without any TutorialButton are always disabled. Only the first
                    // TutorialButton's CanvasGroup is locked.
                    if (tutoButtons.Count > 0 && tutoButtons[0].CanvasGroup != null)
                    {
                        tutoButtons[0].CanvasGroup.interactable = false;
                    }
                    button.interactable = false;
                    TMData.DisabledButtons.Add(button);
                }
            }
            Logger.Log("Disabling " + TMData.DisabledButtons.Count + " Buttons", ELogType.Tutorial);
        }
    }

    protected override void CustomExitStep()
    {
        Logger.Log("Exit Tutorial Step : " + TMData.Name, ELogType.Tutorial);
        TMData.StepEndTime = Time.time;
        // Example: start 10.0 and end 12.34567 give 2345.67 ms, truncated to 2345, so 2.345
        // seconds.
        TMData.StepTotalTime = (float)(Math.Truncate((TMData.StepEndTime - TMData.StepStartTime) * 1000) / 1000);

        // Unlock tiles
        PlaceTilePlayerAction.TutorialForcedIds.Clear();

        //Unpause gameflow
        MonoSingleton<GameManager>.Instance.Game.GameFlow.Resume(aFromTutorial: true);

        //Hide blocker
        TM_TutorialManager.Instance.TutorialScreen.HideBlocker();


        // Allow all buttons back
        if (TMData.BlockUIButtons)
        {
            foreach (Button button in TMData.DisabledButtons)
            {
                // The Unity null check skips buttons destroyed while the step was active.
                if(button != null)
                {
                    button.interactable = true;

                    TutorialButton tutoButton = button.GetComponent<TutorialButton>();
                    if(tutoButton != null && tutoButton.CanvasGroup)
                    {
                        tutoButton.CanvasGroup.interactable = true;
                    }
                }
            }
        }

        //Hide blocker
        TM_TutorialManager.Instance.TutorialScreen.HideBlocker();
    }
}
