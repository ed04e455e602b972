// Stand-in for the InMobi plugin for Android (InMobiAndroid, InMobiAndroidManager, Prime31.Utils): ads load on the next frame, show by printing a line and close on the next frame; a banner is shown from createBanner to destroyBanner. Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Device;
using UnityEngine;

#pragma warning disable CS0067 // events for what the stand-in never does (fail, click, leave the app)

public enum InMobiAdPosition
{
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}

public enum IMErrorCode
{
    INTERNAL_ERROR,
    REQUEST_INVALID,
    REQUEST_PENDING,
    REQUEST_TIMED_OUT,
    NETWORK_UNREACHABLE,
    NO_FILL,
    SERVER_ERROR
}

// InMobiLogLevel and InMobiAdSize are the project's (src/InMobiBindings.cs), out of reach of this assembly: taken as Enum.
public static class InMobiAndroid
{
    static int banner; // the banner on screen (0: none); a destroyed banner does not call back
    static string interstitialId;
    static bool interstitialReady;
    static string videoId;
    static bool videoReady;

    public static void init(string accountId, Dictionary<string, string> consentObject)
    {
        Console.WriteLine("[InMobi] started (" + accountId + ")");
    }

    public static void setLogLevel(Enum logLevel) { }

    public static void loadInterstitial(string placementId)
    {
        Frames.Next(() =>
        {
            interstitialId = placementId;
            interstitialReady = true;
            InMobiAndroidManager.OnInterstitialLoaded();
        });
    }

    public static void showInterstitial()
    {
        if (!interstitialReady)
        {
            Console.WriteLine("[InMobi] interstitial not loaded, nothing shown");
            return;
        }
        interstitialReady = false;
        Console.WriteLine("[InMobi] interstitial shown (" + interstitialId + ")");
        Frames.Next(InMobiAndroidManager.OnDismissInterstitialScreen);
    }

    public static void loadRewardedVideoWithAppId(string placementId)
    {
        Frames.Next(() =>
        {
            videoId = placementId;
            videoReady = true;
            InMobiAndroidManager.OnRewardedVideoLoaded();
        });
    }

    public static void presentRewardedVideo()
    {
        if (!videoReady)
        {
            Console.WriteLine("[InMobi] rewarded video not loaded, nothing shown");
            return;
        }
        videoReady = false;
        Console.WriteLine("[InMobi] rewarded video shown (" + videoId + ")");
        Frames.Next(() =>
        {
            InMobiAndroidManager.OnRewardedVideoIncentCompleted(new Dictionary<string, object>()); // the rewards set up for the placement: none known here
            InMobiAndroidManager.OnDismissRewardedVideoScreen();
        });
    }

    public static void createBanner(InMobiAdPosition position, string placementId, Enum adSize, int refreshInterval)
    {
        destroyBanner();
        int created = banner = Math.Abs(banner) + 1;
        Console.WriteLine("[InMobi] banner shown (" + placementId + ", " + adSize + ", " + position + ")");
        Frames.Next(() =>
        {
            if (banner == created) InMobiAndroidManager.OnBannerRequestSucceeded();
        });
    }

    public static void destroyBanner()
    {
        if (banner <= 0) return;
        banner = -banner;
        Console.WriteLine("[InMobi] banner hidden");
    }
}

public static class InMobiAndroidManager
{
    public static event Action<IMErrorCode> onInterstitialFailedEvent;
    public static event Action onInterstitialLoadedEvent;
    public static event Action onDismissInterstitialScreenEvent;
    public static event Action<Dictionary<string, object>> onIncentCompletedEvent;
    public static event Action<IMErrorCode> onRewardedVideoFailedEvent;
    public static event Action onRewardedVideoLoadedEvent;
    public static event Action onDismissRewardedVideoScreenEvent;
    public static event Action<Dictionary<string, object>> onRewardedVideoIncentCompletedEvent;
    public static event Action<Dictionary<string, object>> onBannerInteractionEvent;
    public static event Action<IMErrorCode> onBannerRequestFailedEvent;
    public static event Action onBannerRequestSucceededEvent;
    public static event Action onLeaveApplicationEvent;

    internal static void OnInterstitialLoaded() { if (onInterstitialLoadedEvent != null) onInterstitialLoadedEvent(); }
    internal static void OnDismissInterstitialScreen() { if (onDismissInterstitialScreenEvent != null) onDismissInterstitialScreenEvent(); }
    internal static void OnRewardedVideoLoaded() { if (onRewardedVideoLoadedEvent != null) onRewardedVideoLoadedEvent(); }
    internal static void OnRewardedVideoIncentCompleted(Dictionary<string, object> rewards) { if (onRewardedVideoIncentCompletedEvent != null) onRewardedVideoIncentCompletedEvent(rewards); }
    internal static void OnDismissRewardedVideoScreen() { if (onDismissRewardedVideoScreenEvent != null) onDismissRewardedVideoScreenEvent(); }
    internal static void OnBannerRequestSucceeded() { if (onBannerRequestSucceededEvent != null) onBannerRequestSucceededEvent(); }
}

namespace Prime31
{
    public static class Utils
    {
        /// <summary>Logs an object: dictionaries and lists with their contents.</summary>
        public static void logObject(object obj)
        {
            Debug.Log(Describe(obj));
        }

        static string Describe(object obj)
        {
            if (obj == null) return "null";
            if (obj is string) return (string)obj;
            IDictionary dictionary = obj as IDictionary;
            if (dictionary != null) return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + ": " + Describe(dictionary[k]))) + "}";
            IEnumerable list = obj as IEnumerable;
            if (list != null) return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
            return obj.ToString();
        }
    }
}
