using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public static class EnumerableExtensions
{
    public static Stack<T> Clone<T>(this Stack<T> aSelf)
    {
        // Element order for a stack runs from top to bottom, so pushing from the last index keeps
        // the same top.
        var stack = new Stack<T>(aSelf.Count);
        for (int i = aSelf.Count - 1; i >= 0; --i)
        {
            var value = aSelf.ElementAt(i);
            stack.Push(value);
        }
        return stack;
    }

    /// <summary>
    /// Move aItemToMove in this list to its end.
    /// Do nothing if aItemToMove is not present in this list.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="aSelf"></param>
    /// <param name="aItemToMove"></param>
    public static void Rearrange<T>(this List<T> aSelf, T aItemToMove)
    {
        // Content check first, so the rotation loop below always meets the item.
        if(!aSelf.Contains(aItemToMove))
        {
            Debug.LogWarningFormat("The item \"{0}\" isn't present in this list. Rearrange did nothing.", aItemToMove);
            return;
        }

        EqualityComparer<T> comparer = EqualityComparer<T>.Default;

        // Rotates rather than moving one element: each step sends the head to the end until the
        // item leads. For example, [a,b,c] with b becomes [b,c,a].
        for(int i = 0; i < aSelf.Count && !comparer.Equals(aSelf[0], aItemToMove); ++i)
        {
            aSelf.Add(aSelf[0]);
            aSelf.RemoveAt(0);
        }
    }
}
