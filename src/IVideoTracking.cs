/*
 * Five string-carrying events for video request, cache success, cache failure, click and display.
 */
using UnityEngine;

public interface IVideoTracking {

	event AdActionString GetVideoRequestEvent;
	event AdActionString VideoCachedSuccessfulEvent;
	event AdActionString VideoCachedFailEvent;
	event AdActionString VideoClickEvent;
	event AdActionString VideoDisplayEvent;

}
