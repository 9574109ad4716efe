/*
 * Turns a TM_GlobalResourceBonus into runtime bonus data, storing its ResourceValue as
 * BonusQuantity. The private parameterless constructor is reached only through Copy.
 */
using LorvaTor;

public class TM_GlobalParameterBonusData : BaseData
{
    public EBonusType BonusType;
    public int        BonusQuantity;

    private TM_GlobalParameterBonusData()
    {
        // Private constructor to force copy
    }

    public TM_GlobalParameterBonusData(TM_GlobalResourceBonus aBonusData)
    {
        BonusType     = aBonusData.BonusType;
        BonusQuantity = aBonusData.ResourceValue;
    }

    protected override BaseData Copy()
    {
        return new TM_GlobalParameterBonusData
        {
            BonusType     = BonusType,
            BonusQuantity = BonusQuantity
        };
    }
}
