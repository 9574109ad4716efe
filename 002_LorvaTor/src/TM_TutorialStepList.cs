/*
 * Wraps a serializable List<TM_TutorialStep> in a ScriptableObject, so a step sequence can be
 * stored as an asset and used through IList. Every member passes straight to the public List
 * field. The interface casts only pick the matching explicit implementation. Capacity and AddRange
 * come from List itself. Any exceptions, such as out-of-range indexes, are those of List.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LorvaTor.LoggerModule;
using UnityEngine;

[Serializable]
public class TM_TutorialStepList : ScriptableObject, IList<TM_TutorialStep>
{
    /// <summary>
    /// Public so Unity serializes it. Code can also change it directly, bypassing this wrapper.
    /// </summary>
    public List<TM_TutorialStep> List = new List<TM_TutorialStep>();

    public TM_TutorialStep this[int index]
    {
        get => ((IList<TM_TutorialStep>)List)[index];
        set => ((IList<TM_TutorialStep>)List)[index] = value;
    }

    public int Count => ((ICollection<TM_TutorialStep>)List).Count;

    public int Capacity
    {
        get => ((List<TM_TutorialStep>)List).Capacity;
        // Setting a value below Count throws ArgumentOutOfRangeException, as List does.
        set => ((List<TM_TutorialStep>)List).Capacity = value;
    }

    public bool IsReadOnly => ((ICollection<TM_TutorialStep>)List).IsReadOnly;

    public void Add(TM_TutorialStep item)
    {
        ((ICollection<TM_TutorialStep>)List).Add(item);
    }

    public void AddRange(IEnumerable<TM_TutorialStep> collection)
    {
        ((List<TM_TutorialStep>)List).AddRange((IEnumerable<TM_TutorialStep>)collection);
    }

    public void Clear()
    {
        ((ICollection<TM_TutorialStep>)List).Clear();
    }

    public bool Contains(TM_TutorialStep item)
    {
        return ((ICollection<TM_TutorialStep>)List).Contains(item);
    }

    public void CopyTo(TM_TutorialStep[] array, int arrayIndex)
    {
        ((ICollection<TM_TutorialStep>)List).CopyTo(array, arrayIndex);
    }

    public IEnumerator<TM_TutorialStep> GetEnumerator()
    {
        return ((IEnumerable<TM_TutorialStep>)List).GetEnumerator();
    }

    public int IndexOf(TM_TutorialStep item)
    {
        return ((IList<TM_TutorialStep>)List).IndexOf(item);
    }

    public void Insert(int index, TM_TutorialStep item)
    {
        ((IList<TM_TutorialStep>)List).Insert(index, item);
    }

    public bool Remove(TM_TutorialStep item)
    {
        return ((ICollection<TM_TutorialStep>)List).Remove(item);
    }

    public void RemoveAt(int index)
    {
        ((IList<TM_TutorialStep>)List).RemoveAt(index);
    }

    /// <summary>
    /// Non-generic enumeration returns the same enumerator as the generic one.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable<TM_TutorialStep>)List).GetEnumerator();
    }
}
