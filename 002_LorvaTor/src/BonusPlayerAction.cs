/*
 * Gives an optional bonus when a global parameter crosses a trigger value. The bonus is one child
 * action, made in the constructor from the bonus type: an ocean tile placement, a one-step
 * temperature rise, or one heat production. The action is playable only when the latest increase
 * moved the parameter from below the trigger to at or above it. It has no AI value or cost and
 * does nothing itself beyond calling back. Human players are asked to confirm the ocean bonus
 * through a popup before placement.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using UnityEngine;

public class BonusPlayerAction : PlayerAction
{
    private PlaceOceanTilePlayerAction m_PlaceOceanTileAction;

    public BonusPlayerAction(int aPlayerID, EBonusType aBonusType, EGlobalParameter aGlobalParameterType, int aGlobalParameterValue, int aIncreaseTime) : base(aPlayerID)
    {
        BonusType = aBonusType;
        GlobalParameter = aGlobalParameterType;
        GlobalParameterTriggerValue = aGlobalParameterValue;
        GlobalParameterIncreaseTime = aIncreaseTime;

        // Bonus types not listed get no child action.
        switch (BonusType)
        {
            case EBonusType.WaterTile:
                m_PlaceOceanTileAction = new PlaceOceanTilePlayerAction(PlayerID);
                m_PlaceOceanTileAction.IsMandatory = false;
                AddChildAction(m_PlaceOceanTileAction);
                break;

            case EBonusType.Temperature:
                AddChildAction(new IncreaseGlobalParameterPlayerAction(PlayerID, EGlobalParameter.TemperatureLevel, 1));
                break;

            case EBonusType.HeatProduction:
                AddChildAction(new IncreaseResourcePlayerAction(PlayerID, EResourceType.Heat, true, 1));
                break;
        }

        IsMandatory = false;
    }

    #region Properties

    public EBonusType BonusType { get; private set; }
    public EGlobalParameter GlobalParameter { get; private set; }
    public int GlobalParameterTriggerValue { get; private set; }
    public int GlobalParameterIncreaseTime { get; private set; }

    #endregion

    protected override bool EvaluateCanPlayActionSpecific()
    {
        TM_GameData gameData = GetEvaluableGameData();

        TM_GlobalParameterData globalParameterData = gameData.GetGlobalParameterData(GlobalParameter);
        int globalParameterValue = globalParameterData.Value;
        // The size of the last increase is the parameter's IncreaseMultiplier times the recorded
        // increase count.
        int globalParameterChangeQuantity = globalParameterData.IncreaseMultiplier * GlobalParameterIncreaseTime;
        // True only on the crossing step: trigger 0, multiplier 2, one increase, value 0 gives a
        // previous value of -2, so true. At value 2 the previous value is 0, so false.
        return globalParameterValue - globalParameterChangeQuantity < GlobalParameterTriggerValue && globalParameterValue >= GlobalParameterTriggerValue;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0.0f;
    }

    public override float EvaluateAIValueSpecific()
    {
        return 0.0f;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent aGameActionEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int) EActionType.Bonus);
        return aGameActionEvent;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        if (BonusType == EBonusType.WaterTile)
        {
            // AI players never wait for input on the ocean bonus.
            if (GameManager.Instance.Game.GameInfo.GetPlayerWithLocalId(aGameActionEvent.PlayerLocalID).PlayingAgent is TM_AIAgent)
            {
                return false;
            }

            string childGameActionID = m_PlaceOceanTileAction.GetActionEvent().GameActionID;
            // Matches the child's sub-event by GameActionID, so that the ocean action decides
            // whether input is needed.
            GameActionEvent childActionEvent = aGameActionEvent.SubActionEvents.Find(actionEvent => actionEvent.GameActionID == childGameActionID);
            return m_PlaceOceanTileAction.RequireInputToCompleteAction(childActionEvent);
        }

        return false;
    }

    public override void AskUserForInput(Action aCallback)
    {
        // A reload skips the popup and continues at once.
        if (GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            aCallback();
        }
        else
        {
            GenericPopupInfo initInfo = new GenericPopupInfo();
            // The flow continues only when the player presses OK on the Yes-only popup.
            initInfo.OkButtonCallback = aCallback;
            initInfo.Sprite = GameManager.Instance.DataSet.ScreenResourceDataSet.GetTileIconByTileType(EGridTileType.Ocean);
            GenericPopup.Show(EGenericPopupPreset.YesOnly, LocalizationInterface.GetLocalizedText("Menus/Confirm"), LocalizationInterface.GetLocalizedText("GameMessage/BonusWaterTile"), initInfo);
        }
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        if (aCallback != null)
        {
            aCallback();
        }
    }
}
