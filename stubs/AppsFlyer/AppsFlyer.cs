// Stand-in for the AppsFlyer Unity plugin (install attribution and in-app events): each call is printed. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The plugin's calls; each prints one line [AppsFlyer] ..., an event with its values.</summary>
public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Print("setAppsFlyerKey(\"" + key + "\")");
    }

    public static void setCollectIMEI(bool shouldCollect)
    {
        Print("setCollectIMEI(" + (shouldCollect ? "true" : "false") + ")");
    }

    public static void trackAppLaunch()
    {
        Print("trackAppLaunch()");
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? "" : string.Join(", ", eventValues.Select(v => v.Key + ": " + v.Value));
        Print("event " + eventName + " {" + values + "}");
    }

    static void Print(string line)
    {
        Console.WriteLine("[AppsFlyer] " + line);
    }
}

/// <summary>The object the native side sends the attribution callbacks to; nothing asks for them here.</summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
}
