/*
 * Up/down counter for one resource type. The amount stays within a minimum and maximum, the text
 * shows it, and each arrow button is visible only while it can still move the amount. Any real
 * change is reported to the callback given to Initialize, which CardCostDecreaseController uses to
 * recompute limits and the discount.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResourceConversionPanel : MonoBehaviour
{
    [SerializeField]
    private EResourceType m_ResourceType;
    [SerializeField]
    private TextMeshProUGUI m_TxtResourceAmount;
    [SerializeField]
    private Button m_BtnUpArrow;
    [SerializeField]
    private Button m_BtnDownArrow;

    private Action<ResourceConversionPanel> m_OnAmountChanged;

    public EResourceType ResourceType { get { return m_ResourceType; } }
    public int CurrentAmount { get; private set; }
    public int MinResourceAmount  { get; private set; }
    public int MaxResourceAmount  { get; private set; }
    public int ConversionRate { get; private set; }

    public void Initialize(int aMinResourceAmount, int aMaxResourceAmount, int aConversionRate, Action<ResourceConversionPanel> aOnAmountChanged)
    {
        MinResourceAmount = aMinResourceAmount;
        MaxResourceAmount = aMaxResourceAmount;
        // The reset runs before the new callback is stored, so it never notifies the new one.
        SetResourceAmount(MinResourceAmount);
        ConversionRate = aConversionRate;

        m_OnAmountChanged = aOnAmountChanged;
    }

    public void SetResourceAmount(int aValue)
    {
        // With minimum 0 and maximum 4, asking for 6 stores 4 and hides the up arrow.
        aValue = Mathf.Clamp(aValue, MinResourceAmount, MaxResourceAmount);

        int previousValue = CurrentAmount;

        CurrentAmount = aValue;
        m_TxtResourceAmount.text = CurrentAmount.ToString();

        m_BtnDownArrow.gameObject.SetActive(CurrentAmount > MinResourceAmount);
        m_BtnUpArrow.gameObject.SetActive(CurrentAmount < MaxResourceAmount);

        int amountDifference = aValue - previousValue;
        // Setting the same value refreshes the text and arrows without notifying.
        if (amountDifference != 0 && null != m_OnAmountChanged)
        {
            m_OnAmountChanged(this);
        }
    }

    public void SetMinResourceAmount(int aValue)
    {
        MinResourceAmount = aValue;

        if (CurrentAmount <= MinResourceAmount)
        {
            SetResourceAmount(MinResourceAmount);
        }
        else
        {
            m_BtnDownArrow.gameObject.SetActive(true);
        }
    }

    public void SetMaxResourceAmount(int aValue)
    {
        MaxResourceAmount = aValue;

        // Lowering the maximum below the amount clamps it down and notifies; for example, amount 4
        // with a new maximum of 3 becomes 3.
        if (CurrentAmount >= MaxResourceAmount)
        {
            SetResourceAmount(MaxResourceAmount);
        }
        else
        {
            m_BtnUpArrow.gameObject.SetActive(true);
        }
    }

    public void Enable(bool aDoEnable)
    {
        enabled = aDoEnable;
        gameObject.SetActive(aDoEnable);
    }

    public void IncrementAmount()
    {
        // Clamping makes presses past a bound do nothing.
        SetResourceAmount(CurrentAmount + 1);
    }

    public void DecrementAmount()
    {
        SetResourceAmount(CurrentAmount - 1);
    }
}
