// Part of the stand-in of DOTween (the tween kit): sequences of tweens, intervals and callbacks.
using System.Collections.Generic;

namespace DG.Tweening
{
	/// <summary>
	/// A timeline of nested tweens and callbacks; at each step the items it reaches run in
	/// order of their start time (then of insertion), so callbacks fire in the order built.
	/// </summary>
	public sealed class Sequence : Tween
	{
		private sealed class Item
		{
			public float m_Time;
			public int m_Order;
			public Tween m_Tween;
			public TweenCallback m_Callback;
			public bool m_Fired;
		}

		#region Fields
		private readonly List<Item> m_Items = new List<Item>();
		private List<Item> m_Sorted;
		private float m_LastTweenInsertTime;
		#endregion

		internal Sequence()
		{
			m_Ease = Ease.Linear;
		}

		#region Building
		private Sequence Add(float aTime, Tween aTween, TweenCallback aCallback)
		{
			if (aTween != null)
			{
				if (!aTween.m_Active || aTween.m_IsSequenced)
				{
					return this;
				}
				aTween.m_IsSequenced = true;
				aTween.m_IsPlaying = true;
				DOTween.Remove(aTween);
				m_LastTweenInsertTime = aTime;
			}
			m_Items.Add(new Item { m_Time = aTime, m_Order = m_Items.Count, m_Tween = aTween, m_Callback = aCallback });
			float lEnd = aTime + (aTween != null ? aTween.m_Delay + aTween.FullDuration : 0f);
			if (lEnd > m_Duration)
			{
				m_Duration = lEnd;
			}
			m_Sorted = null;
			return this;
		}

		private void Shift(float aInterval)
		{
			foreach (Item lItem in m_Items)
			{
				lItem.m_Time += aInterval;
			}
			m_Duration += aInterval;
			m_Sorted = null;
		}

		public Sequence Append(Tween t) { return Add(m_Duration, t, null); }
		public Sequence Join(Tween t) { return Add(m_LastTweenInsertTime, t, null); }
		public Sequence Insert(float atPosition, Tween t) { return Add(atPosition, t, null); }
		public Sequence AppendCallback(TweenCallback callback) { return Add(m_Duration, null, callback); }
		public Sequence InsertCallback(float atPosition, TweenCallback callback) { return Add(atPosition, null, callback); }

		public Sequence AppendInterval(float interval)
		{
			m_Duration += interval;
			return this;
		}

		public Sequence Prepend(Tween t)
		{
			if (t == null || !t.m_Active || t.m_IsSequenced)
			{
				return this;
			}
			Shift(t.m_Delay + t.FullDuration);
			Add(0f, t, null);
			return this;
		}

		public Sequence PrependInterval(float interval)
		{
			Shift(interval);
			return this;
		}

		public Sequence PrependCallback(TweenCallback callback)
		{
			Add(0f, null, callback);
			return this;
		}
		#endregion

		#region Timeline
		/// <summary>
		/// Runs every item reached by the local time, in time order; a nested tween is moved to
		/// its own local time.
		/// </summary>
		internal override void Render(float aLocalTime, int aLoop)
		{
			if (m_Sorted == null)
			{
				m_Sorted = new List<Item>(m_Items);
				m_Sorted.Sort((a, b) => a.m_Time != b.m_Time ? a.m_Time.CompareTo(b.m_Time) : a.m_Order.CompareTo(b.m_Order));
			}
			foreach (Item lItem in m_Sorted.ToArray())
			{
				if (!m_Active)
				{
					return;
				}
				if (lItem.m_Time > aLocalTime)
				{
					break;
				}
				if (lItem.m_Callback != null)
				{
					if (!lItem.m_Fired)
					{
						lItem.m_Fired = true;
						Fire(lItem.m_Callback);
					}
				}
				else if (!lItem.m_Tween.m_IsComplete && aLocalTime >= lItem.m_Time + lItem.m_Tween.m_Delay)
				{
					Tween lTween = lItem.m_Tween;
					float lPosition = aLocalTime - lItem.m_Time - lTween.m_Delay;
					lTween.Goto(lPosition > lTween.FullDuration ? lTween.FullDuration : lPosition);
				}
			}
		}

		internal override void RenderStart()
		{
			for (int i = m_Items.Count - 1; i >= 0; i--)
			{
				Tween lTween = m_Items[i].m_Tween;
				if (lTween != null && lTween.m_Started)
				{
					lTween.RenderStart();
				}
			}
		}

		internal override void OnLoopRestart()
		{
			ResetItems();
		}

		internal override void ResetState()
		{
			base.ResetState();
			ResetItems();
		}

		private void ResetItems()
		{
			foreach (Item lItem in m_Items)
			{
				lItem.m_Fired = false;
				if (lItem.m_Tween != null)
				{
					lItem.m_Tween.ResetState();
				}
			}
		}

		/// <summary>
		/// Killing a sequence kills its nested tweens.
		/// </summary>
		internal override void OnKilled()
		{
			foreach (Item lItem in m_Items)
			{
				if (lItem.m_Tween != null)
				{
					lItem.m_Tween.Kill();
				}
			}
		}
		#endregion
	}
}
