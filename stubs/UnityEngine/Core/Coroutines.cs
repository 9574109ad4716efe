// Part of the stand-in of the game engine: coroutines, yield instructions and timed invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>Waits the seconds in scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>Resumes after LateUpdate and OnGUI of the frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A yield instruction of its own: the coroutine waits while keepWaiting is true.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	/// <summary>Waits the seconds in unscaled time.</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private float m_WaitUntil = -1f;

		public WaitForSecondsRealtime(float time)
		{
			waitTime = time;
		}

		public float waitTime { get; set; }

		public override bool keepWaiting
		{
			get
			{
				if (m_WaitUntil < 0f)
				{
					m_WaitUntil = Time.realtimeSinceStartup + waitTime;
				}
				if (Time.realtimeSinceStartup < m_WaitUntil)
				{
					return true;
				}
				m_WaitUntil = -1f;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !m_Predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return m_Predicate(); }
		}
	}

	/// <summary>A background operation (scene or asset loading); a coroutine waits until it is done.</summary>
	public class AsyncOperation : YieldInstruction
	{
		private Action<AsyncOperation> m_Completed;

		public bool isDone { get; private set; }

		public float progress { get; set; }

		public bool allowSceneActivation { get; set; } = true;

		public int priority { get; set; }

		/// <summary>Raised when done; a handler added after that is called at once, as in the engine.</summary>
		public event Action<AsyncOperation> completed
		{
			add
			{
				if (isDone)
				{
					value(this);
				}
				else
				{
					m_Completed += value;
				}
			}
			remove { m_Completed -= value; }
		}

		/// <summary>Marks the operation done (called by the stand-in that runs it) and raises completed.</summary>
		public void Complete()
		{
			if (!isDone)
			{
				progress = 1f;
				isDone = true;
				m_Completed?.Invoke(this);
				CoroutineRunner.ResumeWaitingOn(this);
			}
		}
	}

	/// <summary>A running coroutine: a stack of routines (a yielded IEnumerator runs nested) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal bool m_Done;

		internal Coroutine()
		{
		}
	}

	/// <summary>Runs the coroutines and the timed invokes of every MonoBehaviour, from EngineLoop.Frame.</summary>
	internal static class CoroutineRunner
	{
		#region Fields
		private sealed class TimedInvoke
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Due;
			public float Rate;
		}

		private static readonly List<Coroutine> s_Running = new List<Coroutine>();
		private static readonly List<TimedInvoke> s_Invokes = new List<TimedInvoke>();
		private static bool s_EndOfFrame;
		#endregion

		#region Coroutines
		internal static Coroutine Start(MonoBehaviour aOwner, IEnumerator aRoutine, string aMethodName)
		{
			var lCoroutine = new Coroutine { m_Owner = aOwner, m_Root = aRoutine, m_MethodName = aMethodName };
			lCoroutine.m_Stack.Push(aRoutine);
			s_Running.Add(lCoroutine);
			Step(lCoroutine);
			return lCoroutine;
		}

		internal static void Stop(MonoBehaviour aOwner, Func<Coroutine, bool> aWhich)
		{
			foreach (Coroutine lCoroutine in s_Running)
			{
				if (ReferenceEquals(lCoroutine.m_Owner, aOwner) && aWhich(lCoroutine))
				{
					lCoroutine.m_Done = true;
				}
			}
		}

		internal static void Clear()
		{
			s_Running.Clear();
			s_Invokes.Clear();
		}

		/// <summary>Resumes the coroutines whose wait is over: the normal pass after Update, or the end-of-frame pass.</summary>
		internal static void Tick(bool aEndOfFrame)
		{
			s_EndOfFrame = aEndOfFrame;
			foreach (Coroutine lCoroutine in s_Running.ToArray())
			{
				if (lCoroutine.m_Done)
				{
					continue;
				}
				if (Object.IsNull(lCoroutine.m_Owner) || !lCoroutine.m_Owner.gameObject.activeInHierarchy)
				{
					lCoroutine.m_Done = true;
				}
				else if (IsReady(lCoroutine, aEndOfFrame))
				{
					lCoroutine.m_Wait = null;
					Step(lCoroutine);
				}
			}
			// A coroutine that waits on one finished in this pass resumes in the same frame, as in the engine.
			Coroutine lWaiter;
			while (!aEndOfFrame && (lWaiter = s_Running.FirstOrDefault(c => !c.m_Done && c.m_Wait is Coroutine lInner && lInner.m_Done)) != null)
			{
				lWaiter.m_Wait = null;
				Step(lWaiter);
			}
			s_EndOfFrame = false;
			s_Running.RemoveAll(c => c.m_Done);
		}

		/// <summary>
		/// The coroutines waiting on the operation go on at once, as in the engine, where a scene's
		/// load resumes its waiters before the loaded objects' Start.
		/// </summary>
		internal static void ResumeWaitingOn(AsyncOperation aOperation)
		{
			foreach (Coroutine lWaiter in s_Running.Where(c => !c.m_Done && c.m_Wait == aOperation).ToArray())
			{
				lWaiter.m_Wait = null;
				Step(lWaiter);
			}
		}

		private static bool IsReady(Coroutine aCoroutine, bool aEndOfFrame)
		{
			object lWait = aCoroutine.m_Wait;
			if (lWait is WaitForEndOfFrame)
			{
				return aEndOfFrame && Time.frameCount >= aCoroutine.m_ResumeFrame;
			}
			if (aEndOfFrame)
			{
				return false;
			}
			if (lWait is WaitForSeconds)
			{
				return Time.time >= aCoroutine.m_ResumeTime;
			}
			if (lWait is Coroutine lInner)
			{
				return lInner.m_Done;
			}
			if (lWait is AsyncOperation lOperation)
			{
				return lOperation.isDone;
			}
			return Time.frameCount >= aCoroutine.m_ResumeFrame;
		}

		/// <summary>Runs the coroutine up to its next wait (or its end); a thrown exception is logged and ends it.</summary>
		private static void Step(Coroutine aCoroutine)
		{
			while (!aCoroutine.m_Done)
			{
				if (aCoroutine.m_Stack.Count == 0)
				{
					aCoroutine.m_Done = true;
					return;
				}
				IEnumerator lTop = aCoroutine.m_Stack.Peek();
				bool lMoved;
				try
				{
					lMoved = lTop.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					aCoroutine.m_Done = true;
					return;
				}
				if (!lMoved)
				{
					aCoroutine.m_Stack.Pop();
					continue;
				}
				object lYielded = lTop.Current;
				if (lYielded is IEnumerator lNested)
				{
					aCoroutine.m_Stack.Push(lNested);
					continue;
				}
				aCoroutine.m_Wait = lYielded;
				aCoroutine.m_ResumeFrame = Time.frameCount + 1;
				if (lYielded is WaitForEndOfFrame)
				{
					aCoroutine.m_ResumeFrame = s_EndOfFrame ? Time.frameCount + 1 : Time.frameCount;
				}
				else if (lYielded is WaitForSeconds lSeconds)
				{
					aCoroutine.m_ResumeTime = Time.time + lSeconds.m_Seconds;
				}
				return;
			}
		}
		#endregion

		#region Invoke
		internal static void AddInvoke(MonoBehaviour aOwner, string aMethod, float aTime, float aRate)
		{
			s_Invokes.Add(new TimedInvoke { Owner = aOwner, Method = aMethod, Due = Time.time + aTime, Rate = aRate });
		}

		internal static void CancelInvokes(MonoBehaviour aOwner, string aMethod)
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, aOwner) && (aMethod == null || i.Method == aMethod));
		}

		internal static bool IsInvoking(MonoBehaviour aOwner, string aMethod)
		{
			return s_Invokes.Any(i => ReferenceEquals(i.Owner, aOwner) && i.Method == aMethod);
		}

		/// <summary>Calls the invokes that are due (scaled time); repeating ones are set again.</summary>
		internal static void TickInvokes()
		{
			foreach (TimedInvoke lInvoke in s_Invokes.ToArray())
			{
				if (Object.IsNull(lInvoke.Owner))
				{
					s_Invokes.Remove(lInvoke);
				}
				else if (lInvoke.Due <= Time.time && s_Invokes.Contains(lInvoke))
				{
					if (lInvoke.Rate > 0f)
					{
						lInvoke.Due += lInvoke.Rate;
					}
					else
					{
						s_Invokes.Remove(lInvoke);
					}
					Lifecycle.Send(lInvoke.Owner, lInvoke.Method);
				}
			}
		}
		#endregion
	}
}
