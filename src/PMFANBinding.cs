using UnityEngine;

/// <summary>
/// The maker's native bridge to Facebook Audience Network's rewarded video on Android: the native side
/// answers by UnitySendMessage (VideoDidLoad, VideoDidComplete, VideoDidClose, ...) to the FANProvider's object.
/// </summary>
public static class PMFANBinding
{
	static AndroidJavaClass Plugin { get { return new AndroidJavaClass("com.tes.aidemandroidnative.FANRewardedVideo"); } }

	static string Receiver
	{
		get
		{
			FANProvider provider = Object.FindObjectOfType<FANProvider>();
			return provider != null ? provider.gameObject.name : string.Empty;
		}
	}

	public static bool IsVideoReady()
	{
		return Plugin.CallStatic<bool>("isVideoReady");
	}

	public static void CacheVideo(string placementId)
	{
		Plugin.CallStatic("cacheVideo", placementId, Receiver);
	}

	public static void ShowVideo()
	{
		Plugin.CallStatic("showVideo", Receiver);
	}
}
