/*
 * Counts tags per ETagType in two tables, a visible one and a hidden one. Both are seeded with
 * zero for every enum value, so lookups never miss a key. Playing a card adds its tags, and a red
 * card sends every tag except Event to the hidden table. Setting or increasing a count clamps it
 * at zero. OnTagQuantityChanged fires after adding, setting or increasing, not after a reset. Copy
 * and the total read only the visible table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorvaTor;
using UnityEngine;

public class TM_TagDataBank : BaseData
{
    public event Action OnTagQuantityChanged;

    private Dictionary<ETagType, int> TagQuantities = new Dictionary<ETagType, int>();
    private Dictionary<ETagType, int> HiddenTagQuantities = new Dictionary<ETagType, int>();  // Tags hidden to the player, that cards can use

    public TM_TagDataBank()
    {
        TagQuantities = new Dictionary<ETagType, int>();
        foreach (ETagType tagType in Enum.GetValues(typeof(ETagType)))
        {
            // Seeding every key lets GetTagQuantity and the increments index the dictionaries
            // without checking that the key exists.
            TagQuantities[tagType] = 0;
            HiddenTagQuantities[tagType] = 0;
        }
    }

    protected override BaseData Copy()
    {
        TM_TagDataBank lNewTagBank = new TM_TagDataBank();
        // The new bank's constructor has already seeded every key, so only the visible values are
        // written over.
        foreach (KeyValuePair<ETagType, int> lTagQuantity in TagQuantities)
        {
            lNewTagBank.TagQuantities[lTagQuantity.Key] = lTagQuantity.Value;
        }
        return lNewTagBank;
    }

    public int GetTagQuantity(ETagType aTagType)
    {
        return TagQuantities[aTagType];
    }

    /// <summary>
    /// Sums the visible counts only. Hidden tags are not included.
    /// </summary>
    public int GetAllTagQuantities()
    {
        int lCounter = 0;
        foreach (KeyValuePair<ETagType, int> lTagQuantity in TagQuantities)
        {
            lCounter += lTagQuantity.Value;
        }
        return lCounter;
    }

    public void AddTagsBasedOnCard(int aCardID)
    {
        // Needs the GameManager singleton and its card data set to find the card by its ID.
        AddTagsBasedOnCard(MonoSingleton<GameManager>.Instance.DataSet.CardDataSet.GetCardById(aCardID));
    }

    public void AddTagsBasedOnCard(TM_CardData aCardData)
    {
        // Example: a red card tagged Event and Space adds 1 to visible Event and 1 to hidden
        // Space, then raises the event once.
        if (aCardData.Color == ECardColor.Red)
        {
            for (int lTagIndex = 0; lTagIndex < aCardData.Tags.Count; lTagIndex++)
            {
                ETagType lTagGained = aCardData.Tags[lTagIndex];
                if (lTagGained != ETagType.Event)
                {
                    HiddenTagQuantities[lTagGained] = HiddenTagQuantities[lTagGained] + 1;
                }
                else // Only Event are counted for these cards
                {
                    TagQuantities[lTagGained] = TagQuantities[lTagGained] + 1;
                }
            }
        }
        else
        {
            for (int lTagIndex = 0; lTagIndex < aCardData.Tags.Count; lTagIndex++)
            {
                ETagType lTagGained = aCardData.Tags[lTagIndex];
                if (lTagGained != ETagType.Event)
                {
                    TagQuantities[lTagGained] = TagQuantities[lTagGained] + 1;
                }
                else
                {
                    TagQuantities[lTagGained] = TagQuantities[lTagGained] + 1;
                }
            }
        }

        if (OnTagQuantityChanged != null)
        {
            OnTagQuantityChanged();
        }
    }

    public void SetTagQuantity(ETagType aTagType, int aQuantity)
    {
        TagQuantities[aTagType] = Mathf.Max(0, aQuantity);

        if (OnTagQuantityChanged != null)
        {
            OnTagQuantityChanged();
        }
    }

    public void IncreaseTagQuantity(ETagType aTagType, int aQuantity = 1)
    {
        // Example: a count of 2 increased by -5 becomes max(0, -3) = 0.
        TagQuantities[aTagType] = Mathf.Max(0, TagQuantities[aTagType] + aQuantity);

        if (OnTagQuantityChanged != null)
        {
            OnTagQuantityChanged();
        }
    }

    public void ResetAllTagQuantities()
    {
        // The keys are copied to a list first so that values can be assigned while looping. No
        // change event is raised here.
        List<ETagType> lKeyList = TagQuantities.Keys.ToList();
        foreach (ETagType lKey in lKeyList)
        {
            TagQuantities[lKey] = 0;
        }
    }
}
