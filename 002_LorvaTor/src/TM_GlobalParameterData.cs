/*
 * Holds the runtime state of one global parameter: min, max, current value and step size come from
 * a TM_GlobalResourceData definition. Every change goes through SetValue, which raises
 * OnGlobalParameterChanged. Step counts are derived by integer division of a range by
 * IncreaseMultiplier.
 */
using System;
using LorvaTor;
using UnityEngine;

public class TM_GlobalParameterData : BaseData
{
    public int MinValue { get; private set; }
    public int MaxValue { get; private set; }
    public int Value { get; private set; }

    public int IncreaseMultiplier { get; private set; }

    public EGlobalParameter GlobalParameterType;

    public event Action OnGlobalParameterChanged;

    public TM_GlobalParameterData(EGlobalParameter aGlobalParamType)
    {
        GlobalParameterType = aGlobalParamType;
    }

    public TM_GlobalParameterData(EGlobalParameter aGlobalParamType, TM_GlobalResourceData aData)
    {
        GlobalParameterType = aGlobalParamType;

        Value               = aData.InitialAmount;
        MinValue            = aData.MinValue;
        MaxValue            = aData.MaxValue;
        IncreaseMultiplier  = aData.IncreaseMultiplier;
    }

    /// <summary>
    /// The copy receives the original's current subscriber list, so listeners attached before the
    /// copy also hear changes made on it.
    /// </summary>
    protected override BaseData Copy()
    {
        return new TM_GlobalParameterData(GlobalParameterType)
        {
            OnGlobalParameterChanged    = OnGlobalParameterChanged,
            Value                       = Value,
            MinValue                    = MinValue,
            MaxValue                    = MaxValue,
            IncreaseMultiplier          = IncreaseMultiplier,
            GlobalParameterType         = GlobalParameterType
        };
    }

    public bool HasReachedMaxValue()
    {
        return Value >= MaxValue;
    }

    public int GetMaxNumberOfIncreases()
    {
            // Integer division truncates: Min -30, Max 8 and multiplier 2 give 38 / 2 = 19. A
            // multiplier of 0 throws DivideByZeroException.
            return (Mathf.Abs(MaxValue - MinValue) / IncreaseMultiplier);
    }

    public int GetNumberOfIncreases()
    {
        return (Mathf.Abs((Value - MinValue)) / IncreaseMultiplier);
    }

    public void IncreaseValue(int aIncreaseValue)
    {
        if (!HasReachedMaxValue())
        {
            // Steps are scaled, then clamped to [MinValue, MaxValue]. Value 6, Max 8, multiplier 2
            // and increase 3 give 6 + 6 = 12, clamped to 8. Once Value is at or above MaxValue,
            // nothing changes and no event fires.
            SetValue(Mathf.Min(MaxValue, Mathf.Max(MinValue, (Value + aIncreaseValue * IncreaseMultiplier))));
        }
    }

    /// <summary>
    /// Applies no clamping and raises the event even when the value is unchanged.
    /// </summary>
    public void SetValue(int aValue)
    {
        Value = aValue;
        OnGlobalParameterChanged?.Invoke();
    }
}
