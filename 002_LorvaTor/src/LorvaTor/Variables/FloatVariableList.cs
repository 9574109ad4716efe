/*
 * ScriptableObject that exposes its serialized List of FloatVariable assets through IList by
 * forwarding each member to that list. The calls that go through a cast to IList<FloatVariable>
 * reach List<T>'s interface implementations, which behave like the public List<T> methods, and
 * IsReadOnly reports false. Indexing, Insert and RemoveAt throw ArgumentOutOfRangeException for an
 * index outside the list's range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorvaTor.Variables
{
	[System.Serializable]
	public class FloatVariableList : ScriptableObject, IList<FloatVariable>
	{
		public List<FloatVariable> List = new List<FloatVariable>();

		public FloatVariable this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; }
		}

		public int Count
		{
			get { return List.Count; }
		}

		public bool IsReadOnly
		{
			get { return (List as IList<FloatVariable>).IsReadOnly; }
		}

		/// <summary>
		/// The non-generic enumerator is the list's own enumerator, so changing List during a
		/// foreach throws InvalidOperationException.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return (List as IList<FloatVariable>).GetEnumerator();
		}

		public void Add(FloatVariable item)
		{
			(List as IList<FloatVariable>).Add(item);
		}

		public void Clear()
		{
			(List as IList<FloatVariable>).Clear();
		}

		public bool Contains(FloatVariable item)
		{
			return (List as IList<FloatVariable>).Contains(item);
		}

		public void CopyTo(FloatVariable[] array, int arrayIndex)
		{
			(List as IList<FloatVariable>).CopyTo(array, arrayIndex);
		}

		public IEnumerator<FloatVariable> GetEnumerator()
		{
			return (List as IList<FloatVariable>).GetEnumerator();
		}

		public int IndexOf(FloatVariable item)
		{
			return (List as IList<FloatVariable>).IndexOf(item);
		}

		public void Insert(int index, FloatVariable item)
		{
			(List as IList<FloatVariable>).Insert(index, item);
		}

		public bool Remove(FloatVariable item)
		{
			return (List as IList<FloatVariable>).Remove(item);
		}

		public void RemoveAt(int index)
		{
			(List as IList<FloatVariable>).RemoveAt(index);
		}
	}
}
