/*
 * A player resource that also tracks a production level with a lower bound. Production changes go
 * through one setter that raises the base change event only when the value actually changes.
 * IncrementQuantityByProductionQuantity adds the current production to the stock.
 */
using UnityEngine;

public class TM_PlayerProductionResourceData : TM_PlayerResourceData
{
    public int ProductionQuantity               { get; private set; }
    public int MinimumProduction                { get; private set; }

    public TM_PlayerProductionResourceData(EResourceType aResourceType, int aMinProduction = 0) : base(aResourceType)
    {
        MinimumProduction = aMinProduction;
    }

    protected override BaseData Copy()
    {

        // The private setters are reachable here, so the copy takes all three values directly
        // without raising a change event. The new object starts with no subscribers.
        var newResource = new TM_PlayerProductionResourceData(ResourceType)
                          {
                              ProductionQuantity = ProductionQuantity,
                              Quantity           = Quantity,
                              MinimumProduction  = MinimumProduction,
                          };
        return newResource;
    }

    public bool CanChangeProductionQuantityByAmount(int aIncreaseAmount)
    {
        // With minimum -5 and production -4, an amount of -1 is allowed and -2 is not.
        if( MinimumProduction > ProductionQuantity + aIncreaseAmount ) { return false; }

        return true;
    }

    public void SetProductionQuantityValue(int aProdQuantityValue)
    {
        if (ProductionQuantity == aProdQuantityValue)
        {
            return;
        }
        ProductionQuantity = aProdQuantityValue;
        TriggerResourceChangedEvent();
    }

    public void IncrementProductionQuantityValue(int aAmount)
    {
        SetProductionQuantityValue(ProductionQuantity + aAmount);
    }

    public void IncrementQuantityByProductionQuantity()
    {
        SetQuantityValue(Quantity + ProductionQuantity);
    }
}
