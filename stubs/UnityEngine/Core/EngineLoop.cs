// Part of the stand-in of the game engine: the frame loop on simulated time and the lifecycle messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy...) sent by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames as the engine does, on simulated time with a fixed step, so runs are quick and
	/// repeatable. Used by the host and the tests.
	/// </summary>
	public static class EngineLoop
	{
		#region Fields
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, float>> s_PendingDestroys = new List<KeyValuePair<Object, float>>();
		private static bool s_QuitPending;
		#endregion

		#region Settings and hooks
		/// <summary>Simulated seconds per frame (unscaled).</summary>
		public static float FixedStep { get; set; } = 1f / 30f;

		/// <summary>True once Application.Quit went through (not cancelled in OnApplicationQuit).</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>Raised each frame after Update, coroutines and invokes, before LateUpdate (tweens tick here).</summary>
		public static event Action AfterUpdate;

		/// <summary>Raised each frame after LateUpdate, OnGUI and end-of-frame coroutines, before the deferred Destroys.</summary>
		public static event Action BeforeEndOfFrame;

		/// <summary>Raised first by Reset, so other stand-ins clear their statics too.</summary>
		public static event Action Resetting;
		#endregion

		#region Running
		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			Time.Advance(FixedStep);
			MonoBehaviour[] lBehaviours = s_Behaviours.ToArray();
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				if (lBehaviour.m_Live && !lBehaviour.m_Started && !lBehaviour.m_Destroyed)
				{
					lBehaviour.m_Started = true;
					if (Lifecycle.Send(lBehaviour, "Start") is IEnumerator lRoutine && lBehaviour.gameObject.activeInHierarchy)
					{
						CoroutineRunner.Start(lBehaviour, lRoutine, null);
					}
				}
			}
			SendToStarted(lBehaviours, "FixedUpdate");
			SendToStarted(lBehaviours, "Update");
			CoroutineRunner.Tick(false);
			CoroutineRunner.TickInvokes();
			Raise(AfterUpdate);
			SendToStarted(lBehaviours, "LateUpdate");
			SendToStarted(lBehaviours, "OnGUI");
			CoroutineRunner.Tick(true);
			Raise(BeforeEndOfFrame);
			ProcessDestroys();
			ProcessQuit();
			Input.EndFrame();
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++)
			{
				Frame();
			}
		}

		/// <summary>Runs frames for the simulated (unscaled) seconds.</summary>
		public static void RunSeconds(float s)
		{
			RunFrames(Mathf.CeilToInt(s / FixedStep - 0.0001f));
		}

		/// <summary>Runs frames until the condition holds (checked first) or the time is out; the condition's value.</summary>
		public static bool RunUntil(Func<bool> cond, float maxSeconds)
		{
			float lEnd = Time.unscaledTime + maxSeconds;
			while (!cond())
			{
				if (QuitRequested || Time.unscaledTime >= lEnd)
				{
					return false;
				}
				Frame();
			}
			return true;
		}

		/// <summary>Destroys every object and clears the engine's statics, so each test starts clean.</summary>
		public static void Reset()
		{
			Raise(Resetting);
			foreach (Object lObj in Object.s_Live.Values.ToArray())
			{
				if ((lObj is GameObject lGo && lGo.transform.m_Parent == null) || lObj is ScriptableObject)
				{
					DestroyNow(lObj);
				}
			}
			Object.s_Live.Clear();
			s_Behaviours.Clear();
			s_PendingDestroys.Clear();
			CoroutineRunner.Clear();
			s_QuitPending = false;
			QuitRequested = false;
			FixedStep = 1f / 30f;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.ResetMemory();
			Resources.Clear();
			Application.Reset();
		}

		/// <summary>Destroys the root objects not kept by DontDestroyOnLoad (for scene loading).</summary>
		public static void DestroySceneObjects()
		{
			foreach (Object lObj in Object.s_Live.Values.ToArray())
			{
				if (lObj is GameObject lGo && lGo.transform.m_Parent == null && !lGo.m_DontDestroyOnLoad)
				{
					DestroyNow(lGo);
				}
			}
		}

		private static void SendToStarted(MonoBehaviour[] aBehaviours, string aMessage)
		{
			foreach (MonoBehaviour lBehaviour in aBehaviours)
			{
				if (lBehaviour.m_Live && lBehaviour.m_Started && !lBehaviour.m_Destroyed)
				{
					Lifecycle.Send(lBehaviour, aMessage);
				}
			}
		}

		private static void Raise(Action aHook)
		{
			try
			{
				aHook?.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
		#endregion

		#region Quit
		internal static void RequestQuit()
		{
			s_QuitPending = true;
		}

		/// <summary>Sends OnApplicationQuit; the quit goes through unless Application.CancelQuit was called.</summary>
		private static void ProcessQuit()
		{
			if (!s_QuitPending)
			{
				return;
			}
			s_QuitPending = false;
			Application.s_QuitCancelled = false;
			foreach (MonoBehaviour lBehaviour in s_Behaviours.ToArray())
			{
				if (lBehaviour.m_Awoken && !lBehaviour.m_Destroyed)
				{
					Lifecycle.Send(lBehaviour, "OnApplicationQuit");
				}
			}
			QuitRequested = !Application.s_QuitCancelled;
		}
		#endregion

		#region Destroy
		internal static void ScheduleDestroy(Object aObj, float aDelay)
		{
			s_PendingDestroys.Add(new KeyValuePair<Object, float>(aObj, Time.time + Mathf.Max(0f, aDelay)));
		}

		private static void ProcessDestroys()
		{
			while (true)
			{
				var lDue = s_PendingDestroys.Where(p => p.Value <= Time.time).ToList();
				if (lDue.Count == 0)
				{
					return;
				}
				s_PendingDestroys.RemoveAll(p => p.Value <= Time.time);
				foreach (KeyValuePair<Object, float> lPair in lDue)
				{
					DestroyNow(lPair.Key);
				}
			}
		}

		/// <summary>Destroys now: OnDisable then OnDestroy for the object and, for a GameObject, its children.</summary>
		internal static void DestroyNow(Object aObj)
		{
			if (Object.IsNull(aObj) || aObj.m_Dying)
			{
				return;
			}
			if (aObj is GameObject lGo)
			{
				var lTree = new List<GameObject>();
				CollectTree(lGo, lTree);
				foreach (GameObject lNode in lTree)
				{
					lNode.m_Dying = true;
					lNode.m_Components.ForEach(c => c.m_Dying = true);
				}
				foreach (GameObject lNode in lTree)
				{
					lNode.m_Components.ToList().ForEach(c => Lifecycle.Refresh(c));
				}
				foreach (GameObject lNode in lTree)
				{
					lNode.m_Components.ToList().ForEach(c => DestroyComponent(c));
				}
				lGo.transform.m_Parent?.m_Children.Remove(lGo.transform);
				foreach (GameObject lNode in lTree)
				{
					MarkDestroyed(lNode);
				}
			}
			else if (aObj is Transform)
			{
				Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject.");
			}
			else if (aObj is Component lComponent)
			{
				lComponent.m_Dying = true;
				Lifecycle.Refresh(lComponent);
				DestroyComponent(lComponent);
				lComponent.gameObject.m_Components.Remove(lComponent);
			}
			else
			{
				aObj.m_Dying = true;
				if (aObj is ScriptableObject lAsset && lAsset.m_Live)
				{
					lAsset.m_Live = false;
					Lifecycle.Send(lAsset, "OnDisable");
					Lifecycle.Send(lAsset, "OnDestroy");
				}
				MarkDestroyed(aObj);
			}
		}

		private static void CollectTree(GameObject aGo, List<GameObject> aTree)
		{
			aTree.Add(aGo);
			foreach (Transform lChild in aGo.transform.m_Children)
			{
				CollectTree(lChild.gameObject, aTree);
			}
		}

		private static void DestroyComponent(Component aComponent)
		{
			if (aComponent is MonoBehaviour lBehaviour)
			{
				if (lBehaviour.m_Awoken)
				{
					Lifecycle.Send(lBehaviour, "OnDestroy");
				}
				CoroutineRunner.Stop(lBehaviour, c => true);
				CoroutineRunner.CancelInvokes(lBehaviour, null);
				s_Behaviours.Remove(lBehaviour);
			}
			MarkDestroyed(aComponent);
		}

		private static void MarkDestroyed(Object aObj)
		{
			aObj.m_Destroyed = true;
			Object.s_Live.Remove(aObj.GetInstanceID());
		}
		#endregion
	}

	/// <summary>Finds the lifecycle messages by reflection (private and inherited too) and sends them.</summary>
	internal static class Lifecycle
	{
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>The most derived instance method of the name with that many parameters, or null (cached).</summary>
		internal static MethodInfo FindMethod(Type aType, string aName, int aParameterCount)
		{
			var lKey = (aType, aName, aParameterCount);
			if (!s_Methods.TryGetValue(lKey, out MethodInfo lMethod))
			{
				for (Type lType = aType; lType != null && lMethod == null; lType = lType.BaseType)
				{
					lMethod = lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == aName && m.GetParameters().Length == aParameterCount && !m.IsGenericMethodDefinition);
				}
				s_Methods[lKey] = lMethod;
			}
			return lMethod;
		}

		/// <summary>Sends the message if the object has it; exceptions are logged, as the engine does. The method's result.</summary>
		internal static object Send(Object aTarget, string aMessage, params object[] aArgs)
		{
			MethodInfo lMethod = FindMethod(aTarget.GetType(), aMessage, aArgs.Length);
			if (lMethod == null)
			{
				return null;
			}
			try
			{
				return lMethod.Invoke(aTarget, aArgs);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return null;
		}

		/// <summary>Brings one component in line with its object's state: Awake once active, then OnEnable/OnDisable.</summary>
		internal static void Refresh(Component aComponent)
		{
			if (aComponent is Animator lAnimator)
			{
				lAnimator.Refresh();
				return;
			}
			if (!(aComponent is MonoBehaviour lBehaviour) || lBehaviour.m_Destroyed)
			{
				return;
			}
			GameObject lGo = lBehaviour.gameObject;
			bool lActive = lGo.activeInHierarchy && !lBehaviour.m_Dying;
			if (lActive && !lBehaviour.m_Awoken)
			{
				lBehaviour.m_Awoken = true;
				Send(lBehaviour, "Awake");
				lActive = lGo.activeInHierarchy && !lBehaviour.m_Dying && !lBehaviour.m_Destroyed;
			}
			bool lLive = lActive && lBehaviour.enabled;
			if (lLive && !lBehaviour.m_Live)
			{
				lBehaviour.m_Live = true;
				Send(lBehaviour, "OnEnable");
			}
			else if (!lLive && lBehaviour.m_Live)
			{
				lBehaviour.m_Live = false;
				Send(lBehaviour, "OnDisable");
			}
			if (!lActive)
			{
				CoroutineRunner.Stop(lBehaviour, c => true);
			}
		}

		/// <summary>Refreshes every component of the object and of its children, parents first.</summary>
		internal static void RefreshTree(GameObject aGo)
		{
			foreach (Component lComponent in aGo.m_Components.ToArray())
			{
				Refresh(lComponent);
			}
			foreach (Transform lChild in aGo.transform.m_Children.ToArray())
			{
				RefreshTree(lChild.gameObject);
			}
		}
	}
}
