// Stand-in for the BelteVia (renamed NativeX) Unity plugin's entry point: starts the SDK, fetches and shows ads through BelteViaInternal/BelteViaAd, and raises the plugin's events.
// Plugin code that works with BelteViaInternal, BelteViaAd, BelteViaAdInfo and BelteViaLog, so it is built with them; the native side is BelteViaCore (stubs/BelteVia).
using System;

namespace BelteVia.UnityPlugin
{
	public static class BelteViaPlugin
	{
		public delegate void AdCallbackDelegate(string placement, BelteViaAdInfo.AdInfoState state);

		public static event Action SDKInitialized;
		public static event Action SDKFailedToInitialize;
		public static event Action<string> AdFetched;
		public static event Action<string> NoAdAvailable;
		public static event Action<string> AdFetchFailed;
		public static event Action<string> AdShown;
		public static event Action<string> AdFailedToShow;
		public static event Action<string, bool> AdDismissed;
		public static event Action<string> AdExpired;
		public static event Action<string> UserRedirected;
		public static event Action<string> AdConverted;
		public static event Action RewardAvailable;

		public static bool EnableDebugLog
		{
			get { return BelteViaLog.EnableDebugLog; }
			set { BelteViaLog.EnableDebugLog = value; }
		}

		public static void Initialize(BelteViaAndroid settings)
		{
			BelteViaCore.init(settings);
		}

		public static string GetSDKVersion()
		{
			return BelteViaCore.getSDKVersion();
		}

		/// <summary>Fetches an ad of the placement, or queues the fetch until the SDK has started.</summary>
		public static void FetchAd(string placement)
		{
			BelteViaAd ad = BelteViaInternal.GetAd(placement, true);
			if (BelteViaSession.IsCompleteAndValid())
			{
				ad.Fetch();
			}
			else
			{
				BelteViaInternal.AddPlacementToFetchQueue(placement);
			}
		}

		public static void ShowAd(string placement)
		{
			ShowAd(placement, false);
		}

		/// <summary>Shows the fetched ad of the placement; if there is none, fetches one and shows it when it comes (fetchIfNotReady) or fails to show.</summary>
		public static void ShowAd(string placement, bool fetchIfNotReady)
		{
			BelteViaAd ad = BelteViaInternal.GetAd(placement, true);
			if (ad.CanShow())
			{
				ad.Show();
			}
			else if (fetchIfNotReady)
			{
				ad.AutoShow = true;
				if (!ad.IsFetching()) FetchAd(placement);
			}
			else
			{
				BelteViaLog.Warning("Cannot show ad '" + placement + "' while ad is '" + ad.CurrentState + "'!");
				FireAdFailedToShow(placement);
			}
		}

		internal static void FireSDKInitialized()
		{
			if (SDKInitialized != null)
			{
				SDKInitialized();
			}
		}

		internal static void FireSDKFailedToInitialize()
		{
			if (SDKFailedToInitialize != null)
			{
				SDKFailedToInitialize();
			}
		}

		internal static void FireAdFetched(string placement)
		{
			if (AdFetched != null)
			{
				AdFetched(placement);
			}
		}

		internal static void FireNoAdAvailable(string placement)
		{
			if (NoAdAvailable != null)
			{
				NoAdAvailable(placement);
			}
		}

		internal static void FireAdFetchFailed(string placement)
		{
			if (AdFetchFailed != null)
			{
				AdFetchFailed(placement);
			}
		}

		internal static void FireAdShown(string placement)
		{
			if (AdShown != null)
			{
				AdShown(placement);
			}
		}

		internal static void FireAdFailedToShow(string placement)
		{
			if (AdFailedToShow != null)
			{
				AdFailedToShow(placement);
			}
		}

		internal static void FireAdDismissed(string placement, bool converted)
		{
			if (AdDismissed != null)
			{
				AdDismissed(placement, converted);
			}
		}

		internal static void FireAdExpired(string placement)
		{
			if (AdExpired != null)
			{
				AdExpired(placement);
			}
		}

		internal static void FireUserRedirected(string placement)
		{
			if (UserRedirected != null)
			{
				UserRedirected(placement);
			}
		}

		internal static void FireAdConverted(string placement)
		{
			if (AdConverted != null)
			{
				AdConverted(placement);
			}
		}

		internal static void FireRewardAvailable()
		{
			if (RewardAvailable != null)
			{
				RewardAvailable();
			}
		}
	}
}
