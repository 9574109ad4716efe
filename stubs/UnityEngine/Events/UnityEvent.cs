// Part of the stand-in of the game engine: UnityEngine.Events (UnityEvent with runtime and persistent listeners).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	/// <summary>
	/// When a persistent listener is called.
	/// </summary>
	public enum UnityEventCallState
	{
		Off = 0,
		EditorAndRuntime = 1,
		RuntimeOnly = 2,
	}

	/// <summary>
	/// A listener set up in the scene (here: by the host): a method named on a target object.
	/// </summary>
	[Serializable]
	public class PersistentCall
	{
		public Object m_Target;
		public string m_MethodName;
		public UnityEventCallState m_CallState = UnityEventCallState.RuntimeOnly;
	}

	/// <summary>
	/// Base of every UnityEvent: keeps the persistent calls (copied by Instantiate) and the
	/// runtime listeners (not copied), and calls both, persistent ones first.
	/// </summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		#region Fields
		[SerializeField]
		private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		[NonSerialized]
		private List<Delegate> m_Calls;
		#endregion

		#region Persistent listeners
		public int GetPersistentEventCount()
		{
			return m_PersistentCalls == null ? 0 : m_PersistentCalls.Count;
		}

		public string GetPersistentMethodName(int index)
		{
			return m_PersistentCalls[index].m_MethodName;
		}

		public Object GetPersistentTarget(int index)
		{
			return m_PersistentCalls[index].m_Target;
		}

		public void SetPersistentListenerState(int index, UnityEventCallState state)
		{
			m_PersistentCalls[index].m_CallState = state;
		}

		/// <summary>
		/// Host-facing: adds a persistent listener, as the scene would have held it: the method
		/// named on the target is called by reflection with the event's arguments.
		/// </summary>
		public void AddPersistentListener(Object aTarget, string aMethodName, UnityEventCallState aState = UnityEventCallState.RuntimeOnly)
		{
			if (m_PersistentCalls == null)
			{
				m_PersistentCalls = new List<PersistentCall>();
			}
			m_PersistentCalls.Add(new PersistentCall { m_Target = aTarget, m_MethodName = aMethodName, m_CallState = aState });
		}
		#endregion

		#region Runtime listeners
		protected void AddCall(Delegate aCall)
		{
			if (aCall == null)
			{
				return;
			}
			if (m_Calls == null)
			{
				m_Calls = new List<Delegate>();
			}
			m_Calls.Add(aCall);
		}

		protected void RemoveCall(Delegate aCall)
		{
			if (m_Calls != null)
			{
				m_Calls.Remove(aCall);
			}
		}

		public void RemoveAllListeners()
		{
			if (m_Calls != null)
			{
				m_Calls.Clear();
			}
		}
		#endregion

		#region Invoke
		/// <summary>
		/// Calls the persistent listeners (skipping switched-off ones and destroyed targets),
		/// then the runtime ones (skipping those whose target object is destroyed).
		/// </summary>
		protected void InvokeAll(object[] aArgs)
		{
			if (m_PersistentCalls != null)
			{
				foreach (PersistentCall lCall in m_PersistentCalls.ToArray())
				{
					if (lCall.m_CallState == UnityEventCallState.Off || lCall.m_Target == null || string.IsNullOrEmpty(lCall.m_MethodName))
					{
						continue;
					}
					InvokePersistent(lCall, aArgs);
				}
			}
			if (m_Calls != null)
			{
				foreach (Delegate lCall in m_Calls.ToArray())
				{
					Object lTarget = lCall.Target as Object;
					if (!ReferenceEquals(lTarget, null) && lTarget == null)
					{
						continue;
					}
					Call(lCall.Method, lCall.Target, aArgs, lCall);
				}
			}
		}

		private static void InvokePersistent(PersistentCall aCall, object[] aArgs)
		{
			const BindingFlags lFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			MethodInfo lZeroArg = null;
			for (Type lType = aCall.m_Target.GetType(); lType != null; lType = lType.BaseType)
			{
				foreach (MethodInfo lMethod in lType.GetMethods(lFlags | BindingFlags.DeclaredOnly))
				{
					if (lMethod.Name != aCall.m_MethodName)
					{
						continue;
					}
					ParameterInfo[] lParams = lMethod.GetParameters();
					if (lParams.Length == aArgs.Length && ArgsFit(lParams, aArgs))
					{
						Call(lMethod, aCall.m_Target, aArgs, null);
						return;
					}
					if (lParams.Length == 0 && lZeroArg == null)
					{
						lZeroArg = lMethod;
					}
				}
			}
			if (lZeroArg != null)
			{
				Call(lZeroArg, aCall.m_Target, null, null);
			}
			else
			{
				Debug.LogWarning("UnityEvent: no method " + aCall.m_MethodName + " on " + aCall.m_Target.GetType().Name);
			}
		}

		/// <summary>
		/// Calls a listener and lets its own exception through (not the reflection wrapper).
		/// </summary>
		private static void Call(MethodInfo aMethod, object aTarget, object[] aArgs, Delegate aDelegate)
		{
			try
			{
				if (aDelegate != null)
				{
					aDelegate.DynamicInvoke(aArgs);
				}
				else
				{
					aMethod.Invoke(aTarget, aArgs);
				}
			}
			catch (TargetInvocationException lException)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(lException.InnerException).Throw();
			}
		}

		private static bool ArgsFit(ParameterInfo[] aParams, object[] aArgs)
		{
			for (int i = 0; i < aParams.Length; i++)
			{
				if (aArgs[i] != null && !aParams[i].ParameterType.IsInstanceOfType(aArgs[i]))
				{
					return false;
				}
			}
			return true;
		}
		#endregion
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void Invoke() { InvokeAll(new object[0]); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
		public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { RemoveCall(call); }
		public void Invoke(T0 arg0, T1 arg1) { InvokeAll(new object[] { arg0, arg1 }); }
	}

	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0, T1, T2> call) { RemoveCall(call); }
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { InvokeAll(new object[] { arg0, arg1, arg2 }); }
	}
}
