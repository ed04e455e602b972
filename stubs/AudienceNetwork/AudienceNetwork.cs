// Stand-in for the Facebook Audience Network SDK for Unity (AudienceNetwork: AdSettings, InterstitialAd, AdView, Utility.AdUtility): an ad loads on the next frame; an interstitial shows by printing a line and closes on the next frame; a banner is shown from Show to Dispose. Part of stubs/, see README.md.
using System;
using Device;
using UnityEngine;

namespace AudienceNetwork
{
    public static class AdSettings
    {
        public static void AddTestDevice(string deviceID)
        {
            Console.WriteLine("[FAN] test device " + deviceID);
        }
    }

    // The callbacks' delegate types (FBInterstitialAdBridgeCallback, ...) are the project's
    // (src/AudienceNetwork/AudienceNetworkIntegration.cs), out of reach of this assembly: the same shapes as Action.
    public class InterstitialAd : IDisposable
    {
        readonly string placementId;
        bool loaded;
        bool disposed;

        public Action InterstitialAdDidLoad { get; set; }
        public Action InterstitialAdWillLogImpression { get; set; }
        public Action<string> InterstitialAdDidFailWithError { get; set; }
        public Action InterstitialAdDidClick { get; set; }
        public Action InterstitialAdWillClose { get; set; }
        public Action InterstitialAdDidClose { get; set; }

        public InterstitialAd(string placementId) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            Frames.Next(() =>
            {
                if (disposed) return;
                loaded = true;
                Call(InterstitialAdDidLoad);
            });
        }

        /// <summary>Shows the loaded ad; false if none is loaded. It logs its impression and closes on the next frame.</summary>
        public bool Show()
        {
            if (!loaded || disposed) return false;
            loaded = false;
            Console.WriteLine("[FAN] interstitial shown (" + placementId + ")");
            Frames.Next(() =>
            {
                Call(InterstitialAdWillLogImpression);
                Call(InterstitialAdDidClose);
            });
            return true;
        }

        public void Dispose() { disposed = true; }

        // A disposed ad calls back no more.
        void Call(Action callback) { if (!disposed && callback != null) callback(); }
    }

    // AdSize is the project's (src/AudienceNetwork/AudienceNetworkIntegration.cs), out of reach of this assembly: taken as Enum.
    public class AdView : IDisposable
    {
        readonly string placementId;
        readonly Enum size;
        bool loaded;
        bool shown;
        bool disposed;

        public Action AdViewDidLoad { get; set; }
        public Action AdViewWillLogImpression { get; set; }
        public Action<string> AdViewDidFailWithError { get; set; }
        public Action AdViewDidClick { get; set; }

        public AdView(string placementId, Enum size)
        {
            this.placementId = placementId;
            this.size = size;
        }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            Frames.Next(() =>
            {
                if (disposed) return;
                loaded = true;
                Call(AdViewDidLoad);
            });
        }

        /// <summary>Shows the loaded banner at y (in dp); it logs its impression on the next frame.</summary>
        public bool Show(double y)
        {
            if (!loaded || disposed) return false;
            if (!shown) Console.WriteLine("[FAN] banner shown (" + placementId + ", " + size + ", y=" + y + ")");
            shown = true;
            Frames.Next(() => Call(AdViewWillLogImpression));
            return true;
        }

        /// <summary>The banner's height in dp: the number that its size's name ends with (BANNER_HEIGHT_50: 50).</summary>
        public double heightFromType(Enum size)
        {
            string name = size.ToString();
            return double.Parse(name.Substring(name.LastIndexOf('_') + 1));
        }

        public void Dispose()
        {
            if (shown) Console.WriteLine("[FAN] banner hidden (" + placementId + ")");
            shown = false;
            disposed = true;
        }

        // A disposed ad calls back no more.
        void Call(Action callback) { if (!disposed && callback != null) callback(); }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        /// <summary>Device pixels to density-independent pixels.</summary>
        public static double convert(double deviceSize)
        {
            return deviceSize / (Screen.dpi / 160.0);
        }
    }
}
