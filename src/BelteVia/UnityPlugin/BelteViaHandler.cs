// Stand-in for the BelteVia (renamed NativeX) Unity plugin's receiver of the native SDK's messages (UnitySendMessage to the object "BelteViaHandler"): hands each to BelteViaInternal.
using UnityEngine;

namespace BelteVia.UnityPlugin
{
	public class BelteViaHandler : MonoBehaviour
	{
		public void OnSDKInitialized(string success)
		{
			BelteViaInternal.OnSDKInitialized(success == "true");
		}

		public void OnAdFetched(string placement)
		{
			BelteViaInternal.OnAdFetched(placement);
		}

		public void OnNoAdLoaded(string placement)
		{
			BelteViaInternal.OnNoAdLoaded(placement);
		}

		public void OnAdWillDisplay(string placement)
		{
			BelteViaInternal.OnAdWillDisplay(placement);
		}

		public void OnAdDismissed(string placement)
		{
			BelteViaInternal.OnAdDismissed(placement);
		}

		public void OnAdError(string placement)
		{
			BelteViaInternal.OnAdError(placement);
		}

		public void OnAdExpired(string placement)
		{
			BelteViaInternal.OnAdExpired(placement);
		}

		public void OnUserRedirected(string placement)
		{
			BelteViaInternal.OnUserRedirected(placement);
		}

		public void OnRewardsTransferred(string rewardJson)
		{
			BelteViaInternal.OnRewardsTransferred(rewardJson);
		}

		public void OnAdWillPlayAudio(string placement)
		{
			BelteViaInternal.OnAdWillPlayAudio(placement);
		}

		public void OnAdConverted(string placement)
		{
			BelteViaInternal.OnAdConverted(placement);
		}
	}
}
