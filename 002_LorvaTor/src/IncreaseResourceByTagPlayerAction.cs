/*
 * Adds a resource in proportion to tag count: one unit per full block of the required number of
 * tags, counted for the configured card target. The value is recomputed on each read of Quantity.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using DG.Tweening;
using LorvaTor;
using LorvaTor.Audio;

public class IncreaseResourceByTagPlayerAction : BaseIncreaseResourcePlayerAction
{
    private ETagType m_Tags = ETagType.None;
    private int m_RequiredTagAmount;
    private ECardTarget m_Target;

    public IncreaseResourceByTagPlayerAction(int aPlayerID, EResourceType aResourceType, bool aIsProdResource, ETagType aTags, int aRequiredTagAmount, ECardTarget aCardTarget) : base(aPlayerID, aResourceType, aIsProdResource)
    {
        m_Tags = aTags;
        m_RequiredTagAmount = aRequiredTagAmount;
        m_Target = aCardTarget;
    }

    public override int Quantity
    {
        get
        {
            var tagValue = PlayerActionQuantityCalculator.CalculateQuantityByPlayerTags(m_Target, m_Tags, PlayerID);
            // Integer division drops any remainder, so 5 tags with 2 required gives 2. A required
            // amount of 0 throws DivideByZeroException.
            var actualQty = tagValue / m_RequiredTagAmount;
            return actualQty;
        }
    }
}
