/*
 * Converts heat production into production of another resource through two child resource actions.
 * One child lowers heat production and the other raises the chosen resource's production by the
 * same amount. Both children start at zero. The amount comes either from the player, through a
 * conversion screen whose count is written into the action event, or from the AI estimate.
 * HandleGameActionEvent then copies the event's count onto the two children as a negative and a
 * positive quantity.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using System;
using UnityEngine;

public class ConvertHeatProductionPlayerAction : PlayerAction
{
    private const int CONVERT_HEAT_PRODUCT_TO_RESOURCE_ACTION_TYPE = 23;

    private EResourceType m_ResourceToConvert = EResourceType.Heat;
    private EResourceType m_ResourceToReceive;
    private int m_CardID;
    private IncreaseResourcePlayerAction m_DecreaseResourceAction;
    private IncreaseResourcePlayerAction m_IncreaseResourceAction;

    public ConvertHeatProductionPlayerAction(int aPlayerID, int aCardID, EResourceType aResourceToReceive)
        : base(aPlayerID)
    {
        m_CardID = aCardID;
        m_ResourceToReceive = aResourceToReceive;

        // The last constructor argument is 0, so neither child changes anything until SetQuantity
        // is called with the converted amount.
        m_DecreaseResourceAction = new IncreaseResourcePlayerAction(PlayerID, m_ResourceToConvert, true, 0);
        AddChildAction(m_DecreaseResourceAction);

        m_IncreaseResourceAction = new IncreaseResourcePlayerAction(PlayerID, m_ResourceToReceive, true, 0);
        AddChildAction(m_IncreaseResourceAction);
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        // The action is playable only while the player's heat production is at least 1; the stock
        // of heat itself is not checked.
        TM_PlayerProductionResourceData heatData = m_PlayerBoardData.ResourceBank[m_ResourceToConvert];
        int currentProduc = heatData.ProductionQuantity;

        if (currentProduc >= 1)
        {
            return true;
        }

        return false;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        // Input is needed until a non-zero count has been stored, which OnActionChosen or the AI
        // estimate do.
        return aGameActionEvent.ResourceInfo == null || (aGameActionEvent.ResourceInfo.Quantity == 0);
    }

    public override void AskUserForInput(Action aCallback)
    {
        SetEndOfPlayCallback(aCallback);

        ChooseResourceToConvertInitInfo initInfo = new ChooseResourceToConvertInitInfo()
        {
            PlayerID = PlayerID,
            CardID = m_CardID,
            ResourceToConvert = m_ResourceToConvert,
            IsProd = true,
            Callback = OnActionChosen
        };

        GameManager.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ChooseResourceToConvertCardScreen, string.Empty, initInfo);
    }

    private void OnActionChosen(int aNumConversion)
    {
        // Hides the screen, writes the chosen count into the event, then resumes the caller stored
        // by AskUserForInput; the count reaches the children later, in HandleGameActionEvent.
        GameManager.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.ChooseResourceToConvertCardScreen, false);

        GameActionEvent gameActionEvent = GetActionEvent();
        gameActionEvent.ResourceInfo = new ResourceInformation();
        gameActionEvent.ResourceInfo.Quantity = aNumConversion;

        ConsumeEndOfPlayCallback();
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override float EvaluateAIValueSpecific()
    {
        float value = 0;

        TM_PlayerProductionResourceData heatData = m_PlayerBoardData.ResourceBank[m_ResourceToConvert];
        int prodQuantity = heatData.ProductionQuantity;
        // maxHeatConversion comes from the conversion data set for heat. Below max temperature
        // only production above it is converted, e.g. production 10 against a value of 8 converts
        // 2.
        int maxHeatConversion = GameManager.Instance.DataSet.ConversionDataSet.GetConversionQuantityByResourceType(m_ResourceToConvert);

        GameActionEvent gameActionEvent = GetActionEvent();

        // Simulates the outcome scenario where they have reach the maximum temperature to then be allowed
        // to convert any extra heat.
        if (GameManager.Instance.Game.GameData.TemperatureLevel.HasReachedMaxValue())
        {
            // At max temperature the whole heat production is converted, and the AI value is the
            // sum of both children's values at that amount.
            gameActionEvent.ResourceInfo.Quantity = prodQuantity;

            m_DecreaseResourceAction.SetQuantity(-prodQuantity);
            m_IncreaseResourceAction.SetQuantity(prodQuantity);

            value = m_DecreaseResourceAction.GetAIValue() + m_IncreaseResourceAction.GetAIValue();
        }
        else if (prodQuantity > maxHeatConversion)
        {
            int usedProduc = prodQuantity - maxHeatConversion;

            gameActionEvent.ResourceInfo.Quantity = usedProduc;
            m_DecreaseResourceAction.SetQuantity(-usedProduc);
            m_IncreaseResourceAction.SetQuantity(usedProduc);

            value = m_DecreaseResourceAction.GetAIValue() + m_IncreaseResourceAction.GetAIValue();
        }
        else
        {
            // -1 marks the action as not worth playing when temperature is not maxed and
            // production does not exceed maxHeatConversion.
            value = -1;
        }

        return value;
    }

    protected override bool IsAIValueRecursive()
    {
        return false;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        GameActionEvent gameEvent = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, CONVERT_HEAT_PRODUCT_TO_RESOURCE_ACTION_TYPE)
        {
            ResourceInfo = new ResourceInformation()
        };

        return gameEvent;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // The decrease child receives the negative count and the increase child the positive one,
        // e.g. 3 gives -3 heat production and +3 production of the chosen resource.
        m_DecreaseResourceAction.SetQuantity(-aGameActionEvent.ResourceInfo.Quantity);
        m_IncreaseResourceAction.SetQuantity(aGameActionEvent.ResourceInfo.Quantity);

        if (aCallback != null)
        {
            aCallback();
        }
    }
}
