// Stand-in for the Chartboost SDK for Unity (ChartboostSDK): interstitials, rewarded videos and In-Play ads of a location cache on the next frame; a show prints a line (after loading the ad if none is cached) and the ad closes on the next frame, a rewarded video with its reward. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using Device;
using UnityEngine;

#pragma warning disable CS0067 // events for what the stand-in never does (fail, click)

namespace ChartboostSDK
{
    public enum CBImpressionError
    {
    }

    public sealed class CBLocation
    {
        static readonly Dictionary<string, CBLocation> locations = new Dictionary<string, CBLocation>();

        public static readonly CBLocation Default = locationFromName("Default");

        readonly string name;

        CBLocation(string name) { this.name = name; }

        /// <summary>The one location of that name.</summary>
        public static CBLocation locationFromName(string name)
        {
            if (name == null) return Default;
            CBLocation location;
            if (!locations.TryGetValue(name, out location)) locations[name] = location = new CBLocation(name);
            return location;
        }

        public override string ToString() { return name; }
    }

    public class CBSettings
    {
        static readonly CBSettings instance = new CBSettings();

        public static CBSettings Instance { get { return instance; } }

        public int selectedAndroidPlatformIndex;
        internal string appId;

        public static void setAppId(string appId, string appSignature) { instance.appId = appId; }

        public static void enableLogging(bool logging) { }
    }

    public class Chartboost : MonoBehaviour
    {
        // The reward that the Chartboost dashboard gives for a completed rewarded video; the stand-in's is 1.
        const int DashboardReward = 1;

        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();
        static readonly HashSet<CBLocation> inPlays = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;
        public static event Action<CBLocation> didClickInterstitial;
        public static event Action<CBLocation> didCacheMoreApps;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
        public static event Action<CBLocation> didClickMoreApps;
        public static event Action<CBLocation> didCloseMoreApps;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didClickRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didCloseRewardedVideo;
        public static event Action<CBLocation> didCacheInPlay;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInPlay;

        public static void cacheInterstitial(CBLocation location)
        {
            Frames.Next(() =>
            {
                interstitials.Add(location);
                if (didCacheInterstitial != null) didCacheInterstitial(location);
            });
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitials.Remove(location))
            {
                Frames.Next(() => Show("interstitial", location, Close));
                return;
            }
            Show("interstitial", location, Close);
        }

        public static void showMoreApps(CBLocation location)
        {
            Show("more apps", location, shown =>
            {
                if (didCloseMoreApps != null) didCloseMoreApps(shown);
            });
        }

        public static bool hasInPlay(CBLocation location) { return inPlays.Contains(location); }

        public static void cacheInPlay(CBLocation location)
        {
            Frames.Next(() =>
            {
                inPlays.Add(location);
                if (didCacheInPlay != null) didCacheInPlay(location);
            });
        }

        public static bool hasRewardedVideo(CBLocation location) { return rewardedVideos.Contains(location); }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Frames.Next(() =>
            {
                rewardedVideos.Add(location);
                if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
            });
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewardedVideos.Remove(location))
            {
                Frames.Next(() => Show("rewarded video", location, Complete));
                return;
            }
            Show("rewarded video", location, Complete);
        }

        // Shows an ad by printing a line; it closes on the next frame.
        static void Show(string what, CBLocation location, Action<CBLocation> close)
        {
            Console.WriteLine("[Chartboost] " + what + " shown (" + location + ", " + CBSettings.Instance.appId + ")");
            Frames.Next(() => close(location));
        }

        static void Close(CBLocation location)
        {
            if (didCloseInterstitial != null) didCloseInterstitial(location);
            if (didDismissInterstitial != null) didDismissInterstitial(location);
        }

        static void Complete(CBLocation location)
        {
            if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, DashboardReward);
            if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
        }
    }
}
