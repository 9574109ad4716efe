/*
 * ScriptableObject wrapper that exposes a serialized List of TutorialDependency through IList, so
 * the collection can be stored as its own asset and still be indexed, enumerated and edited. Each
 * member forwards to the public List field, which TutorialStep and TutorialStepJump also read
 * directly when they verify their dependencies.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    [System.Serializable]
    public class TutorialDependencyList : ScriptableObject, IList<TutorialDependency>
    {
        /// <summary>
        /// This is the backing list: indexing, Count and enumeration all read it, so replacing it
        /// changes everything the wrapper exposes.
        /// </summary>
        public List<TutorialDependency> List = new List<TutorialDependency>();

        public TutorialDependency this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        public int Count
        {
            get { return List.Count; }
        }

        /// <summary>
        /// Capacity is not part of IList; it passes straight to the backing List for callers that
        /// want to preallocate space.
        /// </summary>
        public int Capacity
        {
            get { return List.Capacity; }
            set { List.Capacity = value; }
        }

        public bool IsReadOnly
        {
            // A List<T> is not read-only, so this returns false.
            get { return ((IList<TutorialDependency>) List).IsReadOnly; }
        }

        public void Add(TutorialDependency item)
        {
            List.Add(item);
        }

        public void AddRange(IEnumerable<TutorialDependency> collection)
        {
            List.AddRange(collection);
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Contains(TutorialDependency item)
        {
            return ((IList<TutorialDependency>) List).Contains(item);
        }

        public void CopyTo(TutorialDependency[] array, int arrayIndex)
        {
            ((IList<TutorialDependency>) List).CopyTo(array, arrayIndex);
        }

        public IEnumerator<TutorialDependency> GetEnumerator()
        {
            return ((IList<TutorialDependency>) List).GetEnumerator();
        }

        public int IndexOf(TutorialDependency item)
        {
            return ((IList<TutorialDependency>) List).IndexOf(item);
        }

        public void Insert(int index, TutorialDependency item)
        {
            ((IList<TutorialDependency>) List).Insert(index, item);
        }

        public bool Remove(TutorialDependency item)
        {
            return ((IList<TutorialDependency>) List).Remove(item);
        }

        public void RemoveAt(int index)
        {
            ((IList<TutorialDependency>) List).RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IList<TutorialDependency>) List).GetEnumerator();
        }
    }
}
