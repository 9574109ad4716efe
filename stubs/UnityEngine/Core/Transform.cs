// Part of the stand-in of the game engine: Transform and RectTransform (hierarchy, sibling order and
// stored position values; world values follow the parents' position, rotation and scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Place of an object in the hierarchy, with its children in sibling order.</summary>
	public class Transform : Component, IEnumerable
	{
		#region Fields
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
		private Vector3 m_LocalPosition;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;
		#endregion

		protected Transform()
		{
		}

		/// <summary>Copies the stored local values of another transform (for Instantiate).</summary>
		internal virtual void CopyFrom(Transform aSource)
		{
			m_LocalPosition = aSource.m_LocalPosition;
			m_LocalRotation = aSource.m_LocalRotation;
			m_LocalScale = aSource.m_LocalScale;
		}

		#region Local and world values
		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 position)
		{
			return this.position + rotation * Vector3.Scale(lossyScale, position);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 lLocal = Quaternion.Inverse(rotation) * (position - this.position);
			Vector3 lScale = lossyScale;
			return new Vector3(Div(lLocal.x, lScale.x), Div(lLocal.y, lScale.y), Div(lLocal.z, lScale.z));
		}

		private static float Div(float aValue, float aBy)
		{
			return aBy == 0f ? 0f : aValue / aBy;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion lTurn = Quaternion.AngleAxis(angle, axis);
			position = point + lTurn * (position - point);
			rotation = lTurn * rotation;
		}
		#endregion

		#region Hierarchy
		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>Moves under the parent (last sibling); active states and their messages follow.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (SetParentCore(parent, worldPositionStays))
			{
				Lifecycle.RefreshTree(gameObject);
			}
		}

		/// <summary>Changes the parent without any message; false when nothing changed.</summary>
		internal bool SetParentCore(Transform aParent, bool aWorldStays)
		{
			if (aParent == m_Parent)
			{
				return false;
			}
			if (aParent != null && aParent.IsChildOf(this))
			{
				Debug.LogError("Cannot make " + name + " a child of its own descendant " + aParent.name);
				return false;
			}
			Vector3 lPosition = position;
			Quaternion lRotation = rotation;
			Vector3 lScale = lossyScale;
			m_Parent?.m_Children.Remove(this);
			m_Parent = aParent;
			aParent?.m_Children.Add(this);
			if (aWorldStays)
			{
				position = lPosition;
				rotation = lRotation;
				Vector3 lParentScale = aParent == null ? Vector3.one : aParent.lossyScale;
				m_LocalScale = new Vector3(Div(lScale.x, lParentScale.x), Div(lScale.y, lParentScale.y), Div(lScale.z, lParentScale.z));
			}
			return true;
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return m_Children[index];
		}

		/// <summary>A descendant by name or path ("A/B"), inactive ones too.</summary>
		public Transform Find(string n)
		{
			Transform lNode = this;
			foreach (string lPart in n.Split('/'))
			{
				lNode = lNode.m_Children.FirstOrDefault(c => c.name == lPart);
				if (lNode == null)
				{
					return null;
				}
			}
			return lNode;
		}

		public void DetachChildren()
		{
			foreach (Transform lChild in m_Children.ToArray())
			{
				lChild.SetParent(null, true);
			}
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform lNode = this; lNode != null; lNode = lNode.m_Parent)
			{
				if (lNode == parent)
				{
					return true;
				}
			}
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
		#endregion

		#region Sibling order
		public int GetSiblingIndex()
		{
			// A root object always reports 0 here, while Unity gives its place among the scene's
			// root objects.
			return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// Without a parent the call does nothing in this stub, while Unity moves the object
			// within the order of the scene's root objects.
			if (m_Parent != null)
			{
				List<Transform> lSiblings = m_Parent.m_Children;
				lSiblings.Remove(this);
				lSiblings.Insert(Mathf.Clamp(index, 0, lSiblings.Count), this);
			}
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}
		#endregion
	}

	/// <summary>The Transform of a UI element: anchors, pivot and size as stored values.</summary>
	public sealed class RectTransform : Transform
	{
		private Vector2 m_SizeDelta = new Vector2(100f, 100f);
		private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		private RectTransform()
		{
		}

		internal override void CopyFrom(Transform aSource)
		{
			base.CopyFrom(aSource);
			if (aSource is RectTransform lRect)
			{
				m_SizeDelta = lRect.m_SizeDelta;
				m_AnchorMin = lRect.m_AnchorMin;
				m_AnchorMax = lRect.m_AnchorMax;
				m_Pivot = lRect.m_Pivot;
			}
		}

		/// <summary>Taken as the local position (anchors are not laid out).</summary>
		public Vector2 anchoredPosition
		{
			// The anchors, the pivot and the parent's size play no part in this value here, while
			// in Unity the local position follows from anchoredPosition together with them.
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return localPosition; }
			set { localPosition = value; }
		}

		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

		/// <summary>The size from the parent's rect and the anchors, plus sizeDelta; origin at the pivot.</summary>
		public Rect rect
		{
			get
			{
				Vector2 lSize = m_SizeDelta;
				if (parent is RectTransform lParent)
				{
					Rect lParentRect = lParent.rect;
					lSize += new Vector2(lParentRect.width * (m_AnchorMax.x - m_AnchorMin.x), lParentRect.height * (m_AnchorMax.y - m_AnchorMin.y));
				}
				return new Rect(-m_Pivot.x * lSize.x, -m_Pivot.y * lSize.y, lSize.x, lSize.y);
			}
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
