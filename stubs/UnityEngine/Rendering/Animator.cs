// Part of the stand-in of the game engine: Animator (a parameter store) and animation clips whose events the host defines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// An event of a clip: the method named is called on the animated object's scripts.
	/// </summary>
	[Serializable]
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;

		public AnimationEvent() { }

		public AnimationEvent(float aTime, string aFunctionName)
		{
			time = aTime;
			functionName = aFunctionName;
		}
	}

	/// <summary>
	/// A clip as the host defines it: its name is the state (or trigger) that plays it, its
	/// length, and its events.
	/// </summary>
	public class AnimationClip : Object
	{
		[SerializeField]
		private List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length;

		public AnimationClip() { }

		public AnimationClip(string aName, float aLength, params AnimationEvent[] aEvents)
		{
			name = aName;
			length = aLength;
			m_Events.AddRange(aEvents);
		}

		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set { m_Events = new List<AnimationEvent>(value); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			m_Events.Add(evt);
		}
	}

	/// <summary>
	/// The controller of an Animator: here only its clips, found by state or trigger name.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		[SerializeField]
		private List<AnimationClip> m_Clips = new List<AnimationClip>();

		public RuntimeAnimatorController() { }

		public RuntimeAnimatorController(params AnimationClip[] aClips)
		{
			m_Clips.AddRange(aClips);
		}

		public AnimationClip[] animationClips
		{
			get { return m_Clips.ToArray(); }
		}

		internal AnimationClip Find(string aName)
		{
			return m_Clips.Find(c => c != null && c.name == aName);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal float m_Length;
		internal float m_Time;

		public float length { get { return m_Length; } }
		public float normalizedTime { get { return m_Length > 0f ? m_Time / m_Length : 1f; } }
		public int shortNameHash { get { return Animator.StringToHash(m_Name ?? ""); } }

		public bool IsName(string name)
		{
			return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
		}
	}

	/// <summary>
	/// Animator: stores its parameters; when a trigger, a true bool or Play names a clip of its
	/// controller, the clip plays on the frame loop and its events call methods by name on the
	/// object's scripts (as SendMessage does).
	/// </summary>
	public class Animator : Behaviour
	{
		#region Fields
		private static readonly List<Animator> s_Playing = new List<Animator>();

		[SerializeField]
		private RuntimeAnimatorController m_Controller;
		public float speed = 1f;
		[NonSerialized]
		private Dictionary<string, object> m_Parameters;
		[NonSerialized]
		private AnimationClip m_Clip;
		[NonSerialized]
		private string m_StateName;
		[NonSerialized]
		private float m_Time;
		[NonSerialized]
		private int m_NextEvent;
		#endregion

		static Animator()
		{
			EngineLoop.AfterUpdate += Tick;
			EngineLoop.Resetting += () => s_Playing.Clear();
		}

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set { m_Controller = value; }
		}

		#region Parameters
		private Dictionary<string, object> Parameters
		{
			get { return m_Parameters ?? (m_Parameters = new Dictionary<string, object>()); }
		}

		private T Get<T>(string aName)
		{
			object lValue;
			return Parameters.TryGetValue(aName, out lValue) && lValue is T ? (T)lValue : default(T);
		}

		public void SetBool(string name, bool value) { Parameters[name] = value; if (value) { Play(name); } }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetInteger(string name, int value) { Parameters[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetFloat(string name, float value) { Parameters[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetTrigger(string name) { Parameters[name] = true; Play(name); }
		public void ResetTrigger(string name) { Parameters[name] = false; }

		public static int StringToHash(string name)
		{
			return name.GetHashCode();
		}
		#endregion

		#region States
		/// <summary>The state an animator enters when it is enabled (its controller's default state).</summary>
		public const string ENTRY_STATE = "Entry";

		[NonSerialized]
		private bool m_Live;

		/// <summary>
		/// Brought in line with its object's state: each time it becomes active and enabled, the
		/// animator enters its controller's default state (the clip named Entry, if any).
		/// </summary>
		internal void Refresh()
		{
			bool lLive = isActiveAndEnabled;
			if (lLive && !m_Live)
			{
				Play(ENTRY_STATE);
			}
			m_Live = lLive;
		}

		/// <summary>
		/// Goes to the state named; plays the controller's clip of that name, if any.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			AnimationClip lClip = m_Controller != null ? m_Controller.Find(stateName) : null;
			if (lClip == null)
			{
				return;
			}
			m_Clip = lClip;
			m_StateName = stateName;
			m_Time = 0f;
			m_NextEvent = 0;
			if (!s_Playing.Contains(this))
			{
				s_Playing.Add(this);
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_StateName, m_Length = m_Clip != null ? m_Clip.length : 0f, m_Time = m_Time };
		}

		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		/// <summary>
		/// Advances the playing clips by the frame's scaled time and raises their events.
		/// </summary>
		private static void Tick()
		{
			foreach (Animator lAnimator in s_Playing.ToArray())
			{
				if (lAnimator == null)
				{
					s_Playing.Remove(lAnimator);
				}
				else if (lAnimator.isActiveAndEnabled)
				{
					lAnimator.Advance(Time.deltaTime * lAnimator.speed);
				}
			}
		}

		private void Advance(float aDeltaTime)
		{
			AnimationClip lClip = m_Clip;
			m_Time += aDeltaTime;
			AnimationEvent[] lEvents = lClip.events;
			Array.Sort(lEvents, (a, b) => a.time.CompareTo(b.time));
			while (m_Clip == lClip && m_NextEvent < lEvents.Length && lEvents[m_NextEvent].time <= m_Time)
			{
				SendEvent(lEvents[m_NextEvent++]);
			}
			if (m_Clip == lClip && m_Time >= lClip.length && m_NextEvent >= lEvents.Length)
			{
				m_Time = lClip.length;
				s_Playing.Remove(this);
			}
		}

		/// <summary>
		/// Calls the event's method on every script of the object (its argument if it takes one).
		/// </summary>
		private void SendEvent(AnimationEvent aEvent)
		{
			const BindingFlags lFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (MonoBehaviour lScript in GetComponents<MonoBehaviour>())
			{
				for (Type lType = lScript.GetType(); lType != null && lType != typeof(MonoBehaviour); lType = lType.BaseType)
				{
					MethodInfo lMethod = lType.GetMethod(aEvent.functionName, lFlags | BindingFlags.DeclaredOnly);
					if (lMethod == null)
					{
						continue;
					}
					ParameterInfo[] lParams = lMethod.GetParameters();
					object[] lArgs = null;
					if (lParams.Length == 1)
					{
						Type lParam = lParams[0].ParameterType;
						lArgs = new object[] { lParam == typeof(string) ? aEvent.stringParameter : lParam == typeof(float) ? aEvent.floatParameter : lParam == typeof(int) ? aEvent.intParameter : lParam == typeof(AnimationEvent) ? (object)aEvent : aEvent.objectReferenceParameter };
					}
					try
					{
						lMethod.Invoke(lScript, lArgs);
					}
					catch (TargetInvocationException lException)
					{
						Debug.LogException(lException.InnerException);
					}
					break;
				}
			}
		}
		#endregion
	}
}
