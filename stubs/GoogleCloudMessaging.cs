// Stand-in for the Google Cloud Messaging plug-in (GoogleCloudMessaging,
// GoogleCloudMessagingManager): registration ids and the notification tray.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleCloudMessagingManager
{
	public static event Action<string> registrationSucceededEvent;
	public static event Action<Dictionary<string, object>> notificationReceivedEvent;

	internal static bool Listening { get { return notificationReceivedEvent != null; } }
	internal static void Registered(string id) { if (registrationSucceededEvent != null) registrationSucceededEvent(id); }
	internal static void Received(Dictionary<string, object> n) { if (notificationReceivedEvent != null) notificationReceivedEvent(new Dictionary<string, object>(n)); }
}

public static class GoogleCloudMessaging
{
	public static string SenderId, RegistrationId;
	// Notifications shown in the status bar, and those not yet handed to the app.
	public static List<Dictionary<string, object>> Tray = new List<Dictionary<string, object>>();
	static List<Dictionary<string, object>> waiting = new List<Dictionary<string, object>>();

	public static void register(string senderId)
	{
		SenderId = senderId;
		if (Application.internetReachability == NetworkReachability.NotReachable) return;
		Host.NextFrame(() =>
		{
			if (RegistrationId == null) RegistrationId = "gcm-" + Guid.NewGuid().ToString("N");
			GoogleCloudMessagingManager.Registered(RegistrationId);
		});
	}

	public static void checkForNotifications()
	{
		var list = waiting.ToArray();
		waiting.Clear();
		foreach (var n in list) GoogleCloudMessagingManager.Received(n);
	}

	public static void cancelAll() { Tray.Clear(); waiting.Clear(); }

	// A push arrives (a JSON object, e.g. {"badge":"1","open_url":"http://..."}).
	public static void Deliver(string json)
	{
		var n = new Dictionary<string, object>();
		foreach (DictionaryEntry e in (Hashtable)MyMiniJSON.jsonDecode(json)) n[(string)e.Key] = e.Value;
		Tray.Add(n);
		if (GoogleCloudMessagingManager.Listening) GoogleCloudMessagingManager.Received(n);
		else waiting.Add(n);
	}
}
