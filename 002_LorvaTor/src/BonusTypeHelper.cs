/// <summary>
/// Maps between bonus types and resource types in both directions. Steel, Titanium and Plant match
/// by name, HeatProduction pairs with Heat, and every other value maps to None.
/// </summary>
public static class BonusTypeHelper
{

    /// <summary>
    /// Example: EBonusType.HeatProduction gives EResourceType.Heat, and GetCorrespondingBonusType
    /// turns Heat back into HeatProduction.
    /// </summary>
    public static EResourceType GetCorrespondingResourceType(EBonusType aBonusType)
    {
        switch (aBonusType)
        {
            case EBonusType.Steel:
                return EResourceType.Steel;
            case EBonusType.Titanium:
                return EResourceType.Titanium;
            case EBonusType.Plant:
                return EResourceType.Plant;
            case EBonusType.HeatProduction:
                return EResourceType.Heat;
            default:
                return EResourceType.None;
        }
    }

    /// <summary>
    /// Any resource type outside the four paired ones, EResourceType.None included, yields
    /// EBonusType.None.
    /// </summary>
    public static EBonusType GetCorrespondingBonusType(EResourceType aResourceType)
    {
        switch (aResourceType)
        {
            case EResourceType.Steel:
                return EBonusType.Steel;
            case EResourceType.Titanium:
                return EBonusType.Titanium;
            case EResourceType.Plant:
                return EBonusType.Plant;
            case EResourceType.Heat:
                return EBonusType.HeatProduction;
            default:
                return EBonusType.None;
        }
    }
}
