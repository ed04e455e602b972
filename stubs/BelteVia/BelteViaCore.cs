// Stand-in for the native side of the BelteVia (renamed NativeX) SDK for Android (BelteVia.UnityPlugin.BelteViaCore): it answers by UnitySendMessage to the object "BelteViaHandler"; it starts on the next frame, an ad fetches on the next frame, shows by printing a line, and on the next frame is displayed, converted (watched to its end) and dismissed. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using Device;

namespace BelteVia.UnityPlugin
{
    public static class BelteViaCore
    {
        // The object that the native side sends its messages to (the plugin's BelteViaHandler).
        const string Handler = "BelteViaHandler";

        static readonly HashSet<string> ready = new HashSet<string>();

        public static void init(BelteViaAndroid settings)
        {
            Console.WriteLine("[BelteVia] started (" + settings.AppId + ")");
            Frames.SendMessage(Handler, "OnSDKInitialized", "true");
        }

        public static string getSDKVersion() { return "stand-in"; }

        public static bool isAdReady(string placement) { return ready.Contains(placement); }

        public static void fetchAd(string placement)
        {
            Frames.Next(() => ready.Add(placement));
            Frames.SendMessage(Handler, "OnAdFetched", placement);
        }

        public static void showReadyAd(string placement)
        {
            if (!ready.Remove(placement))
            {
                Frames.SendMessage(Handler, "OnAdError", placement);
                return;
            }
            Console.WriteLine("[BelteVia] " + placement + " shown");
            Frames.SendMessage(Handler, "OnAdWillDisplay", placement);
            Frames.SendMessage(Handler, "OnAdConverted", placement);
            Frames.SendMessage(Handler, "OnAdDismissed", placement);
        }
    }
}
