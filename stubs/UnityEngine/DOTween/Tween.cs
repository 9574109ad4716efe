// Part of the stand-in of DOTween (the tween kit): tweens and sequences run on the frame loop's simulated time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum Ease
	{
		Unset,
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InQuart,
		OutQuart,
		InOutQuart,
		InQuint,
		OutQuint,
		InOutQuint,
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental,
	}

	public enum UpdateType
	{
		Normal,
		Late,
		Fixed,
		Manual,
	}

	/// <summary>
	/// A tween or a sequence: a timeline (delay, duration, loops) that runs its callbacks in
	/// order: OnStart when first reached, OnUpdate each step, OnStepComplete per loop, then
	/// OnComplete; then it is killed (OnKill) unless auto-kill is off.
	/// </summary>
	public abstract class Tween
	{
		#region Fields
		public object id;
		public object target;
		public float timeScale = 1f;
		public TweenCallback onStart;
		public TweenCallback onPlay;
		public TweenCallback onUpdate;
		public TweenCallback onStepComplete;
		public TweenCallback onComplete;
		public TweenCallback onKill;
		public TweenCallback onPause;

		internal float m_Delay;
		internal float m_Duration;
		internal int m_Loops = 1;
		internal LoopType m_LoopType;
		internal Ease m_Ease = Ease.OutQuad;
		internal bool m_AutoKill = true;
		internal bool m_IsIndependentUpdate;
		internal bool m_IsSequenced;
		internal bool m_Active = true;
		internal bool m_IsPlaying = true;
		internal bool m_IsComplete;
		internal bool m_Started;
		internal float m_ElapsedDelay;
		internal float m_Position;
		internal int m_CompletedLoops;
		#endregion

		#region Timeline
		/// <summary>
		/// Length of one loop.
		/// </summary>
		internal virtual float LoopDuration
		{
			get { return m_Duration; }
		}

		/// <summary>
		/// Length of all loops (infinite loops count once inside a sequence).
		/// </summary>
		internal float FullDuration
		{
			get { return LoopDuration * (m_Loops < 0 ? 1 : m_Loops); }
		}

		/// <summary>
		/// Captures start values on first start.
		/// </summary>
		internal virtual void Startup() { }

		/// <summary>
		/// Shows the state at a time inside one loop.
		/// </summary>
		internal abstract void Render(float aLocalTime, int aLoop);

		/// <summary>
		/// Resets the state for a new loop.
		/// </summary>
		internal virtual void OnLoopRestart() { }

		/// <summary>
		/// Shows the start state without running callbacks (for Rewind).
		/// </summary>
		internal abstract void RenderStart();

		/// <summary>
		/// Advances a playing root tween by a frame's time (delay first).
		/// </summary>
		internal void Advance(float aDeltaTime)
		{
			if (!m_Active || !m_IsPlaying || m_IsComplete)
			{
				return;
			}
			float lTime = aDeltaTime * timeScale;
			if (m_ElapsedDelay < m_Delay)
			{
				m_ElapsedDelay += lTime;
				if (m_ElapsedDelay < m_Delay)
				{
					return;
				}
				lTime = m_ElapsedDelay - m_Delay;
			}
			Goto(m_Position + lTime);
		}

		/// <summary>
		/// Moves forward to a position over all loops, running the callbacks met on the way.
		/// </summary>
		internal void Goto(float aPosition)
		{
			if (!m_Active || m_IsComplete)
			{
				return;
			}
			if (!m_Started)
			{
				m_Started = true;
				Startup();
				Fire(onStart);
				Fire(onPlay);
			}
			bool lInfinite = m_Loops < 0 && !m_IsSequenced;
			int lLoops = m_Loops < 0 ? 1 : m_Loops;
			float lLoopDuration = LoopDuration;
			float lTotal = lInfinite ? float.PositiveInfinity : lLoopDuration * lLoops;
			bool lEnd = !lInfinite && aPosition >= lTotal;
			int lLoop;
			float lLocal;
			if (lEnd || lLoopDuration <= 0f)
			{
				aPosition = lInfinite ? 0f : lTotal;
				lLoop = lInfinite ? m_CompletedLoops + 1 : lLoops;
				lLocal = lLoopDuration;
				lEnd = !lInfinite;
			}
			else
			{
				lLoop = (int)(aPosition / lLoopDuration);
				lLocal = aPosition - lLoop * lLoopDuration;
			}
			int lStepsDone = 0;
			while (m_CompletedLoops < lLoop)
			{
				Render(lLoopDuration, m_CompletedLoops);
				m_CompletedLoops++;
				lStepsDone++;
				if (!(lEnd && m_CompletedLoops == lLoop))
				{
					OnLoopRestart();
				}
				if (!m_Active)
				{
					return;
				}
			}
			m_Position = aPosition;
			if (!lEnd)
			{
				Render(lLocal, lLoop);
			}
			if (!m_Active)
			{
				return;
			}
			Fire(onUpdate);
			for (int i = 0; i < lStepsDone; i++)
			{
				Fire(onStepComplete);
			}
			if (lEnd)
			{
				m_IsComplete = true;
				m_IsPlaying = false;
				Fire(onComplete);
				if (m_AutoKill && !m_IsSequenced)
				{
					Kill();
				}
			}
		}

		/// <summary>
		/// Puts the tween back to its start, ready to run again.
		/// </summary>
		internal virtual void ResetState()
		{
			m_IsComplete = false;
			m_Started = false;
			m_ElapsedDelay = 0f;
			m_Position = 0f;
			m_CompletedLoops = 0;
		}

		/// <summary>
		/// Runs a callback; like the kit's safe mode, an error in it is logged, not thrown.
		/// </summary>
		internal static void Fire(TweenCallback aCallback)
		{
			if (aCallback == null)
			{
				return;
			}
			try
			{
				aCallback();
			}
			catch (Exception lException)
			{
				Debug.LogException(lException);
			}
		}
		#endregion

		#region Control
		public void Kill(bool complete = false)
		{
			if (!m_Active)
			{
				return;
			}
			if (complete)
			{
				Complete();
				if (!m_Active)
				{
					return;
				}
			}
			m_Active = false;
			m_IsPlaying = false;
			DOTween.Remove(this);
			OnKilled();
			Fire(onKill);
		}

		internal virtual void OnKilled() { }

		public void Complete()
		{
			if (m_Active && !m_IsComplete && m_Loops >= 0)
			{
				Goto(FullDuration);
			}
		}

		public void Play()
		{
			if (m_Active && !m_IsPlaying && !m_IsComplete)
			{
				m_IsPlaying = true;
				if (m_Started)
				{
					Fire(onPlay);
				}
			}
		}

		public void Pause()
		{
			if (m_Active && m_IsPlaying)
			{
				m_IsPlaying = false;
				Fire(onPause);
			}
		}

		public void TogglePause()
		{
			if (m_IsPlaying)
			{
				Pause();
			}
			else
			{
				Play();
			}
		}

		/// <summary>
		/// Goes back to the start and plays again (start values are captured again).
		/// </summary>
		public void Restart(bool includeDelay = true)
		{
			if (!m_Active)
			{
				return;
			}
			Rewind(includeDelay);
			m_IsPlaying = true;
		}

		public void Rewind(bool includeDelay = true)
		{
			if (!m_Active)
			{
				return;
			}
			if (m_Started)
			{
				RenderStart();
			}
			ResetState();
			if (!includeDelay)
			{
				m_ElapsedDelay = m_Delay;
			}
			m_IsPlaying = false;
		}

		public bool IsActive() { return m_Active; }
		public bool IsPlaying() { return m_Active && m_IsPlaying; }
		public bool IsComplete() { return m_IsComplete; }
		public float Delay() { return m_Delay; }
		public float Duration(bool includeLoops = true) { return includeLoops ? FullDuration : LoopDuration; }
		public float Elapsed(bool includeLoops = true) { return includeLoops ? m_Position : m_Position - m_CompletedLoops * LoopDuration; }
		public int CompletedLoops() { return m_CompletedLoops; }
		#endregion
	}

	/// <summary>
	/// A tween of one value.
	/// </summary>
	public abstract class Tweener : Tween
	{
		internal abstract void DoFrom();
	}

	/// <summary>
	/// A tween of a value of type T between a start (read when it starts) and an end value.
	/// </summary>
	public sealed class TweenerCore<T> : Tweener
	{
		#region Fields
		private readonly DOGetter<T> m_Getter;
		private readonly DOSetter<T> m_Setter;
		private readonly Func<T, T, float, T> m_Lerp;
		private T m_StartValue;
		private T m_EndValue;
		private bool m_HasStartValue;
		#endregion

		internal TweenerCore(DOGetter<T> aGetter, DOSetter<T> aSetter, T aEndValue, float aDuration, Func<T, T, float, T> aLerp)
		{
			m_Getter = aGetter;
			m_Setter = aSetter;
			m_EndValue = aEndValue;
			m_Duration = Mathf.Max(0f, aDuration);
			m_Lerp = aLerp;
		}

		internal void SetStartValue(T aStartValue)
		{
			m_StartValue = aStartValue;
			m_HasStartValue = true;
		}

		internal override void Startup()
		{
			if (!m_HasStartValue)
			{
				m_StartValue = m_Getter();
				m_HasStartValue = true;
			}
		}

		/// <summary>
		/// Swaps ends: runs from the given value to the current one, showing the given one now.
		/// </summary>
		internal override void DoFrom()
		{
			T lCurrent = m_Getter();
			SetStartValue(m_EndValue);
			m_EndValue = lCurrent;
			m_Setter(m_StartValue);
		}

		internal override void RenderStart()
		{
			Render(0f, 0);
		}

		internal override void Render(float aLocalTime, int aLoop)
		{
			UnityEngine.Object lTarget = target as UnityEngine.Object;
			if (!ReferenceEquals(lTarget, null) && lTarget == null)
			{
				return;
			}
			float lTime = m_Duration <= 0f ? 1f : aLocalTime / m_Duration;
			if (m_LoopType == LoopType.Yoyo && aLoop % 2 == 1)
			{
				lTime = 1f - lTime;
			}
			m_Setter(m_Lerp(m_StartValue, m_EndValue, EaseCurve.Evaluate(m_Ease, lTime)));
		}
	}

	/// <summary>
	/// The ease curves (power curves and sine).
	/// </summary>
	internal static class EaseCurve
	{
		public static float Evaluate(Ease aEase, float aTime)
		{
			if (aTime <= 0f)
			{
				return 0f;
			}
			if (aTime >= 1f)
			{
				return 1f;
			}
			switch (aEase)
			{
				case Ease.InSine: return 1f - (float)Math.Cos(aTime * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(aTime * Math.PI / 2);
				case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * aTime) - 1f);
				case Ease.Linear:
				case Ease.Unset: return aTime;
			}
			int lKind = ((int)aEase - (int)Ease.InQuad) % 3;
			int lPower = 2 + ((int)aEase - (int)Ease.InQuad) / 3;
			switch (lKind)
			{
				case 0: return (float)Math.Pow(aTime, lPower);
				case 1: return 1f - (float)Math.Pow(1f - aTime, lPower);
				default: return aTime < 0.5f ? (float)Math.Pow(aTime * 2f, lPower) / 2f : 1f - (float)Math.Pow((1f - aTime) * 2f, lPower) / 2f;
			}
		}
	}
}
