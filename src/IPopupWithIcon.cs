/*
 * Icon popup contract: set up under a parent Transform with app ids, checks whether an app is
 * installed, and reports button clicks through a string event.
 */
using UnityEngine;

public interface IPopupWithIcon {

	bool IsAppInstalled (string appId);
	event AdActionString ClickButtonEvent;

	void Initialize (Transform parent, string [] apps);
	void ShowPopup (string appId, string title, string message, string[] buttons);
}
