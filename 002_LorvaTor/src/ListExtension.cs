/*
 * Extension helpers for lists: in-place swapping and shuffling, adds guarded against duplicates or
 * nulls, projections into new lists, picking a random element, and drawing distinct random
 * indexes. The shuffles share one backward swap walk and differ only in their random source. The
 * index pickers build an index-to-element dictionary with ToIndexedDictionary and then either thin
 * it out or draw from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ListExtension
{
    public static void Swap<T>(this IList<T> list, int indexA, int indexB)
    {
        T tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
    }

    public static void Shuffle<T>(this IList<T> list)
    {
        // The current millisecond (0 to 999) is the seed, so two calls in the same millisecond
        // give the same order for lists of equal length.
        Shuffle(list, DateTime.Now.Millisecond);
    }

    public static void Shuffle<T>(this IList<T> list, int aSeed)
    {
        System.Random rng = new System.Random(aSeed);

        ShuffleRandom(list, rng);
    }

    public static void ShuffleRandom<T>(this IList<T> list, System.Random aRandomizer)
    {
        int n = list.Count;
        while (n > 1)
        {
            // Next(0, n) already lies in 0..n-1, so the modulo leaves k unchanged. For n = 3, k is
            // one of 0, 1, 2 and is swapped into the last slot, then n drops to 2 and only the
            // first two slots are shuffled further.
            int k = aRandomizer.Next(0, n) % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static void ShuffleUnityRandom<T>(this IList<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            int k = UnityEngine.Random.Range(0, n) % n;
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static void ShuffleUnityRandom<T>(this IList<T> list, int aSeed)
    {
        // This reseeds Unity's global random state, so later UnityEngine.Random calls elsewhere
        // follow from this seed too.
        UnityEngine.Random.InitState(aSeed);
        ShuffleUnityRandom(list);
    }

    public static bool AddUnique<T>(this List<T> aInstance, T aEntry)
    {
        // Contains uses equality and scans the whole list, so each add costs time proportional to
        // the list size.
        if (aInstance.Contains(aEntry) == true)
            return false;

        aInstance.Add(aEntry);
        return true;
    }

    public static void AddRangeUnique<T>(this List<T> aInstance, List<T> aEntryCollection)
    {
        aEntryCollection.ForEach((entry) =>
        {
            aInstance.AddUnique(entry);
        });
    }

    public static bool AddNonNull<T>(this List<T> aInstance, T aEntry) where T : class
    {
        if (aEntry == null)
            return false;

        aInstance.Add(aEntry);
        return true;

    }

    public static bool AddNonNull<T>(this List<T> aInstance, T? aEntry) where T : struct
    {
        if (!aEntry.HasValue)
            return false;

        aInstance.Add(aEntry.Value);
        return true;
    }

    public static void AddRangeNonNull<T>(this List<T> aInstance, List<T> aEntryCollection) where T : class
    {
        aEntryCollection.ForEach((entry) =>
        {
            aInstance.AddNonNull(entry);
        });
    }

    public static void AddRangeNonNull<T>(this List<T> aInstance, List<T?> aEntryCollection) where T : struct
    {
        aEntryCollection.ForEach((entry) =>
        {
            aInstance.AddNonNull(entry);
        });
    }

    public static void RemoveRange<T>(this List<T> aInstance, List<T> aEntryCollection)
    {
        aEntryCollection.ForEach((entry) =>
        {
            // Remove takes out only the first equal element, so each entry removes one match; an
            // entry with no match is ignored.
            aInstance.Remove(entry);
        });
    }

    public static List<R> CreateList<T, R>(this List<T> aInstance, Func<T, R> aExpression)
    {
        List<R> list = new List<R>(aInstance.Count);
        aInstance.ForEach((element) =>
        {
            list.Add(aExpression(element));
        });
        return list;
    }

    public static List<R> CreateList<T, R>(this List<T> aInstance, Predicate<T> aPredicate, Func<T, R> aExpression)
    {
        List<R> list = new List<R>();
        // Only elements passing the predicate are projected, so the result may be shorter than the
        // source.
        aInstance.ForAll(aPredicate, (element) =>
        {
            list.Add(aExpression(element));
        });
        return list;
    }

    public static List<R> CreateListUnique<T, R>(this List<T> aInstance, Func<T, R> aExpression)
    {
        List<R> list = new List<R>();
        aInstance.ForEach((element) =>
        {
            list.AddUnique(aExpression(element));
        });
        return list;
    }

    public static List<R> CreateListNonNull<T, R>(this List<T> aInstance, Func<T, R> aExpression) where R : class
    {
        List<R> list = new List<R>();
        aInstance.ForEach((element) =>
        {
            list.AddNonNull(aExpression(element));
        });
        return list;
    }

    public static List<R> CreateListNonNull<T, R>(this List<T> aInstance, Func<T, R?> aExpression) where R : struct
    {
        List<R> list = new List<R>();
        aInstance.ForEach((element) =>
        {
            list.AddNonNull(aExpression(element));
        });
        return list;
    }

    public static T Random<T>(this List<T> aInstance)
    {
        // An empty list gives default(T); Range with ints excludes the upper bound, so every index
        // is reachable.
        return aInstance.Count <= 0
            ? default(T)
            : aInstance[UnityEngine.Random.Range(0, aInstance.Count)];
    }
    
    public static void ForAll<T>(this List<T> aInstance, Predicate<T> aPredicate, Action<T> aAction)
    {
        // Count is read once, so elements appended by the action are not visited, and removing
        // elements during the walk can index past the end.
        for (int i = 0, iMax = aInstance.Count; i < iMax; i++)
        {
            T element = aInstance[i];
            if (aPredicate(element))
                aAction(element);
        }
    }

    /// <summary>
    /// Returns distinct, indexes of the source list.
    /// </summary>
    public static List<int> GetDistinctRandomIndexes<T>(this IList<T> source, int count, int? aSeed = null, List<int> aIndexToIgnore = null)
    {
        // A count above the list size, or above what remains after ignoring indexes, throws; a
        // count of zero or less returns an empty list.
        if (count > source.Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        System.Random random = aSeed.HasValue ? new System.Random(aSeed.Value) : new System.Random();

        Dictionary<int, T> keyedSource = source.ToIndexedDictionary();

        if (aIndexToIgnore != null)
        {
            for (int i = 0; i < aIndexToIgnore.Count; i++)
            {
                keyedSource.Remove(aIndexToIgnore[i]);
            }

            if (count > keyedSource.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        // When more than half the list is wanted, random indexes are removed until count remain;
        // for 10 items and count 8, removals run until 8 keys are left. Drawing an index that is
        // already gone or ignored removes nothing, and the loop simply draws again.
        if ((float)count > (float)source.Count * 0.5f)
        {
            while (keyedSource.Count > count)
            {
                keyedSource.Remove(random.Next(source.Count));
            }

            return keyedSource.Select(kvp => kvp.Key).ToList();
        }
            
        Dictionary<int, T> result = new Dictionary<int, T>(count);
        // Otherwise indexes are drawn and kept unless already chosen or ignored; for 10 items and
        // count 3, the loop ends once 3 distinct allowed indexes are held.
        while (result.Count < count)
        {
            var index = random.Next(source.Count);
            if (result.ContainsKey(index))
                continue;

            if (!keyedSource.ContainsKey(index))
                continue;

            result.Add(index, keyedSource[index]);
        }

        return result.Select(kvp => kvp.Key).ToList();
    }

    /// <summary>
    /// Returns distinct, indexes of the source list.
    /// </summary>
    public static List<int> GetDistinctUnityRandomIndexes<T>(this IList<T> source, int count, List<int> aIndexToIgnore = null)
    {
        if (count > source.Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        Dictionary<int, T> keyedSource = source.ToIndexedDictionary();

        if (aIndexToIgnore != null)
        {
            for (int i = 0; i < aIndexToIgnore.Count; i++)
            {
                keyedSource.Remove(aIndexToIgnore[i]);
            }

            if (count > keyedSource.Count)
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        // Same two strategies as GetDistinctRandomIndexes, but drawing from UnityEngine.Random's
        // shared state instead of a seeded System.Random.
        if ((float)count > (float)source.Count * 0.5f)
        {
            while (keyedSource.Count > count)
            {
                keyedSource.Remove(UnityEngine.Random.Range(0, source.Count));
            }

            return keyedSource.Select(kvp => kvp.Key).ToList();
        }

        Dictionary<int, T> result = new Dictionary<int, T>(count);
        while (result.Count < count)
        {
            var index = UnityEngine.Random.Range(0, source.Count);
            if (result.ContainsKey(index))
                continue;

            if (!keyedSource.ContainsKey(index))
                continue;

            result.Add(index, keyedSource[index]);
        }

        return result.Select(kvp => kvp.Key).ToList();
    }

    public static Dictionary<int, T> ToIndexedDictionary<T>(this IEnumerable<T> lst)
    {
        return lst.ToIndexedDictionary(t => t);
    }

    public static Dictionary<int, T> ToIndexedDictionary<S, T>(this IEnumerable<S> lst, Func<S, T> valueSelector)
    {
        // The counter starts at -1 and is pre-incremented for each element, so keys run 0, 1, 2 in
        // enumeration order; ["a", "b"] becomes {0: "a", 1: "b"}.
        int index = -1;
        return lst.ToDictionary(t => ++index, valueSelector);
    }
}
