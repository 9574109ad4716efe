/*
 * Adds victory points to a player's bank. The amount is read through IncreaseAmount, which returns
 * the stored value only for the Static calculator type and 0 otherwise. The action is always
 * playable, costs the AI nothing, and calls back right after the points are added.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;

public class IncreaseVictoryPointPlayerAction : PlayerAction
{
    private EQuantityCalculatorType m_QuantityCalculatorType;
    private ETagType m_Tags;
    private ECardTarget m_CardTarget;
    private int m_AmountPerTag;
    private int m_IncreaseAmount;

    public IncreaseVictoryPointPlayerAction(int aPlayerID, int aVPIncreaseAmount) : base(aPlayerID)
    {
        // Stores the amount through the property setter. This constructor does not assign
        // m_QuantityCalculatorType.
        IncreaseAmount = aVPIncreaseAmount;
    }

    private int IncreaseAmount
    {
        get
        {
            switch (m_QuantityCalculatorType)
            {
                case EQuantityCalculatorType.Static:
                    return m_IncreaseAmount;
                default:
                    return 0;
            }
        }

        set { m_IncreaseAmount = value; }
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        return true;
    }

    protected override float EvaluateAICostSpecific()
    {
        return 0;
    }

    public override float EvaluateAIValueSpecific()
    {
        // Reads the stored field directly, not the IncreaseAmount property.
        return m_IncreaseAmount * m_PlayerDynamicValues.VictoryPointValue;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        return new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.IncreaseVictoryPoints)
        {
            Quantity = IncreaseAmount
        };
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }

    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, System.Action aCallback)
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        // The points added come from IncreaseAmount, not from the event's Quantity.
        playerBoardData.VictoryPointBank.IncreaseVictoryPoints(IncreaseAmount);

        if (aCallback != null)
        {
            aCallback();
        }
    }
}
