using System;
using System.Collections.Generic;
using System.Threading;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
	/// <summary>
	/// What every event shares: its identity and a time stamp given when it is made. Callers never
	/// set Time, yet the history matches events on (Time, player, proxy), so each new event takes a
	/// stamp no other event of this process has.
	/// </summary>
	[Serializable]
	public abstract class BaseEvent : IEvent
	{
		#region attributes
		private static long s_LastTime;
		#endregion

		#region properties
		public int PlayerLocalID { get; set; }
		public int ProxyPlayerLocalID { get; set; }
		public long Time { get; set; }
		#endregion

		#region methods
		protected BaseEvent()
		{
			Time = NextTime();
		}

		protected BaseEvent(int aPlayerLocalID, int aProxyPlayerLocalID) : this()
		{
			PlayerLocalID = aPlayerLocalID;
			ProxyPlayerLocalID = aProxyPlayerLocalID;
		}

		/// <summary>
		/// The current UTC ticks, or one more than the last stamp when the clock has not moved on.
		/// </summary>
		public static long NextTime()
		{
			long last, next;
			do
			{
				last = Interlocked.Read(ref s_LastTime);
				next = Math.Max(DateTime.UtcNow.Ticks, last + 1);
			}
			while (Interlocked.CompareExchange(ref s_LastTime, next, last) != last);
			return next;
		}

		public IEvent CreateCopy()
		{
			BaseEvent copy = (BaseEvent)MemberwiseClone();
			copy.Copy(this);
			return copy;
		}

		/// <summary>
		/// Takes the identity of aSource; the events add their own content.
		/// </summary>
		public virtual void Copy(IEvent aSource)
		{
			PlayerLocalID = aSource.PlayerLocalID;
			ProxyPlayerLocalID = aSource.ProxyPlayerLocalID;
			Time = aSource.Time;
		}

		/// <summary>
		/// A new list with the items of aSource; null gives null.
		/// </summary>
		protected static List<T> CopyList<T>(List<T> aSource)
		{
			return aSource == null ? null : new List<T>(aSource);
		}
		#endregion
	}
}
