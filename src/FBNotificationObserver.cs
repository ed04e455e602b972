/*
 * Relays a LaunchedAfterFBNotif call to LaunchedAfterFBNotifcationEvent subscribers, ignoring its
 * string argument and logging when debug is on.
 */
using UnityEngine;

public class FBNotificationObserver : MonoBehaviour {
	
	public event AdAction LaunchedAfterFBNotifcationEvent;
	
	public void LaunchedAfterFBNotif(string empty) {
		if (BRANODEX.Utils.PMLogger.DEBUG) {
			BRANODEX.Utils.PMLogger.Log("FBNotificationObserver : LaunchedAfterFBNotif");
		}

		if (LaunchedAfterFBNotifcationEvent != null) {
			LaunchedAfterFBNotifcationEvent();
		}
	}
}
