/*
 * Trades any chosen number of one resource for the same number of another, one for one. Two child
 * selection actions carry the change: one holds the negative quantity for the resource spent and
 * the other the positive quantity for the resource received. A human picks the quantity on a
 * conversion screen, which writes it into the action event. The AI instead assumes the whole stock
 * is converted. Handling the event only copies the quantity into the two children.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConvertAnyResourcePlayerAction : PlayerAction
{
    private EResourceType m_ResourceToConvert;
    private EResourceType m_ResourceToReceive;
    private int m_CardID;
    private IncreaseResourcePlayerSelectionPlayerAction m_DecreaseResourceAction;
    private IncreaseResourcePlayerSelectionPlayerAction m_IncreaseResourceAction;

    /// <summary>
    /// Both children start at zero so that no change happens until a quantity is chosen.
    /// </summary>
    private const int DEFAULT_INCREASE_RESOURCE_QUANTITY = 0;

    public ConvertAnyResourcePlayerAction(int aPlayerID, int aCardID, EResourceType aResourceToConvert, EResourceType aResourceToReceive) : base(aPlayerID)
    {
        m_CardID = aCardID;
        m_ResourceToConvert = aResourceToConvert;
        m_ResourceToReceive = aResourceToReceive;
        // Create Player action
        m_DecreaseResourceAction = new IncreaseResourcePlayerSelectionPlayerAction(PlayerID, m_ResourceToConvert, false, DEFAULT_INCREASE_RESOURCE_QUANTITY);
        AddChildAction(m_DecreaseResourceAction);
        m_IncreaseResourceAction = new IncreaseResourcePlayerSelectionPlayerAction(PlayerID, m_ResourceToReceive, false, DEFAULT_INCREASE_RESOURCE_QUANTITY);
        AddChildAction(m_IncreaseResourceAction);
    }

    #region Implementation of PlayerAction

    /// <summary>
    /// Playable while at least one unit of the resource to convert is held.
    /// </summary>
    protected override bool EvaluateCanPlayActionSpecific()
    {
        int resourceToConvertQuantity = m_PlayerBoardData.ResourceBank[m_ResourceToConvert].Quantity;
        if (resourceToConvertQuantity >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Zeroes both children first, so a quantity left over from AI scoring or an earlier handling
    /// does not count as a cost.
    /// </summary>
    protected override Dictionary<TM_ResourceData, int> EvaluateResourcesCost()
    {
        // Reset the child's values before evaluating cost
        m_DecreaseResourceAction.SetQuantity(DEFAULT_INCREASE_RESOURCE_QUANTITY);
        m_IncreaseResourceAction.SetQuantity(DEFAULT_INCREASE_RESOURCE_QUANTITY);
        return base.EvaluateResourcesCost();
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        // Input is needed until a positive quantity is set; the quantity starts at 0 in a newly
        // created event.
        return aGameActionEvent.ResourceInfo == null || aGameActionEvent.ResourceInfo.Quantity == 0;
    }

    /// <summary>
    /// Stores the callback before opening the screen; OnActionChosen consumes it once the player
    /// picks a number.
    /// </summary>
    public override void AskUserForInput(Action aCallback)
    {
        SetEndOfPlayCallback(aCallback);
        // Show the resource conversion screen
        var initInfo = new ChooseResourceToConvertInitInfo()
        {
            PlayerID = PlayerID,
            CardID = m_CardID,
            ResourceToConvert = m_ResourceToConvert,
            IsProd = false,
            Callback = OnActionChosen
        };
        LorvaTor.MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.ShowScreen(EScreen.ChooseResourceToConvertCardScreen, string.Empty, initInfo);
    }

    private void OnActionChosen(int aNumConversion)
    {
        LorvaTor.MonoSingleton<GameManager>.Instance.Game.HUD.HUDScreenManager.HideScreen(EScreen.ChooseResourceToConvertCardScreen);
        GameActionEvent gameActionEvent = GetActionEvent();
        gameActionEvent.ResourceInfo = new ResourceInformation();
        gameActionEvent.ResourceInfo.Quantity = aNumConversion;

        ConsumeEndOfPlayCallback();
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0f;
    }

    public override float EvaluateAIValueSpecific()
    {
        float aiValue = 0f;
        int resourceToConvertQuantity = m_PlayerBoardData.ResourceBank[m_ResourceToConvert].Quantity;
        GameActionEvent gameActionEvent = GetActionEvent();
        // Writes into the event's ResourceInfo, which CreateActionEventSpecific creates, so it
        // assumes that event already exists. With 5 units held, the children are set to -5 and +5,
        // and the value is the sum of the two children's values.
        gameActionEvent.ResourceInfo.Quantity = resourceToConvertQuantity;

        m_DecreaseResourceAction.SetQuantity(-resourceToConvertQuantity);
        m_IncreaseResourceAction.SetQuantity(resourceToConvertQuantity);

        aiValue = m_DecreaseResourceAction.GetAIValue() + m_IncreaseResourceAction.GetAIValue();

        return aiValue;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        return new GameActionEvent(PlayerID, LorvaTor.MonoSingleton<GameManager>.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.ConvertAnyResource)
        {
            ResourceInfo = new ResourceInformation()
        };
    }

    /// <summary>
    /// A chosen quantity of 3 sets the spent resource child to -3 and the received child to +3. The
    /// callback is called straight away, so the actual resource change is left to the children.
    /// </summary>
    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        // Update Variables
        m_DecreaseResourceAction.SetQuantity(-aGameActionEvent.ResourceInfo.Quantity);
        m_IncreaseResourceAction.SetQuantity(aGameActionEvent.ResourceInfo.Quantity);

        // Callback once action finished
        if (aCallback != null)
        {
            aCallback();
        }
    }

    #endregion
}
