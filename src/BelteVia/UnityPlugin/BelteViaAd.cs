/*
 * Tracks one placement's ad through a state machine that gates both publisher requests and events
 * reported by the native SDK. Fetch and Show check that the pubFetch or pubShow transition is
 * valid, advance the state, then ask BelteViaCore to act. The On* methods are driven by
 * BelteViaInternal when an SDK event arrives, and each returns false without moving the state when
 * the event has no transition from the current state. Fetch outcomes invoke FetchCallback, and
 * display, dismiss, redirect and expiry outcomes invoke ShowCallback, each with the state after
 * the move. A fetched event that arrives mid-display sets a flag, so the later dismiss, error or
 * expiry handling can query the native ready state and fast-forward into a new fetched event.
 */
using UnityEngine;
using BelteVia.UnityPlugin;

namespace BelteVia.UnityPlugin {
	public class BelteViaAd {
		public string PlacementName { get; private set; }
		/// <summary>
		/// Publicly writable but readable only inside the class; IsValidStateAndAutofetchEnabled is
		/// its only reader here.
		/// </summary>
		public bool AutoFetch { private get; set; }	
		/// <summary>
		/// BelteViaInternal.OnAdFetched reads this, clears it and shows the ad once; OnNoAd and a
		/// fetch failure in OnAdError clear it because no ad will arrive to show.
		/// </summary>
		public bool AutoShow = false;
		
		/// <summary>
		/// Either callback may be null, in which case the matching Fire method does nothing.
		/// </summary>
		public BelteViaPlugin.AdCallbackDelegate FetchCallback = null;
		public BelteViaPlugin.AdCallbackDelegate ShowCallback = null;

		/// <summary>
		/// Set by OnAdConverted and cleared by Fetch and the secondary-ad paths; BelteViaInternal
		/// reads it when the ad is dismissed.
		/// </summary>
		public bool Converted { get; private set; }

		public BelteViaAdInfo.AdInfoState CurrentState { get { return _adState.CurrentState; } }
		/// <summary>
		/// Commands named pub* are sent by the publisher-facing methods Fetch, Show and
		/// FastForwardForSecondaryAd; commands named sdk* are sent by the On* event handlers.
		/// </summary>
		private BelteViaStateMachine<BelteViaAdInfo.AdInfoState, AdCommand> _adState;
        
        /// <summary>
        /// Set by OnAdWillPlayAudio and cleared only when Fetch starts a new request.
        /// </summary>
        private bool _willPlayAudio = false;
		/// <summary>
		/// Set by OnAdFetched when a fetch result arrives during display;
		/// shouldFastForwardToFetchState reads it.
		/// </summary>
		private bool _checkSecondaryAdState = false;

		public BelteViaAd(string placementName)
		{
			PlacementName = placementName;
			AutoFetch = false;
			AutoShow = false;
	
			// The only transition out of Init is pubFetch, so a new ad must be fetched before
			// anything else is accepted.
			_adState = new BelteViaStateMachine<BelteViaAdInfo.AdInfoState, AdCommand>( BelteViaAdInfo.AdInfoState.Init );
			
			//Pub Commands
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Init, 				AdCommand.pubFetch, 	BelteViaAdInfo.AdInfoState.Fetching );          
			
			// Fetching accepts only the three fetch outcomes; pubFetch is invalid here, so a
			// second Fetch is rejected while a request is pending.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetching, 			AdCommand.sdkNoAdAvailable,	BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetching, 			AdCommand.sdkAdFetchFailed,	BelteViaAdInfo.AdInfoState.Fetch_Failed );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetching, 			AdCommand.sdkFetchComplete, BelteViaAdInfo.AdInfoState.Fetched );
			
			// Fetched is the only state where pubShow is valid, so CanShow is true only after a
			// successful fetch; pubFetch is not valid here, so a fetched ad cannot be refetched.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetched, 				AdCommand.pubShow, 		BelteViaAdInfo.AdInfoState.Will_Show );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetched, 				AdCommand.sdkExpired, 	BelteViaAdInfo.AdInfoState.Expired );
			// A repeated fetch-complete event loops back to Fetched, so OnAdFetched still succeeds
			// and fires the callback again.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetched, 				AdCommand.sdkFetchComplete, BelteViaAdInfo.AdInfoState.Fetched );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetched, 				AdCommand.sdkNoAdAvailable,	BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetched, 				AdCommand.sdkAdFetchFailed,	BelteViaAdInfo.AdInfoState.Fetch_Failed );  
			
			// Each finished or failed state (Fetch_Failed, No_Ad_Available, Show_Failed,
			// Dismissed, Expired) accepts pubFetch and all three fetch outcomes, so a fetch result
			// that arrives without a new Fetch call is still accepted.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetch_Failed, 		AdCommand.pubFetch,		BelteViaAdInfo.AdInfoState.Fetching );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetch_Failed, 		AdCommand.sdkFetchComplete, BelteViaAdInfo.AdInfoState.Fetched );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetch_Failed, 		AdCommand.sdkNoAdAvailable,	BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Fetch_Failed, 		AdCommand.sdkAdFetchFailed,	BelteViaAdInfo.AdInfoState.Fetch_Failed );

			_adState.AddTransition( BelteViaAdInfo.AdInfoState.No_Ad_Available, 		AdCommand.pubFetch,		BelteViaAdInfo.AdInfoState.Fetching );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.No_Ad_Available,		AdCommand.sdkFetchComplete, BelteViaAdInfo.AdInfoState.Fetched );			
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.No_Ad_Available, 		AdCommand.sdkNoAdAvailable, BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.No_Ad_Available, 		AdCommand.sdkAdFetchFailed, BelteViaAdInfo.AdInfoState.Fetch_Failed );
			
			// Will_Show leaves only through sdkShowing or sdkShowFailed; a fetch-complete here is
			// rejected and is not treated as a secondary ad.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Will_Show, 			AdCommand.sdkShowing,		BelteViaAdInfo.AdInfoState.Showing );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Will_Show, 			AdCommand.sdkShowFailed,	BelteViaAdInfo.AdInfoState.Show_Failed );
		
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing, 				AdCommand.sdkUserRedirected,BelteViaAdInfo.AdInfoState.Showing_User_Redirected );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing, 				AdCommand.sdkDismissed,		BelteViaAdInfo.AdInfoState.Dismissed );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing, 				AdCommand.sdkExpired,		BelteViaAdInfo.AdInfoState.Expired );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing, 				AdCommand.sdkShowFailed,	BelteViaAdInfo.AdInfoState.Show_Failed );
			
			// Show_Failed also accepts dismiss and redirect events, so they still move the state
			// after a display failure.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Show_Failed, 			AdCommand.pubFetch,			BelteViaAdInfo.AdInfoState.Fetching );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Show_Failed, 			AdCommand.sdkFetchComplete, BelteViaAdInfo.AdInfoState.Fetched );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Show_Failed, 			AdCommand.sdkNoAdAvailable,	BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Show_Failed, 			AdCommand.sdkAdFetchFailed,	BelteViaAdInfo.AdInfoState.Fetch_Failed );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Show_Failed, 			AdCommand.sdkDismissed,		BelteViaAdInfo.AdInfoState.Dismissed );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Show_Failed, 			AdCommand.sdkUserRedirected,BelteViaAdInfo.AdInfoState.Showing_User_Redirected );
			
			// A second redirect event from this state has no transition and is rejected.
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing_User_Redirected, AdCommand.sdkDismissed,		BelteViaAdInfo.AdInfoState.Dismissed );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing_User_Redirected, AdCommand.sdkExpired,		BelteViaAdInfo.AdInfoState.Expired );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Showing_User_Redirected, AdCommand.sdkShowFailed,	BelteViaAdInfo.AdInfoState.Show_Failed );
			
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Dismissed, 			AdCommand.pubFetch,			BelteViaAdInfo.AdInfoState.Fetching );  
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Dismissed, 			AdCommand.sdkFetchComplete, BelteViaAdInfo.AdInfoState.Fetched );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Dismissed, 			AdCommand.sdkNoAdAvailable,	BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Dismissed, 			AdCommand.sdkAdFetchFailed,	BelteViaAdInfo.AdInfoState.Fetch_Failed );
			
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Expired,				AdCommand.pubFetch,			BelteViaAdInfo.AdInfoState.Fetching );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Expired, 				AdCommand.sdkFetchComplete,	BelteViaAdInfo.AdInfoState.Fetched );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Expired, 				AdCommand.sdkNoAdAvailable,	BelteViaAdInfo.AdInfoState.No_Ad_Available );
			_adState.AddTransition( BelteViaAdInfo.AdInfoState.Expired, 				AdCommand.sdkAdFetchFailed,	BelteViaAdInfo.AdInfoState.Fetch_Failed );    
 		}
        
		//returns a BelteViaAdInfo snapshot of the ad's current state
		public BelteViaAdInfo GetAdInfo()
		{
			// The snapshot holds the values at the moment of the call; later transitions do not
			// change it.
			BelteViaAdInfo adInfo = new BelteViaAdInfo(PlacementName, _adState.CurrentState, _willPlayAudio, Converted);
			return adInfo;
		}

		public bool IsReady()
		{
			// The SDK's answer is returned; a disagreement with the local Fetched state is only
			// logged as an error.
			bool sdkIsReady = BelteViaCore.isAdReady(PlacementName);
			if (sdkIsReady != IsFetched())
			{
				BelteViaLog.Error("SDK ad ready result != BelteViaAd state of Fetched!!");
			}
			
			return sdkIsReady;
		}

		public void Fetch()
		{
			// For example, calling Fetch while Fetching or Fetched only logs this warning;
			// BelteViaCore is not called.
			if(!CanFetch()) {
				BelteViaLog.Warning("Cannot fetch ad '" + PlacementName + "' while ad is '" + _adState.CurrentState.ToString() + "'!");
				return;
			}
			
			// Once in Fetching, CanFetch is false, so repeated calls are refused until a fetch
			// outcome arrives.
			_adState.MoveNext(AdCommand.pubFetch);
			BelteViaCore.fetchAd(PlacementName);
            
            //ClearState
            _willPlayAudio = false;
            // The audio and conversion flags describe the previous ad, so they are reset for each
            // new request.
            Converted = false;
		}
		
		public bool CanFetch()
		{
			return _adState.IsTransitionValid(AdCommand.pubFetch);
		}

		public bool IsFetching()
		{
			return _adState.CurrentState == BelteViaAdInfo.AdInfoState.Fetching;
		}
		public bool IsFetched()
		{
			return _adState.CurrentState == BelteViaAdInfo.AdInfoState.Fetched;
		}

		public bool IsShowing()
		{
			// Will_Show counts as showing, so this is true from the Show call onward, before the
			// SDK reports display.
			return _adState.CurrentState == BelteViaAdInfo.AdInfoState.Will_Show || _adState.CurrentState == BelteViaAdInfo.AdInfoState.Showing || _adState.CurrentState == BelteViaAdInfo.AdInfoState.Showing_User_Redirected;
		}

		public void Show()
		{
			if(!CanShow()) {
				BelteViaLog.Warning("Cannot show ad '" + PlacementName + "' while ad is '" + _adState.CurrentState.ToString() + "'!");
				return;
			}
			
			// The ad stays in Will_Show until the SDK reports display or a failure.
			_adState.MoveNext(AdCommand.pubShow);
			BelteViaCore.showReadyAd(PlacementName);
		}
		
		public bool CanShow()
		{
			return _adState.IsTransitionValid(AdCommand.pubShow);
		}

		/// <summary>
		/// Returns AutoFetch only for Show_Failed, Dismissed or Expired; Fetch_Failed and
		/// No_Ad_Available return false, so failed fetches are not retried through this check.
		/// </summary>
		public bool IsValidStateAndAutofetchEnabled()
		{
			if(_adState.CurrentState == BelteViaAdInfo.AdInfoState.Show_Failed || 
					_adState.CurrentState == BelteViaAdInfo.AdInfoState.Dismissed  ||
					_adState.CurrentState == BelteViaAdInfo.AdInfoState.Expired)
			{
				return AutoFetch;	
			}
			
			return false;
		}
		
		/// <summary>
		/// Queries the native ready state only after OnAdFetched flagged a fetch result that
		/// arrived during display; it clears Converted when an ad is ready but leaves the state to
		/// FastForwardForSecondaryAd.
		/// </summary>
		public bool shouldFastForwardToFetchState()
		{
			if(_checkSecondaryAdState)
			{
				bool nativeIsReady = BelteViaCore.isAdReady(PlacementName);
				
				BelteViaLog.Info("checking secondary ad state, isready = " + nativeIsReady.ToString());
				
				if(nativeIsReady)
				{
					BelteViaLog.Info("ad is ready (likely secondary ad); moving state to fetching state");
					
					Converted = false;
					
				}
				
				return nativeIsReady;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Callers run this only after shouldFastForwardToFetchState returned true following a
		/// dismiss, error or expiry, so pubFetch moves the ad to Fetching and the following
		/// OnAdFetched finds a valid sdkFetchComplete transition.
		/// </summary>
		public void FastForwardForSecondaryAd()
		{
			Converted = false;
			_adState.MoveNext(AdCommand.pubFetch);
		}
		
		public bool OnAdFetched()
		{
			// Fetch-complete is valid from Fetching, Fetched and the finished or failed states; it
			// is invalid from Init, Will_Show, Showing and Showing_User_Redirected.
			if(!_adState.IsTransitionValid(AdCommand.sdkFetchComplete))
			{
				// if we're currently in a Showing state, it's likely a secondard ad..
				// so don't consider this as a real failure, but postpone it until
				// the dismiss event occurs and then query the native ad state for the new ad
				
				if(_adState.CurrentState == BelteViaAdInfo.AdInfoState.Showing || _adState.CurrentState == BelteViaAdInfo.AdInfoState.Showing_User_Redirected)
				{
					BelteViaLog.Info("sdk OnAdFetched while ad is showing.. secondary ads may be enabled; will check ad state and fast-forward on dismiss");
					_checkSecondaryAdState = true;
					// Returning false keeps BelteViaInternal from firing the fetched event now; it
					// is raised later through the fast-forward path.
					return false;
				}
				else
				{
					BelteViaLog.Warning("sdk OnAdFetched transition error, currentState: " + _adState.CurrentState.ToString());
					return false;
				}
			}
			else
			{
			
				// The callback then receives Fetched as the state.
				_adState.MoveNext(AdCommand.sdkFetchComplete);
				FireFetchCallback();	
				return true;
			}
			
		}
		
		public bool OnNoAd()
		{
			if(!_adState.IsTransitionValid(AdCommand.sdkNoAdAvailable))
			{
				BelteViaLog.Warning("sdk OnNoAd transition error, currentState: " + _adState.CurrentState.ToString());
				return false;
			}
			
			_adState.MoveNext(AdCommand.sdkNoAdAvailable);
			AutoShow = false; //cancel autoshow if any
			FireFetchCallback();
			return true;
		}
		
		public bool OnAdWillDisplay()
		{
			if(!_adState.IsTransitionValid(AdCommand.sdkShowing))
			{
				BelteViaLog.Warning("sdk OnAdWillDisplay transition error, currentState: " + _adState.CurrentState.ToString());
				return false;
			}
			
			_adState.MoveNext(AdCommand.sdkShowing);
			FireShowCallback();
			return true;
		}
		
		public bool OnAdDismissed()
		{
			if(!_adState.IsTransitionValid(AdCommand.sdkDismissed))
			{
				BelteViaLog.Warning("sdk OnAdDismissed transition error, currentState: " + _adState.CurrentState.ToString());
				return false;
			}
			
			_adState.MoveNext(AdCommand.sdkDismissed);
			FireShowCallback();
			return true;
		}
		
		public bool OnAdError()
		{
			// Errors are taken as display failures unless a fetch is pending; for example, an
			// error while Fetched maps to sdkShowFailed, which has no transition from Fetched, so
			// it is logged and rejected.
			AdCommand errorCommand = AdCommand.sdkShowFailed;
			
			//if the ad's in the middle of fetching, we should go into the fetch fail state
			if(_adState.CurrentState == BelteViaAdInfo.AdInfoState.Fetching)
			{
				errorCommand = AdCommand.sdkAdFetchFailed;
			}
			
			if(!_adState.IsTransitionValid(errorCommand))
			{
				BelteViaLog.Warning("sdk OnAdError transition error, currentState: " + _adState.CurrentState.ToString());
				return false;
			}
			
			_adState.MoveNext(errorCommand);
			
			// The state after the move decides which callback fires.
			if(_adState.CurrentState == BelteViaAdInfo.AdInfoState.Fetch_Failed) {
				AutoShow = false; //cancel autoshow if any
				FireFetchCallback();
			} else if(_adState.CurrentState == BelteViaAdInfo.AdInfoState.Show_Failed) {
				FireShowCallback();
			}
			
			return true;
		}
		
		public bool OnAdExpired()
		{
			if(!_adState.IsTransitionValid(AdCommand.sdkExpired))
			{
				BelteViaLog.Warning("sdk OnAdExpired transition error, currentState: " + _adState.CurrentState.ToString());
				return false;
			}
			
			_adState.MoveNext(AdCommand.sdkExpired);
			// Expiry fires ShowCallback even when the ad expires from Fetched before being shown.
			FireShowCallback();
			return true;
		}
				
		public bool OnAdRedirected()
		{
			if(!_adState.IsTransitionValid(AdCommand.sdkUserRedirected))
			{
				BelteViaLog.Warning("sdk OnAdRedirected transition error, currentState: " + _adState.CurrentState.ToString());
				return false;
			}
			
			_adState.MoveNext(AdCommand.sdkUserRedirected);
			FireShowCallback();
			return true;
		}
		
		public bool OnAdWillPlayAudio()
		{
			// No state check: this is accepted in any state and always returns true.
			_willPlayAudio = true;
			
			return true;
		}
		
		public bool OnAdConverted()
		{
			Converted = true;
			
			return true;
		}
		
		private void FireFetchCallback()
		{
			if(FetchCallback != null)
			{
				// The callback gets the placement name and the state after the transition that
				// triggered it.
				FetchCallback(PlacementName, _adState.CurrentState);
			}
		}
		
		private void FireShowCallback()
		{
			if(ShowCallback != null)
			{
				ShowCallback(PlacementName, _adState.CurrentState);
			}
		}
	}
}
