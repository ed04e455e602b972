// Stand-in for the Leadbolt AppTracker SDK for Unity on Android (AppTrackerUnitySDK.AppTrackerAndroid): modules cache on the next frame; loadModule shows one by printing a line (loading it first if it is not cached) and closes it on the next frame. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using Device;
using UnityEngine;

#pragma warning disable CS0067 // events for what the stand-in never does (fail)

namespace AppTrackerUnitySDK
{
    public class AppTrackerAndroid : MonoBehaviour
    {
        static readonly HashSet<string> cached = new HashSet<string>();

        public static event Action<bool> onMediaFinishedEvent;
        public static event Action<string> onModuleCachedEvent;
        public static event Action<string> onModuleClosedEvent;
        public static event Action<string, string, bool> onModuleFailedEvent;
        public static event Action<string> onModuleLoadedEvent;

        public static void startSession(string apiKey)
        {
            Console.WriteLine("[Leadbolt] session started (" + apiKey + ")");
        }

        public static void loadModuleToCache(string placement)
        {
            Frames.Next(() =>
            {
                cached.Add(placement);
                if (onModuleCachedEvent != null) onModuleCachedEvent(placement);
            });
        }

        public static void loadModule(string placement)
        {
            if (!cached.Remove(placement))
            {
                Frames.Next(() => Show(placement));
                return;
            }
            Show(placement);
        }

        // The module on screen; on the next frame it is displayed, a video ("video" is Leadbolt's rewarded video module) plays to its end, and it closes.
        static void Show(string placement)
        {
            Console.WriteLine("[Leadbolt] " + placement + " shown");
            Frames.Next(() =>
            {
                if (onModuleLoadedEvent != null) onModuleLoadedEvent(placement);
                if (placement == "video" && onMediaFinishedEvent != null) onMediaFinishedEvent(true);
                if (onModuleClosedEvent != null) onModuleClosedEvent(placement);
            });
        }
    }
}
