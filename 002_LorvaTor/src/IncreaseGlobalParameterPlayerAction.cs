/*
 * Raises one global parameter (ocean, temperature or oxygen) by a set number of steps. The
 * constructor attaches a terraforming-rating increase of the same size, plus one BonusPlayerAction
 * for each bonus that the data set lists for that parameter. Evaluation works on simulated game
 * data and stops once the parameter is at its maximum. Handling applies the increase from the
 * event, updates the matching HUD widget, and plays a sound outside reloads.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;

public class IncreaseGlobalParameterPlayerAction : PlayerAction
{
    private readonly EGlobalParameter m_GlobalParameterType;
    private readonly int m_IncreaseTimes = 1;

    public IncreaseGlobalParameterPlayerAction(int aPlayerID, EGlobalParameter aGlobalParameterType, int aIncreaseTimes = 1) : base(aPlayerID)
    {
        m_GlobalParameterType = aGlobalParameterType;
        m_IncreaseTimes = aIncreaseTimes;
        // Not mandatory, so the action may be offered without being required.
        IsMandatory = false;

        // Adding Terraforming action
        AddChildAction(new IncreaseTerraformingRatingPlayerAction(PlayerID, m_IncreaseTimes));

        //Global Parameter increase bonus
         m_IncreaseTimes = aIncreaseTimes;

        TM_GlobalResourceData globalData = GameManager.Instance.DataSet.GetGlobalResourceDataByGlobalParameterType(m_GlobalParameterType);
        // Each configured bonus becomes its own child action, which receives the step count.
        for (int i = 0; i < globalData.Bonuses.Count; i++)
        {
            TM_GlobalResourceBonus aBonus = globalData.Bonuses[i];
            AddChildAction(new BonusPlayerAction(PlayerID, aBonus.BonusType, m_GlobalParameterType, aBonus.ResourceValue, aIncreaseTimes));
        }
    }

    // simulating the value the parameter would have after the actions has been played
    protected override void UpdateEvaluableGameData()
    {
        TM_GameData gameData = this.GetEvaluableGameData();
        TM_GlobalParameterData globalParameterData = gameData.GetGlobalParameterData(m_GlobalParameterType);
        globalParameterData.IncreaseValue(m_IncreaseTimes);
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        TM_GameData gameData = this.GetEvaluableGameData();
        TM_GlobalParameterData globalParameterData = gameData.GetGlobalParameterData(m_GlobalParameterType);
        // A parameter already at its maximum cannot be raised, so the action reports it cannot be
        // played.
        return !globalParameterData.HasReachedMaxValue();
    }

    public override float EvaluateAIValueSpecific()
    {
        return m_PlayerDynamicValues.GetGlobalParameterBonus(m_GlobalParameterType);
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        // The parameter type and step count are written into the event so that
        // HandleGameActionEvent can work from the event alone.
        return new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.IncreaseGlobalParameter)
        {
            GlobalParameterType = (int)m_GlobalParameterType,
            Quantity = m_IncreaseTimes
        };
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_Game game = GameManager.Instance.Game;
        // Reads type and quantity from the event, not the fields, so a replayed or reloaded event
        // applies the recorded values.
        EGlobalParameter globalParamType = (EGlobalParameter)aGameActionEvent.GlobalParameterType;

        TM_GlobalParameterData globalParamData = game.GameData.GetGlobalParameterData(globalParamType);
        globalParamData.IncreaseValue(aGameActionEvent.Quantity);

        HUD_GlobalParameters hudGlobalParameters = game.HUD.GlobalParameters;
        bool isReloadingGame = game.GameFlow.IsReloadingGame;

        // Only ocean, temperature and oxygen have a HUD update here. During a reload the value is
        // set without animation.
        switch (globalParamType)
        {
            case EGlobalParameter.OceanLevel:
                hudGlobalParameters.OceanTileCounter.SetCounter(game.GameData.OceanLevel.Value, !isReloadingGame);
                break;
            case EGlobalParameter.TemperatureLevel:
                hudGlobalParameters.TemperatureBar.SetLevel(game.GameData.TemperatureLevel.Value, !isReloadingGame);
                break;
            case EGlobalParameter.OxygenLevel:
                hudGlobalParameters.OxygenBar.SetLevel(game.GameData.OxygenLevel.Value, !isReloadingGame);
                break;
        }

        if (!isReloadingGame)
        {
            AudioInterface.PlaySound("SFX_INGAME_GPINCREASE");
        }

        aCallback?.Invoke();
    }
}
