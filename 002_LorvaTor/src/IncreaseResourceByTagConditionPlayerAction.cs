/*
 * Adds a resource whose quantity depends on a tag threshold. The player's own tag count, for
 * ECardTarget.Self, is compared with the number needed, and either the conditional or the default
 * quantity is used. The check runs on every read of Quantity, so it follows the current tag count.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;

public class IncreaseResourceByTagConditionPlayerAction : BaseIncreaseResourcePlayerAction
{
    private int m_NumTagsNeeded;
    private int m_DefaultQuantity;
    private int m_ConditionalQuantity;
    private ETagType m_Tags = ETagType.None;

    public IncreaseResourceByTagConditionPlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProdResource, ETagType aTagType, int aNumTagsNeeded, int aDefaultQuantity, int aConditionalQuantity) : base(aPlayerID, aResourceType, aIsProdResource)
    {
        m_Tags = aTagType;
        m_NumTagsNeeded = aNumTagsNeeded;
        m_DefaultQuantity = aDefaultQuantity;
        m_ConditionalQuantity = aConditionalQuantity;
    }

    /// <summary>
    /// With 3 tags needed, a default of 1 and a conditional of 4, a player with 3 tags gets 4 and
    /// one with 2 tags gets 1.
    /// </summary>
    public override int Quantity
    {
        get
        {
            int quantity = m_DefaultQuantity;
            int tagTotal = PlayerActionQuantityCalculator.CalculateQuantityByPlayerTag(ECardTarget.Self, m_Tags, PlayerID);
            if (tagTotal >= m_NumTagsNeeded)
            {
                quantity = m_ConditionalQuantity;
            }
            return quantity;
        }
    }
}
