using UnityEngine;

public interface IInteractiveAd {

	event AdAction WasFinishedEvent;

	bool InProgress { get; }

	void Init (Transform parent);
	bool StartAd ();
	void EndAd ();
}
