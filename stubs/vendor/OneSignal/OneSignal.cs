// Stand-in of the OneSignal push-notification SDK: no push service here, so the init chain only
// records its settings, no ids ever become available and tags are only logged.
using System;
using UnityEngine;

public class OSNotification
{
}

public class OSNotificationOpenedResult
{
	public OSNotification notification;
}

public static class OneSignal
{
	public delegate void NotificationOpened(OSNotificationOpenedResult result);
	public delegate void NotificationReceived(OSNotification notification);
	public delegate void IdsAvailableCallback(string playerID, string pushToken);

	public enum OSInFocusDisplayOption
	{
		None,
		InAppAlert,
		Notification
	}

	public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

	public static string AppId { get; private set; }

	/// <summary>The settings of an init chain, taken when EndInit runs.</summary>
	public class UnityBuilder
	{
		internal NotificationOpened m_Opened;
		internal NotificationReceived m_Received;

		public UnityBuilder HandleNotificationOpened(NotificationOpened aHandler)
		{
			m_Opened = aHandler;
			return this;
		}

		public UnityBuilder HandleNotificationReceived(NotificationReceived aHandler)
		{
			m_Received = aHandler;
			return this;
		}

		public void EndInit()
		{
			Debug.Log("OneSignal: initialized for app " + AppId + " (no push service here).");
		}
	}

	public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
	{
		AppId = appID;
		return new UnityBuilder();
	}

	/// <summary>The callback would get the device's ids; with no push service it is never called.</summary>
	public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
	{
	}

	public static void SendTag(string tagName, string tagValue)
	{
		Debug.Log("OneSignal: tag " + tagName + " = " + tagValue + " (not sent, no push service here).");
	}
}
