/*
 * Serializable asset that wraps a List of InputShortcut so the asset can be used wherever an IList
 * of shortcuts is expected. Every member forwards straight to List, with the same results and the
 * same exceptions, for example an out-of-range index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.InputMapping
{
    [Serializable]
    public class InputShortcutList : ScriptableObject, IList<InputShortcut>
    {
        /// <summary>
        /// List must be assigned before any member is used; if it is null, every call throws
        /// NullReferenceException.
        /// </summary>
        public List<InputShortcut> List;

        #region Interface implementation
        public int IndexOf(InputShortcut item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, InputShortcut item)
        {
            List.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            List.RemoveAt(index);
        }

        public InputShortcut this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        public void Add(InputShortcut item)
        {
            List.Add(item);
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Contains(InputShortcut item)
        {
            return List.Contains(item);
        }

        public void CopyTo(InputShortcut[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public int Count { get { return List.Count; } }
        /// <summary>
        /// The interface cast is needed because List&lt;T&gt; implements IsReadOnly explicitly; for
        /// a List the value is always false.
        /// </summary>
        public bool IsReadOnly { get { return ((ICollection<InputShortcut>)List).IsReadOnly; } }

        public bool Remove(InputShortcut item)
        {
            return List.Remove(item);
        }

        /// <summary>
        /// This enumerator is what lets foreach and LINQ's Except walk the asset directly.
        /// </summary>
        public IEnumerator<InputShortcut> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }
        #endregion
    }
}
