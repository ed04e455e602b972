/*
 * Holds an immutable snapshot of one placement's ad, pairing its lifecycle state with the audio
 * and conversion flags, as built by BelteViaAd.GetAdInfo.
 */
using UnityEngine;

namespace BelteVia.UnityPlugin {
	public class BelteViaAdInfo {
		/// <summary>
		/// These are the states of BelteViaAd's state machine; Init is the starting state and
		/// Fetched is the only one from which a show is accepted.
		/// </summary>
		public enum AdInfoState 
		{
			Init,   
			Fetching,
			Fetched,
			Fetch_Failed,
			No_Ad_Available,
			Expired,
			Will_Show,   
			Showing,   
			Show_Failed,
			Showing_User_Redirected,
			Dismissed,
					
		};

		public readonly string Placement;
		public readonly AdInfoState AdState;
		public readonly bool WillPlayAudio;
		public readonly bool Converted;
		
		public BelteViaAdInfo(string placementName, AdInfoState adState, bool willPlayAudio, bool converted)
		{
			Placement = placementName;
			AdState = adState;
			WillPlayAudio = willPlayAudio;
			Converted = converted;
		}
		
		public override string ToString()
		{
			return "AdInfo: placement - '" + Placement + "', AdState - '" + AdState.ToString() + "', WillPlayAudio - '" + 
						WillPlayAudio.ToString() + "', Converted - '" + Converted.ToString() + "'";
		}
	}
}
