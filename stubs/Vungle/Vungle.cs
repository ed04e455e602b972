// Stand-in for the Vungle plugin for Unity on Android (Vungle, VungleManager): after init an ad is playable from the next frame; playing one prints a line, and on the next frame it starts, is watched to its end, and the next ad is playable again. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using Device;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView { get; set; }
}

public class VungleManager : MonoBehaviour
{
}

public static class Vungle
{
    static string appId;
    static bool playable;

    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;

    public static void init(string androidAppId, string iosAppId, string winAppId)
    {
        appId = androidAppId;
        Console.WriteLine("[Vungle] started (" + androidAppId + ")");
        CacheNext();
    }

    public static bool isAdvertAvailable() { return playable; }

    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        if (!playable)
        {
            Console.WriteLine("[Vungle] no ad playable, nothing shown");
            return;
        }
        SetPlayable(false);
        Console.WriteLine("[Vungle] video shown (" + appId + ", " + string.Join(", ", options.Select(o => o.Key + "=" + o.Value)) + ")");
        Frames.Next(() =>
        {
            if (onAdStartedEvent != null) onAdStartedEvent();
            if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
            CacheNext();
        });
    }

    // Vungle caches its next ad by itself.
    static void CacheNext() { Frames.Next(() => SetPlayable(true)); }

    static void SetPlayable(bool value)
    {
        playable = value;
        if (adPlayableEvent != null) adPlayableEvent(value);
    }
}
