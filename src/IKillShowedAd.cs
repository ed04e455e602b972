using UnityEngine;

public interface IKillShowedAd {

	void KillShowedAd ();
}
