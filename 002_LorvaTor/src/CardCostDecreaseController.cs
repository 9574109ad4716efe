/*
 * Lets a player pay part of a card's cost with non-MegaCredit resources. Each enabled
 * ResourceConversionPanel holds an amount of one resource, and that amount times its conversion
 * rate comes off the base cost. Initialize must run first: it enables panels for the convertible
 * resources, sets their rates and limits, and pre-fills enough resources to cover what the
 * player's MegaCredits cannot. Every later panel change comes back through OnAmountChanged, which
 * recomputes all panel maxima and reports the new discount to the caller. The static helpers build
 * and narrow the dictionary that Initialize receives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorvaTor;

public class CardCostDecreaseController : MonoBehaviour
{
    [SerializeField]
    private List<ResourceConversionPanel> m_ResourceConversionPanels;
    [SerializeField]
    private VerticalLayoutGroup m_VerticalLayoutGroup;
    [SerializeField]
    private float[] m_LayoutSpacing;

    private TM_PlayerBoardData m_PlayerBoardData;
    /// <summary>
    /// Maps each resource type to the most the player may spend of it; set in Initialize and read
    /// again by UpdatePanelsMaxRange.
    /// </summary>
    private Dictionary<EResourceType, int> m_ConvertibleResources = null;
    private Action<int> m_Callback;

    public List<ResourceConversionPanel> ResourceConversionPanels { get { return m_ResourceConversionPanels; } }
    public int BaseCost { get; private set; }
    public int CurrentCost
    {
        get
        {
            // The discount can overshoot because amounts are whole units: with base cost 10 and a
            // rate of 3, four units give 12, so the cost clamps to 0.
            int currentCost = Mathf.Clamp(BaseCost - CurrentDiscount, 0, BaseCost);

            return currentCost;
        }
    }

    public int CurrentDiscount
    {
        get
        {
            int currentDiscount = 0;

            for (int i = 0; i < ResourceConversionPanels.Count; ++i)
            {
                ResourceConversionPanel resourceConversionPanel = ResourceConversionPanels[i];

                if (resourceConversionPanel.enabled == false)
                {
                    continue;
                }

                currentDiscount += resourceConversionPanel.ConversionRate * resourceConversionPanel.CurrentAmount;
            }

            return currentDiscount;
        }
    }

    public void Initialize(int aCost, Dictionary<EResourceType, int> aConvertibleResources, TM_PlayerBoardData aPlayerBoardData, Action<int> aCallback)
    {
        m_PlayerBoardData = aPlayerBoardData;
        BaseCost = aCost;
        m_ConvertibleResources = aConvertibleResources;

        for (int i = 0; i < ResourceConversionPanels.Count; ++i)
        {
            ResourceConversionPanel resourceConversionPanel = ResourceConversionPanels[i];

            EResourceType resourceType = resourceConversionPanel.ResourceType;

            if (m_ConvertibleResources.ContainsKey(resourceType) == false)
            {
                resourceConversionPanel.Enable(false);
                continue;
            }

            resourceConversionPanel.Enable(true);

            int maxResourceAmount = m_ConvertibleResources[resourceType];
            // The rate is the dataset's MegaCredit value per unit plus the player's passive bonus
            // for that resource, the same sum that DefineMinValue uses.
            int conversionRate = GameManager.Instance.DataSet.ConversionDataSet.GetMegaCreditConversionByResourceType(resourceType);
            conversionRate += m_PlayerBoardData.PassiveValues.GetResourceBonusValue(resourceType);

            // Every panel starts at zero, with the player's whole stock as its maximum;
            // UpdatePanelsMaxRange tightens that once amounts change.
            resourceConversionPanel.Initialize(0, maxResourceAmount, conversionRate, OnAmountChanged);
        }

        // The callback is stored before CoverExceedingCost runs, so the pre-filled amounts are
        // already reported to the caller.
        m_Callback = aCallback;

        // The spacing is indexed by how many resource types are convertible; for example, two
        // types use entry 1.
        m_VerticalLayoutGroup.spacing = m_LayoutSpacing[aConvertibleResources.Count - 1];

        // Only the part of the cost that the player's MegaCredits cannot pay is covered
        // automatically; zero or less leaves every panel at zero.
        int costToPay = CurrentCost - m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit].Quantity;
        CoverExceedingCost(costToPay);
    }

    public void UpdateCost(int aCost)
    {
        BaseCost = aCost;
        // Panels above their new maximum are pulled down, which fires OnAmountChanged again.
        UpdatePanelsMaxRange();
    }

    public int GetResourceAmount(EResourceType aResourceType)
    {
        ResourceConversionPanel resourceConversionPanel = GetResourceConversionPanel(aResourceType);

        // No enabled panel for this type counts as zero spent.
        if (null == resourceConversionPanel)
        {
            return 0;
        }

        return resourceConversionPanel.CurrentAmount;
    }

    public ResourceConversionPanel GetResourceConversionPanel(EResourceType aResourceType)
    {
        for (int i = 0; i < ResourceConversionPanels.Count; ++i)
        {
            ResourceConversionPanel resourceConversionPanel = ResourceConversionPanels[i];

            if (resourceConversionPanel.enabled == false)
            {
                continue;
            }

            if (resourceConversionPanel.ResourceType == aResourceType)
            {
                return resourceConversionPanel;
            }
        }

        return null;
    }

    public void Enable(bool aDoEnable)
    {
        enabled = aDoEnable;
        gameObject.SetActive(aDoEnable);
    }

    private void UpdatePanelsMaxRange()
    {
        int currentCost = CurrentCost;

        for (int i = 0; i < ResourceConversionPanels.Count; ++i)
        {
            ResourceConversionPanel resourceConversionPanel = ResourceConversionPanels[i];

            if (resourceConversionPanel.enabled == false)
            {
                continue;
            }

            // The remaining cost plus this panel's own share is the most this panel could cover
            // alone. With base 20, 8 left to pay and this panel holding 3 units at rate 2, that is
            // 14, so the cap is ceil(14/2) = 7 units before limiting to the stock.
            int discount = currentCost + (resourceConversionPanel.CurrentAmount * resourceConversionPanel.ConversionRate);
            discount = Mathf.Clamp(discount, 0, BaseCost);

            int maxResourceAmount = Mathf.CeilToInt((float)discount / (float)resourceConversionPanel.ConversionRate);
            maxResourceAmount = Math.Min(m_ConvertibleResources[resourceConversionPanel.ResourceType], maxResourceAmount);
            resourceConversionPanel.SetMaxResourceAmount(maxResourceAmount);
        }
    }

    private void CoverExceedingCost(int aCost)
    {
        for (int i = 0; i < ResourceConversionPanels.Count; ++i)
        {
            ResourceConversionPanel resourceConversionPanel = ResourceConversionPanels[i];

            // Stops as soon as the cost is covered, leaving later panels at their current amount.
            if (aCost <= 0)
            {
                break;
            }

            if (resourceConversionPanel.enabled == false)
            {
                continue;
            }

            int resourceAmount;
            int reducedCost = DefineMinValue(aCost, resourceConversionPanel.ResourceType, m_PlayerBoardData, resourceConversionPanel.MaxResourceAmount, out resourceAmount);
            // Setting the amount fires OnAmountChanged, which recomputes every panel's maximum
            // before the next panel is used.
            resourceConversionPanel.SetResourceAmount(resourceAmount);

            aCost -= reducedCost;
        }
    }

    private void OnAmountChanged(ResourceConversionPanel aResourceConversionPanel)
    {
        UpdatePanelsMaxRange();

        if (null != m_Callback)
        {
            m_Callback(CurrentDiscount);
        }
    }

    /// <summary>
    /// Computes how many units of a resource pay off a remaining cost, capped at aMaxValue, and
    /// returns the MegaCredits they cover. With 7 left, rate 2 and max 10, it gives 4 units and
    /// returns 8; with max 3, it gives 3 units and returns 6.
    /// </summary>
    public static int DefineMinValue(int aRemainingCost, EResourceType eResourceType, TM_PlayerBoardData aPlayerBoardData, int aMaxValue, out int aMinValueNeeded)
    {
        if (aRemainingCost <= 0)
        {
            aMinValueNeeded = 0;
            return 0;
        }

        int resourceConversionValue = GameManager.Instance.DataSet.ConversionDataSet.GetMegaCreditConversionByResourceType(eResourceType) + aPlayerBoardData.PassiveValues.GetResourceBonusValue(eResourceType);

        int resourceNeeded = Mathf.CeilToInt((float)aRemainingCost / (float)resourceConversionValue);
        resourceNeeded = Mathf.Min(aMaxValue, resourceNeeded);

        aMinValueNeeded = resourceNeeded;
        return resourceNeeded * resourceConversionValue;
    }

    /// <summary>
    /// Dictionary.Add throws if the type is already present, so each type may be added only once;
    /// empty stocks are left out.
    /// </summary>
    public static void AddConvertibleResources(Dictionary<EResourceType, int> aConvertibleResources, EResourceType aResourceType, TM_PlayerResourceDataBank aResourceBank)
    {
        int quantity = aResourceBank[aResourceType].Quantity;

        if (quantity > 0)
        {
            aConvertibleResources.Add(aResourceType, quantity);
        }
    }

    /// <summary>
    /// Narrows the convertible stock to what may be spent. Non-production entries for types already
    /// present cap the amount at the allowed value, and an allowed value of zero or less removes
    /// the type; for example, Steel 5 with 3 allowed becomes 3.
    /// </summary>
    public static void UpdateConvertibleResources(Dictionary<EResourceType, int> aConvertibleResources, Dictionary<TM_ResourceData, int> aResourcesAllowedToSpend)
    {
        foreach (var data in aResourcesAllowedToSpend)
        {
            EResourceType resourceType = data.Key.ResourceType;
            if (aConvertibleResources.ContainsKey(resourceType) == false || data.Key.IsProduction == true)
            {
                continue;
            }

            if (data.Value > 0)
            {
                aConvertibleResources[resourceType] = Math.Min(aConvertibleResources[resourceType], data.Value);
            }
            else
            {
                aConvertibleResources.Remove(resourceType);
            }
        }
    }
}
