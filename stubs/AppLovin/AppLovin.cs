// Stand-in for the AppLovin plugin for Unity on Android (AppLovin): answers by UnitySendMessage(listener, "onAppLovinEventReceived", event); ads load on the next frame, show by printing a line and close on the next frame; a banner is shown from ShowAd to HideAd. Part of stubs/, see README.md.
using System;
using Device;

public static class AppLovin
{
    static string sdkKey;
    static string listener;
    static bool interstitialReady;
    static bool rewardedReady;
    static bool bannerShown;

    public static void SetSdkKey(string key) { sdkKey = key; }

    public static void InitializeSdk()
    {
        Console.WriteLine("[AppLovin] started (" + sdkKey + ")");
    }

    public static void SetVerboseLoggingOn(string verbose) { }

    /// <summary>The object that gets the SDK's events (method onAppLovinEventReceived).</summary>
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static void ShowAd(float x, float y)
    {
        if (!bannerShown) Console.WriteLine("[AppLovin] banner shown (" + x + ", " + y + ")");
        bannerShown = true;
        Send("LOADEDBANNER");
    }

    public static void HideAd()
    {
        if (!bannerShown) return;
        bannerShown = false;
        Console.WriteLine("[AppLovin] banner hidden");
    }

    public static void PreloadInterstitial()
    {
        Frames.Next(() => interstitialReady = true);
        Send("LOADEDINTER");
    }

    public static void ShowInterstitial()
    {
        if (!interstitialReady)
        {
            Console.WriteLine("[AppLovin] interstitial not loaded, nothing shown");
            Send("LOADINTERFAILED");
            return;
        }
        interstitialReady = false;
        Console.WriteLine("[AppLovin] interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial()
    {
        Frames.Next(() => rewardedReady = true);
        Send("LOADEDREWARDED");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedReady)
        {
            Console.WriteLine("[AppLovin] rewarded video not loaded, nothing shown");
            Send("LOADREWARDEDFAILED");
            return;
        }
        rewardedReady = false;
        Console.WriteLine("[AppLovin] rewarded video shown");
        Send("DISPLAYEDREWARDED");
        Send("VIDEOBEGAN");
        Send("VIDEOSTOPPED");
        Send("HIDDENREWARDED");
    }

    // What the native side sends, in the next frame.
    static void Send(string evt)
    {
        if (listener != null) Frames.SendMessage(listener, "onAppLovinEventReceived", evt);
    }
}
