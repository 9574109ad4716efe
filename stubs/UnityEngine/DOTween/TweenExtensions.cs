// Part of the stand-in of DOTween (the tween kit): settings chained on tweens, and the shortcut tweens of engine objects.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Settings and callbacks set on a tween, returning it for chaining.
	/// </summary>
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.m_Delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.m_Loops = loops == 0 ? 1 : loops; t.m_LoopType = loopType; return t; }
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.m_AutoKill = autoKillOnCompletion; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_IsIndependentUpdate = isIndependentUpdate; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
		public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.onPause = action; return t; }

		/// <summary>
		/// Runs the tween from the given value to the current one (shows the given one now).
		/// </summary>
		public static T From<T>(this T t) where T : Tweener { t.DoFrom(); return t; }
	}

	/// <summary>
	/// The shortcut tweens of engine objects that the game calls; each has its object as target.
	/// </summary>
	public static class ShortcutExtensions
	{
		private static T Target<T>(T aTween, object aTarget) where T : Tween
		{
			aTween.target = aTarget;
			return aTween;
		}

		public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Target(DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration), target);
		}

		public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
		{
			return Target(DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration), target);
		}

		/// <summary>
		/// The snapping argument is ignored by every shortcut here, while DOTween rounds the
		/// tweened values to whole numbers when it is true.
		/// </summary>
		public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
		}

		public static TweenerCore<Vector2> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration), target);
		}

		public static TweenerCore<Vector2> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = new Vector2(x.x, target.anchoredPosition.y), new Vector2(endValue, 0f), duration), target);
		}

		public static TweenerCore<Vector2> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = new Vector2(target.anchoredPosition.x, x.y), new Vector2(0f, endValue), duration), target);
		}

		public static TweenerCore<Vector3> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.anchoredPosition3D, x => target.anchoredPosition3D = x, endValue, duration), target);
		}

		public static TweenerCore<Vector2> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration), target);
		}

		public static TweenerCore<float> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
		{
			return Target(DOTween.To(() => target.value, x => target.value = x, endValue, duration), target);
		}

		/// <summary>
		/// Kills the tweens of this object.
		/// </summary>
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}
}
