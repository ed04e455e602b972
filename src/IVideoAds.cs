/*
 * Rewarded video contract covering availability, caching and showing. ShowVideoForCoin returns
 * void, so its outcome arrives only through the success, fail and cancel events.
 */
using UnityEngine;

public interface IVideoAds {


	event AdActionInt VideoWatchedWithSuccessEvent;
	event AdAction FailWhileWathchingVideoEvent;
	event AdAction VideoWatchingCaneceledEvent;

	PMVideoAvailability Availability { get; }

	bool IsVideoEnable { get; set; }

	bool IsVideoAvailable ();

	void CacheVideo ();

	void ShowVideoForCoin ();
}
