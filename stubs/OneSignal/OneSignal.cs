// Stand-in for the OneSignal push SDK (plain stand-in, service not rebuilt): keeps the handler; Notify hands it a notification.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived handler;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationReceived)
	{
		Engine.Log("OneSignal Init " + appId + " " + googleProjectNumber);
		handler = notificationReceived;
	}

	/// <summary>Host member (example's `notify TEXT`): delivers a notification to the kept handler.</summary>
	public static void Notify(string message)
	{
		Engine.Log("OneSignal notification '" + message + "'" + (handler == null ? " (no handler: Init not called)" : ""));
		if (handler != null)
			handler(message, new Dictionary<string, object>(), true);
	}
}
