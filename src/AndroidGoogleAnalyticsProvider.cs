using System.Collections.Generic;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// Google Analytics on Android: screens, events, timings, custom keys and e-commerce hits sent through
/// the Android SDK's tracker.
/// </summary>
public class AndroidGoogleAnalyticsProvider : MonoBehaviour, IProvider
{
	public event AdAction FalseBackFromBackgroundEvent;

	private AndroidJavaObject tracker;
	private bool isProviderEnable = true;

	public bool IsProviderEnable { get { return isProviderEnable; } set { isProviderEnable = value; } }

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
			transform.parent = parent;
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject analytics = new AndroidJavaClass("com.google.android.gms.analytics.GoogleAnalytics").CallStatic<AndroidJavaObject>("getInstance", activity);
		tracker = analytics.Call<AndroidJavaObject>("newTracker", ids != null && ids.Length > 0 ? ids[0] : string.Empty);
	}

	void Send(AndroidJavaObject builder)
	{
		if (!isProviderEnable || tracker == null)
			return;
		tracker.Call("send", builder.Call<AndroidJavaObject>("build"));
	}

	public void SendView(string appScreen)
	{
		tracker.Call("setScreenName", appScreen);
		Send(new AndroidJavaObject("com.google.android.gms.analytics.HitBuilders$ScreenViewBuilder"));
	}

	public void SendEvent(string category, string action, string label)
	{
		Send(new AndroidJavaObject("com.google.android.gms.analytics.HitBuilders$EventBuilder", category, action).Call<AndroidJavaObject>("setLabel", label));
	}

	public void SendEvent(string category, string action, string label, long value, string key, string val)
	{
		tracker.Call("set", key, val);
		Send(new AndroidJavaObject("com.google.android.gms.analytics.HitBuilders$EventBuilder", category, action).Call<AndroidJavaObject>("setLabel", label).Call<AndroidJavaObject>("setValue", value));
	}

	public void SendTiming(string category, long intervalInMilliseconds)
	{
		Send(new AndroidJavaObject("com.google.android.gms.analytics.HitBuilders$TimingBuilder").Call<AndroidJavaObject>("setCategory", category).Call<AndroidJavaObject>("setValue", intervalInMilliseconds));
	}

	public void SetKey(string key, string value)
	{
		tracker.Call("set", key, value);
	}

	public void ClearKey(string key)
	{
		tracker.Call("set", key, null);
	}

	public void EnableAdvertisingIdCollection()
	{
		tracker.Call("enableAdvertisingIdCollection", true);
	}

	public void SetLogLevel(GPLogLevel logLevel)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} Google Analytics log level " + logLevel, this);
	}

	public void SetDryRun(bool mode)
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		new AndroidJavaClass("com.google.android.gms.analytics.GoogleAnalytics").CallStatic<AndroidJavaObject>("getInstance", activity).Call("setDryRun", mode);
	}

	public void CreateTransaction(string transactionId, string affiliation, float revenue, float tax, float shipping, string currencyCode)
	{
		tracker.Call("set", "&cu", currencyCode);
		Send(new AndroidJavaObject("com.google.android.gms.analytics.HitBuilders$TransactionBuilder").Call<AndroidJavaObject>("setTransactionId", transactionId)
			.Call<AndroidJavaObject>("setAffiliation", affiliation).Call<AndroidJavaObject>("setRevenue", (double)revenue)
			.Call<AndroidJavaObject>("setTax", (double)tax).Call<AndroidJavaObject>("setShipping", (double)shipping));
	}

	public void CreateItem(string transactionId, string name, string sku, string category, float price, int quantity, string currencyCode)
	{
		tracker.Call("set", "&cu", currencyCode);
		Send(new AndroidJavaObject("com.google.android.gms.analytics.HitBuilders$ItemBuilder").Call<AndroidJavaObject>("setTransactionId", transactionId)
			.Call<AndroidJavaObject>("setName", name).Call<AndroidJavaObject>("setSku", sku).Call<AndroidJavaObject>("setCategory", category)
			.Call<AndroidJavaObject>("setPrice", (double)price).Call<AndroidJavaObject>("setQuantity", (long)quantity));
	}

	public void LogEvent(string eventName)
	{
		SendEvent("PluginManager", eventName, string.Empty);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		foreach (KeyValuePair<string, string> parameter in parameters)
			SendEvent("PluginManager", eventName, parameter.Key + "=" + parameter.Value);
	}
}
