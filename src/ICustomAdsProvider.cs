using UnityEngine;

public interface ICustomAdsProvider {

	event AdActionString CompletePrepareCustomAdEvent;
	event AdActionString FailPrepareCustomAdEvent;

	bool HavePreparedCustomAd (string tag);
	void PrepareCustomAd (string tag);
}
