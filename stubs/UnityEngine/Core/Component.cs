// Part of the stand-in of the game engine: Component, Behaviour, MonoBehaviour and ScriptableObject.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>A part of a GameObject; forwards name, tag and the GetComponent family to it.</summary>
	public class Component : Object
	{
		[NonSerialized]
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetName()
		{
			return m_GameObject != null ? m_GameObject.name : base.GetName();
		}

		internal override void SetName(string aName)
		{
			if (m_GameObject != null)
			{
				m_GameObject.name = aName;
			}
			else
			{
				base.SetName(aName);
			}
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		#region GetComponent family
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return m_GameObject.GetComponentInChildren(t); }
		public Component GetComponentInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentInChildren(t, includeInactive); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return m_GameObject.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type t) { return m_GameObject.GetComponentInParent(t); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public T GetComponentInParent<T>(bool includeInactive) { return m_GameObject.GetComponentInParent<T>(includeInactive); }
		#endregion
	}

	/// <summary>A component that can be switched on and off.</summary>
	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		/// <summary>Switching a MonoBehaviour runs OnEnable/OnDisable when its object is active.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					Lifecycle.Refresh(this);
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}

	/// <summary>
	/// A script: lifecycle messages found by reflection (EngineLoop), coroutines and timed invokes.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		#region Lifecycle state
		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_Started;
		/// <summary>True between OnEnable and OnDisable.</summary>
		[NonSerialized] internal bool m_Live;
		#endregion

		#region Coroutines
		/// <summary>Runs the routine up to its first yield now; null (and an error) when the object is inactive.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return CoroutineRunner.Start(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var lMethod = Lifecycle.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (lMethod == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var lRoutine = (IEnumerator)lMethod.Invoke(this, value == null ? null : new[] { value });
			return CoroutineRunner.Start(this, lRoutine, methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			CoroutineRunner.Stop(this, c => c == routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			CoroutineRunner.Stop(this, c => c.m_Root == routine);
		}

		public void StopCoroutine(string methodName)
		{
			CoroutineRunner.Stop(this, c => c.m_MethodName == methodName);
		}

		public void StopAllCoroutines()
		{
			CoroutineRunner.Stop(this, c => true);
		}
		#endregion

		#region Invoke
		public void Invoke(string methodName, float time)
		{
			CoroutineRunner.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			CoroutineRunner.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			CoroutineRunner.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			CoroutineRunner.CancelInvokes(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return CoroutineRunner.IsInvoking(this, methodName);
		}
		#endregion

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>A data object that lives outside the scene (an asset); Awake/OnEnable at creation.</summary>
	public class ScriptableObject : Object
	{
		[NonSerialized] internal bool m_Live;

		public static ScriptableObject CreateInstance(Type type)
		{
			var lObj = (ScriptableObject)Activator.CreateInstance(type, true);
			lObj.name = "";
			lObj.Load();
			return lObj;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		/// <summary>
		/// Creates an asset as the engine loads one: the fields are filled first (by aFill), then
		/// Awake and OnEnable run. For the host's data assets.
		/// </summary>
		public static ScriptableObject CreateLoaded(Type type, Action<ScriptableObject> aFill)
		{
			var lObj = (ScriptableObject)Activator.CreateInstance(type, true);
			aFill?.Invoke(lObj);
			lObj.Load();
			return lObj;
		}

		/// <summary>Sends Awake and OnEnable, as the engine does when the asset is created or loaded.</summary>
		internal void Load()
		{
			Lifecycle.Send(this, "Awake");
			m_Live = true;
			Lifecycle.Send(this, "OnEnable");
		}
	}
}
