// Stand-in for the Tapjoy SDK for Unity (TapjoyUnity.Tapjoy, TJPlacement): Connect succeeds on the next frame; a placement's content loads on the next frame, shows by printing a line and is dismissed when it has played (a video placement's video for two seconds); events print; the currency balance starts at 0. Part of stubs/, see README.md.
using System;
using Device;

#pragma warning disable CS0067 // events for what the stand-in never does (fail, award, earn)

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        // The managed currency: the stand-in's has no name and earns nothing by itself.
        const string CurrencyName = "";
        static int balance;

        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string> OnGetCurrencyBalanceResponseFailure;
        public static event Action<string, int> OnSpendCurrencyResponse;
        public static event Action<string> OnSpendCurrencyResponseFailure;
        public static event Action<string, int> OnAwardCurrencyResponse;
        public static event Action<string> OnAwardCurrencyResponseFailure;
        public static event Action<string, int> OnEarnedCurrency;
        public static event Action OnVideoStart;
        public static event Action OnVideoComplete;
        public static event Action<string> OnVideoError;

        public static bool IsConnected { get; private set; }

        public static void SetDebugEnabled(bool enabled) { }

        public static void Connect(string sdkKey)
        {
            Frames.Next(() =>
            {
                IsConnected = true;
                Console.WriteLine("[Tapjoy] connected (" + sdkKey + ")");
                if (OnConnectSuccess != null) OnConnectSuccess();
            });
        }

        public static void TrackEvent(string name, long value)
        {
            Console.WriteLine("[Tapjoy] event " + name + " " + value);
        }

        public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
        {
            Console.WriteLine("[Tapjoy] event " + category + "/" + name + " " + parameter1 + " " + parameter2 + " " + value);
        }

        public static void GetCurrencyBalance()
        {
            Frames.Next(() =>
            {
                if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse(CurrencyName, balance);
            });
        }

        public static void SpendCurrency(int amount)
        {
            Frames.Next(() =>
            {
                if (amount > balance)
                {
                    if (OnSpendCurrencyResponseFailure != null) OnSpendCurrencyResponseFailure("Balance exceeded");
                    return;
                }
                balance -= amount;
                if (OnSpendCurrencyResponse != null) OnSpendCurrencyResponse(CurrencyName, balance);
            });
        }

        internal static void OnVideoStarted() { if (OnVideoStart != null) OnVideoStart(); }
        internal static void OnVideoCompleted() { if (OnVideoComplete != null) OnVideoComplete(); }
    }

    public class TJPlacement
    {
        readonly string name;
        bool available;
        bool ready;

        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;

        // A video placement's video plays for two seconds.
        const int VideoFrames = 100;

        TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement(name); }

        public string GetName() { return name; }

        public bool IsContentAvailable() { return available; }

        public bool IsContentReady() { return ready; }

        public void RequestContent()
        {
            Frames.Next(() =>
            {
                if (!Tapjoy.IsConnected)
                {
                    if (OnRequestFailure != null) OnRequestFailure(this, "Tapjoy SDK must finish connecting before requesting content.");
                    return;
                }
                available = ready = true;
                if (OnRequestSuccess != null) OnRequestSuccess(this);
                if (OnContentReady != null) OnContentReady(this);
            });
        }

        /// <summary>Shows the ready content; a video placement's video plays to its end; then it is dismissed.</summary>
        public void ShowContent()
        {
            if (!ready)
            {
                Console.WriteLine("[Tapjoy] content of " + name + " not ready, nothing shown");
                return;
            }
            available = ready = false;
            Console.WriteLine("[Tapjoy] " + name + " shown");
            bool video = name.Contains("video");
            Frames.Next(() =>
            {
                if (OnContentShow != null) OnContentShow(this);
                if (video) Tapjoy.OnVideoStarted();
            });
            Frames.Later(video ? VideoFrames : 2, () =>
            {
                if (video) Tapjoy.OnVideoCompleted();
                if (OnContentDismiss != null) OnContentDismiss(this);
            });
        }
    }
}
