/*
 * Receives native SDK callbacks by placement name, routes each to the matching BelteViaAd, and
 * raises the public BelteViaPlugin event when the ad accepted the transition. Ads are kept in a
 * dictionary keyed by placement. Placements requested before initialization wait in a set that
 * OnSDKInitialized drains once the session is valid, and ads in a finished state with autofetch on
 * are then fetched again. After a dismiss, display error or expiry, a flagged secondary ad is
 * turned into a fetched event; otherwise autofetch may start a new request. Rewards are merged
 * into a lazily loaded collection that is stored in PlayerPrefs under a lock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelteVia.UnityPlugin {
		
	public class BelteViaInternal {
		
		/// <summary>
		/// False until SetPluginV2 is called; nothing here resets it.
		/// </summary>
		public static bool IsPluginV2 { get; private set; }
	    public static void SetPluginV2() {
	        IsPluginV2 = true;
	    }

		private const string BELTEVIA_STORED_REWARDS = "nxStoredRewards";
		/// <summary>
		/// While this is false, each handler's own result decides whether the public event fires.
		/// </summary>
		private const bool FireEventsOnStateTransitionFail = false;
		
		#region Ad Management
		 
		/// <summary>
		/// A set, so queuing the same placement twice still leads to a single fetch.
		/// </summary>
		private static HashSet<string> _adFetchQueue = new HashSet<string>();
		private static Dictionary<string, BelteViaAd> _adList = new Dictionary<string, BelteViaAd>();

		/// <summary>
		/// For example, an unknown placement returns null unless create is true, in which case a
		/// new ad starting in Init is stored and returned; a null placement makes the dictionary
		/// lookup throw.
		/// </summary>
		public static BelteViaAd GetAd(string placement, bool create = false) {
			if(_adList.ContainsKey(placement)) {
				return _adList[placement];
			} else if(create) {
				BelteViaAd ad = new BelteViaAd(placement);
				_adList.Add(placement, ad);
				return ad;
			} else {
				return null;
			}
		}
		
		public static void AddPlacementToFetchQueue(string placementName)
		{
			BelteViaLog.Info("adding placement to fetch queue (awaiting Initialization): " + placementName);
			_adFetchQueue.Add(placementName);
		}
		
		public static void RemovePlacementFromFetchQueue(string placementName)
		{
			if(_adFetchQueue.Contains(placementName))
			{
				BelteViaLog.Info("removing ad from fetch queue: " + placementName);
				_adFetchQueue.Remove(placementName);
			}
		}
		
		#endregion
		
		#region Reward Management
		
		/// <summary>
		/// Null until the first LoadRewardData call, which fills it from PlayerPrefs.
		/// </summary>
		private static BelteViaRewardData _rewardData = null;
		/// <summary>
		/// Guards each load-modify-save sequence on the reward data.
		/// </summary>
		private static object _rewardDataLock = new object();
		
		public static bool IsStoredRewardAvailable()
		{
			int count = 0;
			lock (_rewardDataLock)
			{
				LoadRewardData();
				count = _rewardData.Count;
			}
			return count > 0;
		}
		
		/// Creates a copy of the reward data stored within the unity plugin, then clears the stored data
		/// Use this method to safely get reward data from the plugin; ignore when using SdkEvents v3.1 code
		public static BelteViaRewardData CopyRewardDataAndClear()
		{
			BelteViaRewardData retVal = null;
			lock (_rewardDataLock)
			{
				LoadRewardData();
				// The copy is taken before clearing, so the returned object keeps the rewards.
				retVal = new BelteViaRewardData(_rewardData);
				_rewardData.Clear();
				// Saving the cleared data keeps the same rewards from being returned again from
				// storage.
				SaveRewardData();
			}
			return retVal;
		}

		#endregion

		#region Initialization
		
		public static void OnSDKInitialized(bool success) {
			BelteViaLog.Info("BelteVia Unity Plugin (BelteVia SDK v" + BelteViaPlugin.GetSDKVersion()+ ") " + (success ? "initialized successfully" : "failed to initilize"), 
							true);
			
			bool initEvent = false;
			lock (BelteViaSession.SessionLock)
			{
				// The session lock is held only while the session records the result; the public
				// events fire outside it.
				initEvent = FireEventsOnStateTransitionFail || BelteViaSession.onSDKInitialized(success);
			}
			
			if(initEvent) {
				if(success) {
					BelteViaPlugin.FireSDKInitialized();
					
				} else {
					BelteViaPlugin.FireSDKFailedToInitialize();
				}
			}
			
			// If the session is not complete and valid, queued placements stay queued.
			if(BelteViaSession.IsCompleteAndValid())
			{
				//Check Fetch Queue
				
				foreach(string placementName in _adFetchQueue)
				{
					BelteViaLog.Info("fetching ad from fetch queue: " + placementName);
					BelteViaPlugin.FetchAd(placementName);
				}
				
				// Clearing happens after the loop because removing from a HashSet during
				// enumeration would throw.
				_adFetchQueue.Clear();
				
				//Check Ad Queue for Autofetch
				foreach(BelteViaAd ad in _adList.Values)
				{
					// Ads still in Init fail IsValidStateAndAutofetchEnabled, so only queued
					// placements fetch them.
					if(ad.CanFetch() && ad.IsValidStateAndAutofetchEnabled())
					{
						BelteViaLog.Info("Fetching ad that wasn't in fetch queue, but autofetch is on: " + ad.PlacementName);
						BelteViaPlugin.FetchAd(ad.PlacementName);
					}
				
				}
			}
		}
		#endregion
		
		#region Ad SdkEvents

		public static void OnAdFetched(string placement) {
			BelteViaLog.Info("sdk:onAdFetched, placement=" + placement);
			
			bool fetchedEvent = false;
            
			BelteViaAd ad = GetAd(placement);
            
			if(ad == null) {
				BelteViaLog.Error("onAdFetched called, but cannot find ad with placement " + placement);
			} else {
				// A fetch result that arrives during display makes OnAdFetched return false, so no
				// public event fires now.
				fetchedEvent = FireEventsOnStateTransitionFail || ad.OnAdFetched();
				
				// AutoShow is checked even when the transition was rejected, and the show request
				// is sent before the fetched event fires.
				if(ad.AutoShow) {
					BelteViaLog.Info("Ad autoshow enabled, showing ad and resetting autoshow flag..");
					
					ad.AutoShow = false;
					BelteViaPlugin.ShowAd(ad.PlacementName);
				}
			}
			
			if(fetchedEvent) {
				BelteViaPlugin.FireAdFetched(placement);
			}
		}

		public static void OnNoAdLoaded(string placement) {
			BelteViaLog.Info("sdk:onNoAdLoaded, placement=" + placement);
            
			BelteViaAd ad = GetAd(placement);

			if(ad == null) {
				BelteViaLog.Error("onNoAdLoaded called, but cannot find ad with placement " + placement);
			} else if(ad.OnNoAd()) {
				BelteViaPlugin.FireNoAdAvailable(placement);
			}
		}


		public static void OnAdWillDisplay(string placement) {
			BelteViaLog.Info("sdk:onAdWillDisplay, placement=" + placement);
            
			BelteViaAd ad = GetAd(placement);
            
			if(ad == null) {
				BelteViaLog.Error("onAdWillDisplay called, but cannot find ad with placement " + placement);
			} else if(ad.OnAdWillDisplay()) {
				BelteViaPlugin.FireAdShown(placement);
			}
		}

		public static void OnAdDismissed(string placement) {
			BelteViaLog.Info("sdk:onAdDismissed, placement=" + placement);
		
			bool dismissEvent = false;
			bool converted = false;
		
			BelteViaAd ad = GetAd(placement);
			
			if(ad == null) {
				BelteViaLog.Error("onAdDismissed called, but cannot find ad with placement " + placement);
			} else {
				dismissEvent = ad.OnAdDismissed();
				// Converted is read here so the dismissed event reports whether this ad converted.
				converted = ad.Converted;
			}
			
			if(dismissEvent) {
				BelteViaPlugin.FireAdDismissed(placement, converted);
			}
			
			//secondary ad checking
			if(ad != null && ad.shouldFastForwardToFetchState())
			{
				BelteViaLog.Info("ad is ready (likely secondary ad), firing OnAdFetched");
				
				ad.FastForwardForSecondaryAd();
				
				OnAdFetched(ad.PlacementName);
			}
			else if(ad != null && ad.IsValidStateAndAutofetchEnabled())
			{
				BelteViaPlugin.FetchAd(ad.PlacementName);
			}

		}

		public static void OnAdError(string placement) {
			BelteViaLog.Info("sdk:onAdError, placement=" + placement);
			
			bool errorEvent = false;
			
			BelteViaAd ad = GetAd(placement);
			// The state is captured before OnAdError changes it; the default only matters when the
			// ad is null, and then errorEvent stays false.
			BelteViaAdInfo.AdInfoState curState = BelteViaAdInfo.AdInfoState.Showing;
			
			if(ad == null) {
				BelteViaLog.Error("onAdError called, but cannot find ad with placement " + placement);
			} else {
				curState = ad.CurrentState;
				errorEvent = ad.OnAdError();
			}
			
			if(errorEvent) {
				// For example, an error while Fetching moves the ad to Fetch_Failed, raises the
				// fetch-failed event, and skips the secondary-ad and autofetch checks.
				if(curState == BelteViaAdInfo.AdInfoState.Fetching)
				{
					BelteViaPlugin.FireAdFetchFailed(placement);
				}
				else
				{
					BelteViaPlugin.FireAdFailedToShow(placement);
					
					//secondary ad checking
					if(ad != null && ad.shouldFastForwardToFetchState())
					{
						BelteViaLog.Info("ad is ready (likely secondary ad), fast-forwarding to fetching state and firing OnAdFetched");

						ad.FastForwardForSecondaryAd();
						
						OnAdFetched(ad.PlacementName);
					}
					else if(ad != null && ad.IsValidStateAndAutofetchEnabled())
					{
						BelteViaPlugin.FetchAd(ad.PlacementName);
					}
				}
			}
		}
		
		public static void OnAdExpired(string placement) {
			BelteViaLog.Info("sdk:onAdExpired, placement=" + placement);
		
			bool expireEvent = false;
			
			BelteViaAd ad = GetAd(placement);
            
			if(ad == null) {
				BelteViaLog.Error("onAdExpired called, but cannot find ad with placement " + placement);
			} else {
				expireEvent = ad.OnAdExpired();
			}
			
			if(expireEvent) {
				BelteViaPlugin.FireAdExpired(placement);
			}
			
			if(ad != null && ad.shouldFastForwardToFetchState())
			{
				BelteViaLog.Info("ad is ready (likely secondary ad), firing OnAdFetched");
					
				ad.FastForwardForSecondaryAd();
				
				OnAdFetched(ad.PlacementName);
			}
			else if(ad != null && ad.IsValidStateAndAutofetchEnabled())
			{
				BelteViaPlugin.FetchAd(ad.PlacementName);
			}
			
		}
		
		public static void OnUserRedirected(string placement) {
			BelteViaLog.Info("sdk:onUserRedirected, placement=" + placement);
			
			bool redirectedEvent = false;
			
			BelteViaAd ad = GetAd(placement);
			
			if(ad == null) {
				BelteViaLog.Error("onUserRedirected called, but cannot find ad with placement " + placement);
			} else {
				redirectedEvent = ad.OnAdRedirected();
			}
			
			if(redirectedEvent)
			{
				BelteViaPlugin.FireUserRedirected(placement);
			}
		}

		public static void OnRewardsTransferred(string rewardJson) {
			BelteViaLog.Info("sdk:onRewardsTransferred, rewardJson=" + rewardJson);
			int count = 0;

			lock (_rewardDataLock)
			{
				LoadRewardData();
				// Incoming rewards are added to any unclaimed stored ones rather than replacing
				// them.
				_rewardData += BelteViaRewardData.Deserialize(rewardJson);
				count = _rewardData.Count;
				SaveRewardData();
			}
			
			// Fires whenever any stored reward exists, including ones left over from earlier
			// transfers.
			if(count > 0) {
				BelteViaPlugin.FireRewardAvailable();
			}
		}
		
		public static void OnAdWillPlayAudio(string placement) {
			BelteViaLog.Info("sdk:onAdWillPlayAudio, placement=" + placement);
				
			BelteViaAd ad = GetAd(placement);
            
			if(ad == null) {
				BelteViaLog.Error("OnAdWillPlayAudio called, but cannot find ad with placement " + placement);
			} else {
				// The result is not used and no public event is raised for audio.
				ad.OnAdWillPlayAudio();
			}

		}
		
		public static void OnAdConverted(string placement) {
			BelteViaLog.Info("sdk:onAdConverted, placement=" + placement);
			
			bool convertedEvent = false;
			
			BelteViaAd ad = GetAd(placement);
            
			if(ad == null) {
				BelteViaLog.Error("OnAdConverted called, but cannot find ad with placement " + placement);
			} else {
				convertedEvent = ad.OnAdConverted();
			}
			
			if(convertedEvent) {
				BelteViaPlugin.FireAdConverted(placement);
			}
		}
		#endregion

        #region helpers
		private static void LoadRewardData()
		{
			if (_rewardData == null)
			{
				// Read from PlayerPrefs once; later calls reuse the in-memory data.
				_rewardData = BelteViaRewardData.Deserialize(PlayerPrefs.GetString(BELTEVIA_STORED_REWARDS));
			}
		}

		private static void SaveRewardData()
		{
			if (_rewardData != null)
			{
				// PlayerPrefs.SetString updates Unity's preferences, which are written to disk on
				// PlayerPrefs.Save or when the application quits.
				PlayerPrefs.SetString(BELTEVIA_STORED_REWARDS, BelteViaRewardData.Serialize(_rewardData));
			}
		}
        #endregion

	}
}
