// Part of the stand-in of DOTween (the tween kit): the tween manager, driven by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Makes tweens and advances the playing ones each frame of the simulated time.
	/// </summary>
	public static class DOTween
	{
		#region Fields
		private static readonly List<Tween> s_Tweens = new List<Tween>();
		public static float timeScale = 1f;
		public static Ease defaultEaseType = Ease.OutQuad;
		public static bool defaultAutoKill = true;
		#endregion

		static DOTween()
		{
			EngineLoop.AfterUpdate += Tick;
			EngineLoop.Resetting += () => s_Tweens.Clear();
		}

		#region Manager
		private static T Add<T>(T aTween) where T : Tween
		{
			aTween.m_AutoKill = defaultAutoKill;
			s_Tweens.Add(aTween);
			return aTween;
		}

		internal static void Remove(Tween aTween)
		{
			s_Tweens.Remove(aTween);
		}

		/// <summary>
		/// One frame: kills tweens whose target object is destroyed, then advances the others
		/// (by scaled time, or unscaled time for SetUpdate(true)).
		/// </summary>
		private static void Tick()
		{
			foreach (Tween lTween in s_Tweens.ToArray())
			{
				UnityEngine.Object lTarget = lTween.target as UnityEngine.Object;
				if (!ReferenceEquals(lTarget, null) && lTarget == null)
				{
					lTween.Kill();
					continue;
				}
				lTween.Advance((lTween.m_IsIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime) * timeScale);
			}
		}

		private static int Filter(object aTargetOrId, Action<Tween> aAction)
		{
			int lCount = 0;
			foreach (Tween lTween in s_Tweens.ToArray())
			{
				if (aTargetOrId == null || Equals(aTargetOrId, lTween.id) || Equals(aTargetOrId, lTween.target))
				{
					aAction(lTween);
					lCount++;
				}
			}
			return lCount;
		}
		#endregion

		#region Making tweens
		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		internal static TweenerCore<T> To<T>(DOGetter<T> aGetter, DOSetter<T> aSetter, T aEndValue, float aDuration, Func<T, T, float, T> aLerp)
		{
			TweenerCore<T> lTween = new TweenerCore<T>(aGetter, aSetter, aEndValue, aDuration, aLerp);
			lTween.m_Ease = defaultEaseType;
			return Add(lTween);
		}

		internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		internal static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t)); }
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
		internal static Color Lerp(Color a, Color b, float t) { return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)); }

		public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return To(getter, setter, endValue, duration, Lerp);
		}

		public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return To(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t));
		}

		public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return To(getter, setter, endValue, duration, Lerp);
		}

		public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return To(getter, setter, endValue, duration, Lerp);
		}

		/// <summary>
		/// A virtual tween: calls the setter with a float going from start to end.
		/// </summary>
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			float lValue = startValue;
			TweenerCore<float> lTween = To(() => lValue, x => { lValue = x; setter(x); }, endValue, duration, Lerp);
			lTween.SetStartValue(startValue);
			return lTween;
		}
		#endregion

		#region Control
		/// <summary>
		/// Kills the tweens whose id or target is the given object.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			return targetOrId == null ? 0 : Filter(targetOrId, t => t.Kill(complete));
		}

		public static int KillAll(bool complete = false)
		{
			return Filter(null, t => t.Kill(complete));
		}

		public static int Complete(object targetOrId)
		{
			return targetOrId == null ? 0 : Filter(targetOrId, t => t.Complete());
		}

		public static bool IsTweening(object targetOrId)
		{
			foreach (Tween lTween in s_Tweens)
			{
				if ((Equals(targetOrId, lTween.id) || Equals(targetOrId, lTween.target)) && lTween.m_IsPlaying)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
