// Stand-in for the MdotM plugin for Android (MdotMAndroid, MdotMAndroidManager): an interstitial loads on the next frame and shows by printing a line; a banner is shown from createBanner to destroyBanner. Part of stubs/, see README.md.
using System;
using Device;
using UnityEngine;

#pragma warning disable CS0067 // events for what the stand-in never does (fail, click, leave the app)

public enum MdotMAdLocation
{
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}

// MdotMBanner (the banner size) is the project's (src/MdotMBanner.cs), out of reach of this assembly: taken as Enum.
public static class MdotMAndroid
{
    static string appKey;
    static bool interstitialReady;
    static bool bannerShown;

    public static void init(string appKey, int refreshInterval, bool testMode, bool enableLogging)
    {
        MdotMAndroid.appKey = appKey;
        Console.WriteLine("[MdotM] started (" + appKey + (testMode ? ", test mode" : "") + ")");
    }

    public static void requestInterstitialAd()
    {
        Frames.Next(() =>
        {
            interstitialReady = true;
            MdotMAndroidManager.OnReceiveInterstitialAd();
        });
    }

    public static void showInterstitialAd()
    {
        if (!interstitialReady)
        {
            Console.WriteLine("[MdotM] interstitial not loaded, nothing shown");
            return;
        }
        interstitialReady = false;
        Console.WriteLine("[MdotM] interstitial shown (" + appKey + ")");
        Frames.Next(MdotMAndroidManager.OnDismissInterstitial);
    }

    public static void createBanner(Enum bannerSize, MdotMAdLocation location)
    {
        destroyBanner();
        bannerShown = true;
        Console.WriteLine("[MdotM] banner shown (" + bannerSize + ", " + location + ")");
    }

    public static void destroyBanner()
    {
        if (!bannerShown) return;
        bannerShown = false;
        Console.WriteLine("[MdotM] banner hidden");
    }
}

public class MdotMAndroidManager : MonoBehaviour
{
    public static event Action adWillLeaveApplicationEvent;
    public static event Action onReceiveInterstitialAdEvent;
    public static event Action onReceiveInterstitialAdErrorEvent;
    public static event Action onReceiveBannerAdErrorEvent;
    public static event Action onReceiveClickInBannerAdEvent;
    public static event Action onDismissInterstitialAdEvent;

    internal static void OnReceiveInterstitialAd() { if (onReceiveInterstitialAdEvent != null) onReceiveInterstitialAdEvent(); }
    internal static void OnDismissInterstitial() { if (onDismissInterstitialAdEvent != null) onDismissInterstitialAdEvent(); }
}
