using System;

/// <summary>
/// A cached value for a property that only need to get compute once.
/// </summary>
public struct CachedValue<TValue>
{
    /// <summary>
    /// Tracked separately from the value, so a computed default value still counts as set.
    /// </summary>
    private bool m_IsSet;
    private TValue m_Value;
    private Func<TValue> m_ValueSetter;

    public CachedValue(Func<TValue> aValueSetter)
    {
        m_ValueSetter = aValueSetter;
        m_IsSet = false;
        m_Value = default(TValue);
    }

    /// <summary>
    /// Copies the state of a struct copy; the setter delegate itself is shared, not duplicated.
    /// </summary>
    public CachedValue(CachedValue<TValue> aCachedValue)
    {
        m_ValueSetter = aCachedValue.m_ValueSetter;
        m_IsSet = aCachedValue.IsSet;
        m_Value = aCachedValue.Value;
    }

    /// <summary>
    /// Is the cached value set.
    /// </summary>
    public bool IsSet
    {
        get { return m_IsSet; }
        private set { m_IsSet = value; }
    }
    /// <summary>
    /// The cached value.
    /// </summary>
    public TValue Value
    {
        get { return m_Value; }
        private set { m_Value = value; }
    }

    /// <summary>
    /// Set the value with the assigned value setter.
    /// </summary>
    public void SetValue()
    {
        // Without a setter the value stays unset, and GetSetValue returns the default.
        if (IsSet || m_ValueSetter == null)
        {
            return;
        }

        // The setter runs at most once until Reset is called.
        Value = m_ValueSetter();
        IsSet = true;
    }

    /// <summary>
    /// Get the cached value. If it's not set, compute it with the assigned value setter.
    /// </summary>
    public TValue GetSetValue()
    {
        if (!IsSet)
        {
            SetValue();
        }
        return Value;
    }

    /// <summary>
    /// Set the value manually. From now this value is considered set.
    /// </summary>
    /// <param name="aValue"></param>
    public void ForceSetValue(TValue aValue)
    {
        // Marks the value as set, so a later SetValue will not call the setter.
        Value = aValue;
        IsSet = true;
    }

    /// <summary>
    /// Force the cached value to be flag has not set.
    /// </summary>
    public void Reset()
    {
        // Keeps the setter, so the next GetSetValue recomputes the value.
        IsSet = false;
        Value = default(TValue);
    }

    public void Copy(CachedValue<TValue> aCachedValue)
    {
        m_ValueSetter = aCachedValue.m_ValueSetter;
        IsSet = aCachedValue.IsSet;
        Value = aCachedValue.Value;
    }

    /// <summary>
    /// Reads the stored value only; an unset value converts to the default without calling the
    /// setter.
    /// </summary>
    public static implicit operator TValue(CachedValue<TValue> aCachedValue)
    {
        return aCachedValue.Value;
    }
}
