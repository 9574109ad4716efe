/*
 * Spends heat according to the conversion data, less the player's heat conversion discount. A
 * child IncreaseGlobalParameterPlayerAction is attached for the temperature level. The action can
 * be played only while the base conversion check passes and temperature is below its maximum. The
 * spend and the OnHeatConversionDone notification happen in HandleGameActionEvent, and outside a
 * reload they wait until the HUD resource animation finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;

public class HeatConversionPlayerAction : ConvertResourcePlayerAction
{
    private IncreaseGlobalParameterPlayerAction m_IncreaseTemperatureAction;

    public static Action<int> OnHeatConversionDone;
    
    /// <summary>
    /// The base receives the undiscounted conversion quantity from the data set. The discount is
    /// applied only when the event is handled.
    /// </summary>
    public HeatConversionPlayerAction(int aPlayerID) : base(aPlayerID, 0, EResourceType.Heat, false, false, GameManager.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(EResourceType.Heat), new List<TM_CardAction>())
    {
        m_IncreaseTemperatureAction = new IncreaseGlobalParameterPlayerAction(PlayerID, EGlobalParameter.TemperatureLevel);
        // The temperature increase is a child action; this class does not raise the parameter
        // itself.
        AddChildAction(m_IncreaseTemperatureAction);
    }

    /// <summary>
    /// Lets other code raise the event without a null check of its own.
    /// </summary>
    public static void TriggerOnHeatConversionDone(int aPlayerLocalID)
    {
        if (null != OnHeatConversionDone)
        {
            OnHeatConversionDone(aPlayerLocalID);
        }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        TM_GameData gameData = this.GetEvaluableGameData();

        // Once temperature reaches its maximum, heat conversion is refused even if the player has
        // enough heat.
        return base.EvaluateCanPlayActionSpecific() && (!gameData.TemperatureLevel.HasReachedMaxValue());
    }

    public override float EvaluateAIValueSpecific()
    {
        return m_PlayerDynamicValues.HeatConvertionBaseValue;
    }

    public override string GetPlayerLogString( GameActionEvent aActionEvent )
    {
        return ConversionUtility.GetHeatConversionLogLocalizedText();
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);

        EResourceType resourceType = EResourceType.Heat;
        // Cost is the data-set quantity minus the player's discount. For example, 8 with a
        // discount of 2 spends 6.
        int conversionQuantity = GameManager.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(resourceType);
        int discount = playerBoardData.PassiveValues.ConversionDiscounts[resourceType];
        conversionQuantity -= discount;

        TM_PlayerProductionResourceData playerResourceData = playerBoardData.ResourceBank[resourceType];
        playerResourceData.IncrementQuantityValue(-conversionQuantity);

        // During a reload there is no animation, so the notification and callback fire at once.
        if (GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            TriggerOnHeatConversionDone(aGameActionEvent.PlayerLocalID);
            if (null != aCallback)
            {
                aCallback();
            }
        }
        else
        {
            Sequence resourceAnimationSequence = DOTween.Sequence();
            // The animation receives the quantity after the decrement and the negative change.
            resourceAnimationSequence.Append(GameManager.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(resourceType, false, playerResourceData.Quantity, -conversionQuantity));
            resourceAnimationSequence.AppendCallback(() =>
            {
                TriggerOnHeatConversionDone(aGameActionEvent.PlayerLocalID);
                if (null != aCallback)
                {
                    aCallback();
                }
            });
        }
    }
}
