using System.Collections.Generic;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// Pushwoosh push notifications on Android, with the PluginManager's events: registration gives the
/// push token; the native side sends a received push as JSON (title, userdata, foreground) to this object.
/// Local notifications are scheduled through the same native side.
/// </summary>
public class PushNotificationsAndroid : MonoBehaviour
{
	public static event PushNotificationsDouble ReceivePushEvent;
	public static event PushNotificationsParams ReceivePushWithParamsEvent;
	public static event PushNotifications OnRegisteredForPushNotificationsEvent;

	public static string PushToken = string.Empty;

	private AndroidJavaObject pushwoosh;

	void Awake()
	{
		gameObject.name = "PushNotificationsAndroid";
		pushwoosh = new AndroidJavaClass("com.pushwoosh.PushwooshProxy").CallStatic<AndroidJavaObject>("instance");
	}

	public void registerForPushNotifications()
	{
		pushwoosh.Call("registerForPushNotifications");
	}

	public void scheduleLocalNotification(string message, int seconds)
	{
		pushwoosh.Call<int>("scheduleLocalNotification", message, seconds);
	}

	public void clearLocalNotifications()
	{
		pushwoosh.Call("clearLocalNotifications");
	}

	void onRegisteredForPushNotifications(string token)
	{
		PushToken = token;
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} Registered for pushes, token " + token, this);
		if (OnRegisteredForPushNotificationsEvent != null)
			OnRegisteredForPushNotificationsEvent(token);
	}

	void onFailedToRegisteredForPushNotifications(string error)
	{
		Debug.LogWarning("{PM} Can't register for pushes: " + error);
	}

	void onPushNotificationsReceived(string payload)
	{
		Dictionary<string, object> push = MiniJSON.Json.Deserialize(payload) as Dictionary<string, object>;
		if (push == null)
			return;
		string text = push.ContainsKey("title") ? push["title"] + string.Empty : string.Empty;
		string when = push.ContainsKey("foreground") && push["foreground"] is bool && (bool)push["foreground"] ? "foreground" : "background";
		if (ReceivePushEvent != null)
			ReceivePushEvent(text, when);
		if (push.ContainsKey("userdata") && ReceivePushWithParamsEvent != null)
			ReceivePushWithParamsEvent(text, MiniJSON.Json.Serialize(push["userdata"]), when);
	}
}
