/// <summary>
/// Grants a player a fixed discount, either on card prices for one tag or on one standard project
/// type. The discount is added once to the player's passive values when the effect is activated.
/// The settings come either from a ReduceCostEffect or straight from the two direct constructors.
/// No game events are listened to, so the trigger count stays at zero, and
/// GetPassiveEffectCustomValue turns the discount into a score.
/// </summary>
public class DiscountPassiveEffect : PlayerPassiveEffect
{
    private EDiscountType m_DiscountType;
    private int m_DiscountQuantity;

    private ETagType m_DiscountTag;
    private EStandardProject m_DiscountStandardProject;

    private readonly ReduceCostEffect m_EffectData;

    public DiscountPassiveEffect(int aPlayerID, TM_CardEffect aEffectData) : base(aPlayerID)
    {
        // aEffectData must be a ReduceCostEffect; otherwise the cast gives null and the next line
        // throws.
        m_EffectData = aEffectData as ReduceCostEffect;

        m_DiscountType = m_EffectData.DiscountType;
        m_DiscountQuantity = m_EffectData.ReducedValue;

        switch (m_DiscountType)
        {
            case EDiscountType.CardPrice:
                // When the discount is not tied to a tag, ETagType.None is stored and later passed
                // on as the tag for the card discount.
                m_DiscountTag = m_EffectData.DiscountOnTag ? m_EffectData.TagRequirement : ETagType.None;
                break;
            case EDiscountType.StandardProject:
                m_DiscountStandardProject = m_EffectData.StandardProjectType;
                break;
        }
    }

    public DiscountPassiveEffect(int aPlayerID, ETagType aTagType, int aDiscountQuantity) : base(aPlayerID)
    {
        m_DiscountType = EDiscountType.CardPrice;
        m_DiscountQuantity = aDiscountQuantity;
        m_DiscountTag = aTagType;
    }

    public DiscountPassiveEffect(int aPlayerID, EStandardProject aStandardProjectType, int aDiscountQuantity) : base(aPlayerID)
    {
        m_DiscountType = EDiscountType.StandardProject;
        m_DiscountQuantity = aDiscountQuantity;
        m_DiscountStandardProject = aStandardProjectType;
    }

    protected override float GetPassiveEffectCustomValue()
    {
        float lCustomValue = 0f;

        switch (m_DiscountType)
        {
            case EDiscountType.CardPrice:
                // The score is discount size times the player's weight for that tag times
                // GenLeftMultiplier; for example, 2 × 0.5 × 3 gives 3.
                lCustomValue += m_DiscountQuantity * m_PlayerBoardData.PlayerDynamicValues.GetResourceDiscountValueByTagType(m_DiscountTag, false) * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
                break;
            case EDiscountType.StandardProject:
                lCustomValue += m_DiscountQuantity * m_PlayerBoardData.PlayerDynamicValues.DiscountStandardProject * m_PlayerBoardData.PlayerDynamicValues.GenLeftMultiplier;
                break;
        }


        return lCustomValue;
    }

    protected override void InitializeData()
    {

    }

    /// <summary>
    /// No listeners are needed, because the discount is applied once in ActivatePassiveEffect and
    /// then stays in the passive values.
    /// </summary>
    protected override void AttachListeners()
    {

    }

    public override void DetachListeners()
    {
    }

    protected override void ActivatePassiveEffect()
    {
        // Discount types other than these two add nothing.
        switch (m_DiscountType)
        {
            case EDiscountType.CardPrice:
                HandleCardPriceDiscount(m_DiscountTag, m_DiscountQuantity);
                break;
            case EDiscountType.StandardProject:
                HandleStandardProjectDiscount(m_DiscountStandardProject, m_DiscountQuantity);
                break;
        }
    }

    private void HandleCardPriceDiscount(ETagType aTagType, int aDiscountValue)
    {
        m_PlayerBoardData.PassiveValues.IncrementCardDiscount(aTagType, aDiscountValue);
    }

    private void HandleStandardProjectDiscount(EStandardProject aStandardProjectType, int aDiscountValue)
    {
        m_PlayerBoardData.PassiveValues.IncrementStandardProjectDiscount(aStandardProjectType, aDiscountValue);
    }
}
