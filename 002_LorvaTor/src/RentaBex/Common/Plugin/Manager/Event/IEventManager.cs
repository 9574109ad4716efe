using System;

namespace RentaBex.Common.Plugin.Manager.Event
{
	/// <summary>
	/// Interface EventManager
	/// </summary>
	public interface IEventManager
	{
		/// <summary>
		/// Queues the specified action.
		/// </summary>
		/// <param name="action">Action.</param>
		void QueueEvent(Action action);

		/// <summary>
		/// Queues the specified action.
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="parameter">A parameter.</param>
		void QueueEvent<T>(Action<T> action, T parameter);

		/// <summary>
		/// Queues the specified action.
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="parameter1">Parameter1.</param>
		/// <param name="parameter2">Parameter2.</param>
		void QueueEvent<T1, T2>(Action<T1, T2> action, T1 parameter1, T2 parameter2);
	}
}
