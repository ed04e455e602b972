// Stand-in for the Fiksu Unity plugin (app tracking): each call is printed. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>The plugin's calls; Initialize and SetAppTrackingEnabled print one line [Fiksu] ...; app tracking is on until switched off.</summary>
public static class Fiksu
{
    public const string ITunesApplicationIDKey = "ITunesApplicationID";
    public const string DebugModeEnabledKey = "DebugModeEnabled";
    public const string ProductIdentifiersKey = "ProductIdentifiers";

    static bool appTrackingEnabled = true;

    public static void Initialize(Dictionary<string, object> configuration)
    {
        string settings = configuration == null ? "" : string.Join(", ", configuration.Select(c => c.Key + ": " + c.Value));
        Console.WriteLine("[Fiksu] Initialize {" + settings + "}");
    }

    public static bool IsAppTrackingEnabled()
    {
        return appTrackingEnabled;
    }

    public static void SetAppTrackingEnabled(bool enabled)
    {
        Console.WriteLine("[Fiksu] SetAppTrackingEnabled(" + (enabled ? "true" : "false") + ")");
        appTrackingEnabled = enabled;
    }
}
