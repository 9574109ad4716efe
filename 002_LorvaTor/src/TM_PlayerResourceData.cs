/*
 * Holds a player's stock of one resource type and notifies subscribers through OnResourceChanged
 * when the quantity changes. Increments go through SetQuantityValue, which skips both the write
 * and the event when the value is unchanged.
 */
using System;
using UnityEngine;

public class TM_PlayerResourceData : BaseData
{
    public EResourceType ResourceType { get; protected set; }
    public int           Quantity     { get; protected set; }
    
    public event Action<TM_PlayerResourceData> OnResourceChanged;

    public TM_PlayerResourceData(EResourceType aResourceType)
    {
        ResourceType = aResourceType;
    }

    protected override BaseData Copy()
    {
        // The copy keeps the type and quantity but starts with no event subscribers.
        var newResourceBank = new TM_PlayerResourceData(ResourceType) { Quantity = Quantity };
        return newResourceBank;
    }

    public void SetQuantityValue(int aNewQuantityValue)
    {
        if (Quantity == aNewQuantityValue)
        {
            return;
        }

        Quantity = aNewQuantityValue;
        TriggerResourceChangedEvent();
    }

    public void IncrementQuantityValue(int aIncrementAmount)
    {
        SetQuantityValue(Quantity+ aIncrementAmount);
    }

    protected void TriggerResourceChangedEvent()
    {
        if (OnResourceChanged != null)
        {
            OnResourceChanged(this);
        }
    }
}
