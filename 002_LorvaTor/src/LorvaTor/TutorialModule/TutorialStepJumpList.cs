/*
 * Serialized wrapper that presents a List of TutorialStepJump through IList, with each member
 * forwarded to the public List field. TutorialStep checks jumps through List.Any, and
 * TutorialStepJumpBehaviour enumerates the wrapper each frame. TutorialBehaviour uses Contains to
 * accept only jumps that belong to the current step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace LorvaTor.TutorialModule
{
    public class TutorialStepJumpList : ScriptableObject, IList<TutorialStepJump>
    {
        /// <summary>
        /// List order sets jump priority, because TutorialStepJumpBehaviour reports the first
        /// satisfied jump in this order.
        /// </summary>
        public List<TutorialStepJump> List = new List<TutorialStepJump>();

        public TutorialStepJump this[int index]
        {
            get { return List[index]; }
            set { List[index] = value; }
        }

        public int Count
        {
            get { return List.Count; }
        }

        /// <summary>
        /// Capacity only preallocates space in the backing list; it does not limit how many jumps
        /// can be added.
        /// </summary>
        public int Capacity
        {
            get { return List.Capacity; }
            set { List.Capacity = value; }
        }

        public bool IsReadOnly
        {
            get { return ((IList<TutorialStepJump>) List).IsReadOnly; }
        }

        public void Add(TutorialStepJump item)
        {
            List.Add(item);
        }

        public void AddRange(IEnumerable<TutorialStepJump> collection)
        {
            List.AddRange(collection);
        }

        public void Clear()
        {
            List.Clear();
        }

        /// <summary>
        /// TutorialBehaviour uses this check to match a reported jump against the current step's
        /// own jumps before moving to the jump's target.
        /// </summary>
        public bool Contains(TutorialStepJump item)
        {
            return ((IList<TutorialStepJump>) List).Contains(item);
        }

        public void CopyTo(TutorialStepJump[] array, int arrayIndex)
        {
            ((IList<TutorialStepJump>) List).CopyTo(array, arrayIndex);
        }

        public IEnumerator<TutorialStepJump> GetEnumerator()
        {
            return ((IList<TutorialStepJump>) List).GetEnumerator();
        }

        public int IndexOf(TutorialStepJump item)
        {
            return ((IList<TutorialStepJump>) List).IndexOf(item);
        }

        public void Insert(int index, TutorialStepJump item)
        {
            ((IList<TutorialStepJump>) List).Insert(index, item);
        }

        public bool Remove(TutorialStepJump item)
        {
            return ((IList<TutorialStepJump>) List).Remove(item);
        }

        public void RemoveAt(int index)
        {
            ((IList<TutorialStepJump>) List).RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IList<TutorialStepJump>) List).GetEnumerator();
        }
    }
}
