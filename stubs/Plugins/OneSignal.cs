// Stand-in for the OneSignal push plug-in: it prints the registration, keeps the handler and calls no service.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived handler;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationHandler)
	{
		handler = notificationHandler;
		Debug.Log("OneSignal: registered " + appId);
	}
}
