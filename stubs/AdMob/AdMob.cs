// Stand-in for the Prime31 AdMob plugin for Android (AdMobAndroid, AdMobAndroidManager): ads load on the next frame, show by printing a line and close on the next frame. Part of stubs/, see README.md.
using System;
using Device;

#pragma warning disable CS0067 // events for what the stand-in never does (fail, click)

public enum AdMobAndroidAd
{
    smartBanner
}

public enum AdMobAdPlacement
{
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}

public static class AdMobAndroid
{
    static int banner; // the banner on screen (0: none); a destroyed banner does not call back
    static string interstitialId;
    static bool interstitialReady;
    static bool rewardedReady;

    /// <summary>The ad unit id of the last requestRewardBasedAd.</summary>
    public static string lastRequestedRewardedId { get; private set; }

    public static void setTestDevices(string[] testDevices) { }

    public static void createBanner(string adUnitId, AdMobAndroidAd adType, AdMobAdPlacement placement)
    {
        destroyBanner();
        int created = banner = Math.Abs(banner) + 1;
        Console.WriteLine("[AdMob] banner shown (" + adUnitId + ", " + placement + ")");
        Frames.Next(() =>
        {
            if (banner == created) AdMobAndroidManager.OnReceivedAd();
        });
    }

    public static void destroyBanner()
    {
        if (banner <= 0) return;
        banner = -banner;
        Console.WriteLine("[AdMob] banner hidden");
    }

    public static void requestInterstitial(string adUnitId)
    {
        Frames.Next(() =>
        {
            interstitialId = adUnitId;
            interstitialReady = true;
            AdMobAndroidManager.OnInterstitialReceivedAd();
        });
    }

    public static bool isInterstitialReady() { return interstitialReady; }

    public static void displayInterstitial()
    {
        if (!interstitialReady)
        {
            Console.WriteLine("[AdMob] interstitial not ready, nothing shown");
            return;
        }
        interstitialReady = false;
        Console.WriteLine("[AdMob] interstitial shown (" + interstitialId + ")");
        Frames.Next(AdMobAndroidManager.OnInterstitialDismissingScreen);
    }

    public static void requestRewardBasedAd(string adUnitId)
    {
        lastRequestedRewardedId = adUnitId;
        Frames.Next(() =>
        {
            rewardedReady = true;
            AdMobAndroidManager.OnRewardBasedAdReceived();
        });
    }

    public static bool isVideoReady() { return rewardedReady; }

    public static void showRewardBasedAd()
    {
        if (!rewardedReady)
        {
            Console.WriteLine("[AdMob] rewarded video not ready, nothing shown");
            return;
        }
        rewardedReady = false;
        Console.WriteLine("[AdMob] rewarded video shown (" + lastRequestedRewardedId + ")");
        Frames.Next(() =>
        {
            AdMobAndroidManager.OnRewardBasedAdRewardedUser("Reward", 1f); // the AdMob console's default reward of a rewarded ad unit
            AdMobAndroidManager.OnRewardBasedAdDidClosed();
        });
    }
}

public static class AdMobAndroidManager
{
    public static event Action receivedAdEvent;
    public static event Action<string> failedToReceiveAdEvent;
    public static event Action interstitialReceivedAdEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;
    public static event Action interstitialDismissingScreenEvent;
    public static event Action interstitialLeavingApplicationEvent;
    public static event Action rewardBasedAdReceivedEvent;
    public static event Action<string> rewardBasedAdFailedEvent;
    public static event Action<string, float> rewardBasedAdRewardedUserEvent;
    public static event Action rewardBasedAdDidClosedEvent;
    public static event Action rewardBasedAdLeavingApplicationEvent;

    internal static void OnReceivedAd() { if (receivedAdEvent != null) receivedAdEvent(); }
    internal static void OnInterstitialReceivedAd() { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }
    internal static void OnInterstitialDismissingScreen() { if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent(); }
    internal static void OnRewardBasedAdReceived() { if (rewardBasedAdReceivedEvent != null) rewardBasedAdReceivedEvent(); }
    internal static void OnRewardBasedAdRewardedUser(string type, float amount) { if (rewardBasedAdRewardedUserEvent != null) rewardBasedAdRewardedUserEvent(type, amount); }
    internal static void OnRewardBasedAdDidClosed() { if (rewardBasedAdDidClosedEvent != null) rewardBasedAdDidClosedEvent(); }
}
