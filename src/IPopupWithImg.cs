/*
 * Image popup contract: set up under a parent Transform, shown from an image URL with title,
 * message and buttons. It raises click, touch-disabling, touch-enabling and background events.
 */
using UnityEngine;

public interface IPopupWithImg {

	event AdActionString ClickButtonEvent;
	event AdAction DisableAllTouchesEvent;
	event AdAction EnableAllTouchesEvent;
	event AdAction FalseBackFromBackgroundEvent;

	void Initialize (Transform parent);
	void ShowPopup (string imgUrl, string title, string message, string[] buttons);
}
