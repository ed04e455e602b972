// Stand-in for the Mediabrix plugin for Unity (MediabrixPlugin, MediaBrixAdEvents): starts on the next frame; a zone's ad loads on the next frame, shows by printing a line, and on the next frame is watched with its reward confirmed and closes. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using Device;

public interface MediaBrixAdEvents
{
    void OnStarted(string status);
    void OnAdReady(string zone);
    void OnAdUnavailable(string zone);
    void OnAdShown(string zone);
    void OnAdClicked(string zone);
    void OnAdRewardConfirmation(string zone);
    void OnAdClosed(string zone);
}

public static class MediabrixPlugin
{
    static MediaBrixAdEvents listener;
    static string appId;
    static readonly HashSet<string> ready = new HashSet<string>();

    public static void Initialize(string baseUrl, string appId, MediaBrixAdEvents listener)
    {
        MediabrixPlugin.appId = appId;
        MediabrixPlugin.listener = listener;
        Console.WriteLine("[Mediabrix] started (" + appId + ", " + baseUrl + ")");
        Frames.Next(() => listener.OnStarted("started"));
    }

    public static void Pause() { }

    public static void Resume() { }

    public static void Load(string zone, Dictionary<string, string> targetingVariables)
    {
        Frames.Next(() =>
        {
            ready.Add(zone);
            if (listener != null) listener.OnAdReady(zone);
        });
    }

    public static void Show(string zone)
    {
        if (!ready.Remove(zone))
        {
            Frames.Next(() =>
            {
                if (listener != null) listener.OnAdUnavailable(zone);
            });
            return;
        }
        Console.WriteLine("[Mediabrix] ad shown (" + zone + ", " + appId + ")");
        Frames.Next(() =>
        {
            if (listener == null) return;
            listener.OnAdShown(zone);
            listener.OnAdRewardConfirmation(zone);
            listener.OnAdClosed(zone);
        });
    }
}
