// Stand-in for the Prime31 Flurry plugin for Android (FlurryAndroid, FlurryAndroidManager): analytics calls print the event; ads of a space load on the next frame, show by printing a line and end on the next frame. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Device;

#pragma warning disable CS0067 // events for what the stand-in never does (fail, leave the app)

public enum FlurryAdPlacement
{
    FullScreen
}

public static class FlurryAndroid
{
    static readonly HashSet<string> fetched = new HashSet<string>();

    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
    {
        Console.WriteLine("[Flurry] session started (" + apiKey + ")");
    }

    public static void logEvent(string eventName)
    {
        Console.WriteLine("[Flurry] event " + eventName);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Console.WriteLine("[Flurry] event " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }

    /// <summary>Answers with adAvailableForSpaceEvent: there is always an ad to be had.</summary>
    public static void checkIfAdIsAvailable(string adSpace, FlurryAdPlacement adSize, long timeout)
    {
        Frames.Next(() => FlurryAndroidManager.OnAdAvailableForSpace(adSpace));
    }

    public static void fetchAdsForSpace(string adSpace, FlurryAdPlacement adSize)
    {
        Frames.Next(() =>
        {
            fetched.Add(adSpace);
            FlurryAndroidManager.OnSpaceDidReceiveAd(adSpace);
        });
    }

    /// <summary>Shows the fetched ad of the space (Flurry fetches one first if there is none) and ends it on the next frame.</summary>
    public static void displayAd(string adSpace, FlurryAdPlacement adSize, long timeout)
    {
        if (!fetched.Remove(adSpace))
        {
            fetchAdsForSpace(adSpace, adSize);
            Frames.Next(() => displayAd(adSpace, adSize, timeout));
            return;
        }
        Console.WriteLine("[Flurry] ad shown (" + adSpace + ")");
        Frames.Next(() =>
        {
            FlurryAndroidManager.OnVideoCompleted(adSpace);
            FlurryAndroidManager.OnSpaceDidDismiss(adSpace);
        });
    }
}

public static class FlurryAndroidManager
{
    public static event Action<string> adAvailableForSpaceEvent;
    public static event Action<string> adNotAvailableForSpaceEvent;
    public static event Action<string> spaceDidReceiveAdEvent;
    public static event Action<string> spaceDidFailToReceiveAdEvent;
    public static event Action<string> onRenderFailedEvent;
    public static event Action<string> onApplicationExitEvent;
    public static event Action<string> onVideoCompletedEvent;
    public static event Action<string> spaceDidDismissEvent;

    internal static void OnAdAvailableForSpace(string adSpace) { if (adAvailableForSpaceEvent != null) adAvailableForSpaceEvent(adSpace); }
    internal static void OnSpaceDidReceiveAd(string adSpace) { if (spaceDidReceiveAdEvent != null) spaceDidReceiveAdEvent(adSpace); }
    internal static void OnVideoCompleted(string adSpace) { if (onVideoCompletedEvent != null) onVideoCompletedEvent(adSpace); }
    internal static void OnSpaceDidDismiss(string adSpace) { if (spaceDidDismissEvent != null) spaceDidDismissEvent(adSpace); }
}
