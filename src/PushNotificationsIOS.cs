using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// Pushwoosh push notifications on iOS, with the PluginManager's events: the native side sends a received
/// push as JSON (title, userdata, foreground) and a received local notification to this object.
/// </summary>
public class PushNotificationsIOS : MonoBehaviour
{
	public static event PushNotificationsDouble ReceivePushEvent;
	public static event PushNotificationsParams ReceivePushWithParamsEvent;
	public static event PushNotifications ReceivedLocalNotifEvent;

	[DllImport("__Internal")]
	private static extern void setPushnotificationAlertEnable(bool enable);

	void Awake()
	{
		gameObject.name = "PushNotificationsIOS";
	}

	public static void SetPushnotificationAlertEnable(bool enable)
	{
		setPushnotificationAlertEnable(enable);
	}

	// the push as the native side sends it: its JSON goes on whole, with when it came and its userdata
	void onPushNotificationsReceived(string payload)
	{
		Dictionary<string, object> push = MiniJSON.Json.Deserialize(payload) as Dictionary<string, object>;
		if (push == null)
			return;
		string when = true.Equals(push.ContainsKey("foreground") ? push["foreground"] : null) ? "foreground" : "background";
		if (ReceivePushEvent != null)
			ReceivePushEvent(payload, when);
		object userdata;
		if (push.TryGetValue("userdata", out userdata) && ReceivePushWithParamsEvent != null)
			ReceivePushWithParamsEvent(push.ContainsKey("title") ? push["title"] + string.Empty : string.Empty, MiniJSON.Json.Serialize(userdata), when);
	}

	void onLocalNotificationReceived(string when)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} Local notification received " + when, this);
		if (ReceivedLocalNotifEvent != null)
			ReceivedLocalNotifEvent(when);
	}
}
