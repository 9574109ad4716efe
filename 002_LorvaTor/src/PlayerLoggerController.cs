/*
 * Sends every played action to the HUD's player log menu. The on-screen player log is shown only
 * for actions the local user should be told about.
 */
using LorvaTor;
using RentaBex.PlayReal.Game.Domain.GameState.Events;

public class PlayerLoggerController
{
    public void LogPlayerAction(GameActionEvent aActionToLog)
    {
        MonoSingleton<GameManager>.Instance.Game.HUD.GameOptions.PlayerLoggerMenu.LogGameActionEvent(aActionToLog);

        if (aActionToLog.ActionType == (int)EActionType.PropertyChangeAtTurnStart)
        {
            return; //These events will be displayed at the beginning of next player's turn
        }

        // During a reload, replayed actions still reach the menu but are not shown.
        if (MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReloadingGame) { return; }

        if (MonoSingleton<GameManager>.Instance.Game.GameInfo.IsOnline)
        {
            // In online games, the local player's own actions are not shown back to them.
            if (MonoSingleton<GameManager>.Instance.Game.GameInfo.GetMyPlayerLocalId() == aActionToLog.PlayerLocalID)
            { return; }
        }
        else
        {
            // In offline games, an action already handled for a human agent is not shown, unless
            // the game is a replay.
            if (aActionToLog.ActionHasBeenHandled)
            {
                var lPlayer = MonoSingleton<GameManager>.Instance.Game.GameInfo.GetPlayerWithLocalId(aActionToLog.PlayerLocalID);
                if (lPlayer.Agent is TM_HumanAgent && !MonoSingleton<GameManager>.Instance.Game.GameFlow.IsReplay)
                {
                    return;
                }
            }
        }

        MonoSingleton<GameManager>.Instance.Game.HUD.PlayerLogDescription.ShowPlayerLog(aActionToLog);
    }

    public void OnActionDone(GameActionEvent aActionToLog, System.Action aCallback)
    {
        // The callback is handed to HidePlayerLog, which decides when it runs.
        MonoSingleton<GameManager>.Instance.Game.HUD.PlayerLogDescription.HidePlayerLog(aActionToLog, aCallback);
    }
}
