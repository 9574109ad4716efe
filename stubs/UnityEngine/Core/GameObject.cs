// Part of the stand-in of the game engine: UnityEngine.GameObject (active state, tag, layer, components).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An object of the scene: a Transform and a list of components. Activating it runs Awake/OnEnable of
	/// its behaviours, deactivating it runs OnDisable and stops their coroutines.
	/// </summary>
	public sealed class GameObject : Object
	{
		#region Fields
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		private Transform m_Transform;
		#endregion

		#region Constructors
		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = (Transform)Activator.CreateInstance(typeof(Transform), true);
			Attach(m_Transform);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type lType in components)
			{
				AddComponent(lType);
			}
		}
		#endregion

		#region Properties
		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		/// <summary>The engine's old name of activeSelf.</summary>
		public bool active
		{
			get { return m_ActiveSelf; }
			set { SetActive(value); }
		}

		public bool activeInHierarchy
		{
			get
			{
				return m_ActiveSelf && !m_Destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
			}
		}
		#endregion

		#region Active state
		public void SetActive(bool value)
		{
			if (m_ActiveSelf != value)
			{
				m_ActiveSelf = value;
				Lifecycle.RefreshTree(this);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}
		#endregion

		#region Components
		/// <summary>Adds the component (and those its [RequireComponent] names); Awake/OnEnable run if active.</summary>
		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
				{
					ReplaceTransform();
				}
				return m_Transform;
			}
			foreach (RequireComponent lRequire in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type lRequired in new[] { lRequire.m_Type0, lRequire.m_Type1, lRequire.m_Type2 })
				{
					if (lRequired != null && GetComponent(lRequired) == null)
					{
						AddComponent(lRequired);
					}
				}
			}
			var lComponent = (Component)Activator.CreateInstance(componentType, true);
			Attach(lComponent);
			Lifecycle.Refresh(lComponent);
			return lComponent;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Joins a new component to this object without any message.</summary>
		internal void Attach(Component aComponent)
		{
			aComponent.m_GameObject = this;
			m_Components.Add(aComponent);
			if (aComponent is MonoBehaviour lBehaviour)
			{
				EngineLoop.s_Behaviours.Add(lBehaviour);
			}
		}

		/// <summary>Turns the Transform into a RectTransform, keeping its place in the hierarchy.</summary>
		internal void ReplaceTransform()
		{
			Transform lOld = m_Transform;
			var lNew = (RectTransform)Activator.CreateInstance(typeof(RectTransform), true);
			lNew.m_GameObject = this;
			lNew.CopyFrom(lOld);
			lNew.m_Parent = lOld.m_Parent;
			lNew.m_Children.AddRange(lOld.m_Children);
			foreach (Transform lChild in lNew.m_Children)
			{
				lChild.m_Parent = lNew;
			}
			if (lOld.m_Parent != null)
			{
				lOld.m_Parent.m_Children[lOld.m_Parent.m_Children.IndexOf(lOld)] = lNew;
			}
			m_Components[m_Components.IndexOf(lOld)] = lNew;
			m_Transform = lNew;
			lOld.m_Destroyed = true;
			s_Live.Remove(lOld.GetInstanceID());
		}

		public Component GetComponent(Type type)
		{
			return m_Components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return GetComponents(typeof(T)).Cast<T>().ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		/// <summary>Depth first, this object first; inactive objects only when asked.</summary>
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return GetComponentsInChildren(type, false);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var lResult = new List<Component>();
			CollectInChildren(type, includeInactive, lResult);
			return lResult.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		/// <summary>The object asked is always searched, whatever its state; below it, the objects active under it unless inactive ones are asked for.</summary>
		private void CollectInChildren(Type aType, bool aIncludeInactive, List<Component> aResult)
		{
			aResult.AddRange(GetComponents(aType));
			foreach (Transform lChild in m_Transform.m_Children.ToArray())
			{
				if (aIncludeInactive || lChild.gameObject.activeSelf)
				{
					lChild.gameObject.CollectInChildren(aType, aIncludeInactive, aResult);
				}
			}
		}

		public Component GetComponentInParent(Type type)
		{
			return GetComponentInParent(type, false);
		}

		/// <summary>This object first, then its parents; inactive objects only when asked.</summary>
		public Component GetComponentInParent(Type type, bool includeInactive)
		{
			for (Transform lNode = m_Transform; lNode != null; lNode = lNode.m_Parent)
			{
				Component lFound = (includeInactive || lNode.gameObject.activeInHierarchy) ? lNode.gameObject.GetComponent(type) : null;
				if (lFound != null)
				{
					return lFound;
				}
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T), false);
		}

		public T GetComponentInParent<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInParent(typeof(T), includeInactive);
		}
		#endregion

		#region Find
		/// <summary>The active game objects with the tag.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return FindObjectsOfType<GameObject>().Where(g => g.tag == tag).ToArray();
		}

		/// <summary>An active game object by name, or by path from a root ("A/B").</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject lGo in FindObjectsOfType<GameObject>())
			{
				if (name.Contains("/"))
				{
					string[] lParts = name.TrimStart('/').Split(new[] { '/' }, 2);
					if (lGo.transform.m_Parent == null && lGo.name == lParts[0])
					{
						Transform lFound = lGo.transform.Find(lParts[1]);
						if (lFound != null && lFound.gameObject.activeInHierarchy)
						{
							return lFound.gameObject;
						}
					}
				}
				else if (lGo.name == name)
				{
					return lGo;
				}
			}
			return null;
		}
		#endregion
	}
}
