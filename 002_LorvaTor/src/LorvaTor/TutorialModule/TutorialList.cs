/*
 * Serialized wrapper that presents a List of Tutorial assets through IList and forwards each
 * member to the public List field. TutorialManager indexes it by position to choose the current
 * tutorial, and searches List directly to find a tutorial by ID.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    public class TutorialList : ScriptableObject, IList<Tutorial>
    {
        /// <summary>
        /// Order matters, because a tutorial's position here is the index TutorialManager selects
        /// by; reordering changes which tutorial an index refers to.
        /// </summary>
        public List<Tutorial> List = new List<Tutorial>();

        public Tutorial this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        public int Count
        {
            get { return List.Count; }
        }

        public int Capacity
        {
            get { return List.Capacity; }
            set { List.Capacity = value; }
        }

        public bool IsReadOnly
        {
            get { return ((IList<Tutorial>) List).IsReadOnly; }
        }

        public void Add(Tutorial item)
        {
            List.Add(item);
        }

        public void AddRange(IEnumerable<Tutorial> collection)
        {
            List.AddRange(collection);
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Contains(Tutorial item)
        {
            return ((IList<Tutorial>) List).Contains(item);
        }

        public void CopyTo(Tutorial[] array, int arrayIndex)
        {
            ((IList<Tutorial>) List).CopyTo(array, arrayIndex);
        }

        public IEnumerator<Tutorial> GetEnumerator()
        {
            return ((IList<Tutorial>) List).GetEnumerator();
        }

        public int IndexOf(Tutorial item)
        {
            return ((IList<Tutorial>) List).IndexOf(item);
        }

        public void Insert(int index, Tutorial item)
        {
            ((IList<Tutorial>) List).Insert(index, item);
        }

        public bool Remove(Tutorial item)
        {
            return ((IList<Tutorial>) List).Remove(item);
        }

        public void RemoveAt(int index)
        {
            ((IList<Tutorial>) List).RemoveAt(index);
        }

        /// <summary>
        /// This is the non-generic enumerator required by IEnumerable, and it returns the same
        /// enumerator as the generic version.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IList<Tutorial>) List).GetEnumerator();
        }
    }
}
