/*
 * Raises a player's terraforming rating, either by a fixed amount or by a tag count multiplied by
 * a per-tag amount. The calculator type chosen by the constructor decides how IncreaseAmount is
 * read. The action can be played while the resulting rating stays at or above zero. Handling
 * applies the amount to the player board, then plays a HUD animation and sound, or outside that
 * path calls back directly during a reload.
 */
using System;
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.Audio;

public class IncreaseTerraformingRatingPlayerAction : PlayerAction
{
    private EQuantityCalculatorType m_QuantityCalculatorType;
    private ETagType m_Tags;
    private ECardTarget m_CardTarget;
    private int m_AmountPerTag;
    private int m_IncreaseAmount;

    public IncreaseTerraformingRatingPlayerAction(int aPlayerID, int aTRIncreaseAmount) : base(aPlayerID)
    {
        // Sets the stored amount through the property setter, which the Static case returns.
        IncreaseAmount = aTRIncreaseAmount;
        m_QuantityCalculatorType = EQuantityCalculatorType.Static;
    }

    public IncreaseTerraformingRatingPlayerAction(int aPlayerID, ETagType aTags, ECardTarget aCardTarget, int aTerraRatingPerTag) : base(aPlayerID)
    {
        m_Tags = aTags;
        m_CardTarget = aCardTarget;
        m_AmountPerTag = aTerraRatingPerTag;
        m_QuantityCalculatorType = EQuantityCalculatorType.ByTag;
    }

    /// <summary>
    /// In ByTag mode, 3 matching tags at 1 per tag give 3. Any other calculator type gives 0.
    /// </summary>
    private int IncreaseAmount
    {
        get
        {
            switch (m_QuantityCalculatorType)
            {
                case EQuantityCalculatorType.Static:
                    return m_IncreaseAmount;
                case EQuantityCalculatorType.ByTag:
                    return PlayerActionQuantityCalculator.CalculateQuantityByPlayerTags(m_CardTarget, m_Tags, PlayerID) * m_AmountPerTag;
                default:
                    return 0;
            }
        }

        set { m_IncreaseAmount = value; }
    }
    protected override bool EvaluateCanPlayActionSpecific()
    {
        // A negative amount is allowed as long as the rating does not fall below zero. For
        // example, a rating of 2 with an amount of -3 gives -1, so the action cannot be played.
        return (m_PlayerBoardData.TerraformingRating + IncreaseAmount) >= 0;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override float EvaluateAIValueSpecific()
    {
        return m_PlayerDynamicValues.TerraformingRatingValue * IncreaseAmount;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        return new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.IncreaseTerraformingRating)
        {
            Quantity = IncreaseAmount
        };
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        // Uses IncreaseAmount as computed now, not the event's Quantity, so a ByTag amount
        // reflects the tags at handling time.
        playerBoardData.IncreaseTerraformingRating(IncreaseAmount);

        bool isReloadingGame = GameManager.Instance.Game.GameFlow.IsReloadingGame;
        if (!isReloadingGame)
        {
            // Outside a reload, the callback is handed to the tab animation and runs from there.
            GameManager.Instance.Game.HUD.PlayerTabs.TriggerAnimation(aGameActionEvent.PlayerLocalID, playerBoardData.TerraformingRating, aCallback);
            AudioInterface.PlaySound("SFX_INGAME_TRINCREASE");
        }
        else if (aCallback != null)
        {
            aCallback();
        }
    }
}
