/*
 * Hands out non-negative integer IDs for each category name. Each category's taken IDs sit in a
 * sorted list inside a serializable dictionary, so lookups and removals can use binary search.
 * TakeID claims a given ID, GetFreeID claims the lowest unused one, and FreeID and FreeAllID
 * release IDs. Validate rebuilds a category from a list of items: it frees every ID, re-claims
 * each item's current ID in list order, and gives fresh IDs to items whose ID was negative or
 * already claimed by an earlier item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IDProvider
{
    /// <summary>
    /// Dictionary value for one category; its List must stay sorted ascending for BinarySearch in
    /// FreeID and IsIDTaken.
    /// </summary>
    [Serializable]
    private class IntListWrapper
    {
        public List<int> List = new List<int>();
    }

    [Serializable]
    private class StringListIntDictionnary : SerializableDictionary<string, IntListWrapper>
    {
        public StringListIntDictionnary() : base("Key", "Value", "New Key")
        {
        }
    }

    [SerializeField] private StringListIntDictionnary m_ids = new StringListIntDictionnary();

    public void Clear()
    {
        m_ids.Clear();
    }

    /// <summary>
    /// Example: items with IDs 0, 0, -1, 2 claim 0 and 2, and the second 0 and the -1 fail.
    /// GetFreeID then hands out 1 and 3, giving 0, 1, 3, 2.
    /// </summary>
    public void Validate<T>(string aCategory, List<T> aItems, Func<T, int> aGetCurrentIdFunc, Action<T, int> aSetIdAction)
    {
        if (aGetCurrentIdFunc == null)
        {
            Debug.LogError("IDProvider::Validate - aGetCurrentIdFunc is null");
            return;
        }
        // Clearing first means IDs of items no longer in aItems stop counting as taken.
        FreeAllID(aCategory);
        var lInvalidItems = new List<T>();
        for (int i = 0; i < aItems.Count; i++)
        {
            if(!TakeID(aCategory, aGetCurrentIdFunc(aItems[i])))
            {
                lInvalidItems.Add(aItems[i]);
            }
        }
        // With no setter, the valid IDs stay claimed and the invalid items keep their IDs.
        if (lInvalidItems.Count > 0 && aSetIdAction == null)
        {
            Debug.LogError("IDProvide::Validate - Some items have invalids id but aSetIdAction is null");
            return;
        }
        
        for (int j = 0; j < lInvalidItems.Count; j++)
        {
            aSetIdAction(lInvalidItems[j], GetFreeID(aCategory));
        }
    }

    //Return true if id was free took, return false if id is invalid
    public bool TakeID(string aObjectName, int aId)
    {
        if (aId < 0)
        {
            return false;
        }

        if (IsIDTaken(aObjectName, aId))
        {
            return false;
        }

        AddID(aObjectName, aId);
        return true;
    }

    public void FreeID(string aObjectName, int aId)
    {
        if (!m_ids.ContainsKey(aObjectName))
        {
            return;
        }

        int lIndex = m_ids[aObjectName].List.BinarySearch(aId);
        if (lIndex < 0)
        {
            return;
        }
        
        m_ids[aObjectName].List.RemoveAt(lIndex);
    }

    public void FreeAllID(string aObjectName)
    {
        if (m_ids.ContainsKey(aObjectName))
        {
            m_ids[aObjectName].List.Clear();
        }
    }

    /// <summary>
    /// An unknown category is created with 0 as its first claimed ID.
    /// </summary>
    public int GetFreeID(string aObjectName)
    {
        if (!m_ids.ContainsKey(aObjectName))
        {
            AddID(aObjectName, 0);
            return 0;
        }

        IntListWrapper lListWrapper = m_ids[aObjectName];
        int            lFreeID      = GetNextFreeID(lListWrapper.List);
        AddID(aObjectName, lFreeID);
        return lFreeID;
    }

    public bool IsIDTaken(string aObjectName, int aId)
    {
        if (!m_ids.ContainsKey(aObjectName))
        {
            return false;
        }

        return m_ids[aObjectName].List.BinarySearch(aId) >= 0;
    }

    /// <summary>
    /// Returns the lowest missing value, given a sorted list of distinct IDs. [2,3] gives 0,
    /// [0,1,3] gives 2, and [0,1,2] gives 3.
    /// </summary>
    private int GetNextFreeID(List<int> aSortedIDList)
    {
        if (aSortedIDList.Count == 0)
        {
            return 0;
        }

        if (aSortedIDList[0] != 0)
        {
            return 0;
        }

        if (aSortedIDList.Count == 1)
        {
            return 1;
        }

        for (int i = 1; i < aSortedIDList.Count; i++)
        {
            int lDifference = aSortedIDList[i] - aSortedIDList[i - 1];
            if (lDifference > 1)
            {
                return aSortedIDList[i - 1] + 1;
            }
        }

        return aSortedIDList[aSortedIDList.Count - 1] + 1;
    }

    /// <summary>
    /// Appends or prepends when the item falls outside the current range; otherwise the complement
    /// of a negative BinarySearch result is the insertion point. Inserting 3 into [0,2,5] gives ~2,
    /// so index 2 and [0,2,3,5].
    /// </summary>
    private void AddSorted<T>(List<T> aList, T aItem) where T : IComparable<T>
    {
        if (aList.Count == 0)
        {
            aList.Add(aItem);
            return;
        }

        if (aList[aList.Count - 1].CompareTo(aItem) <= 0)
        {
            aList.Add(aItem);
            return;
        }

        if (aList[0].CompareTo(aItem) >= 0)
        {
            aList.Insert(0, aItem);
            return;
        }

        int index = aList.BinarySearch(aItem);

        if (index < 0)
        {
            index = ~index;
        }
        aList.Insert(index, aItem);
    }

    private void AddID(string aObjectName, int aID)
    {
        if (!m_ids.ContainsKey(aObjectName))
        {
            m_ids[aObjectName] = new IntListWrapper();
        }

        AddSorted(m_ids[aObjectName].List, aID);
    }
}
