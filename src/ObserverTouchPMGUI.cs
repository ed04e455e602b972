using UnityEngine;

/// <summary>
/// One touch (or the mouse) followed by <see cref="DragObserverPMGUI"/>, passed to the events of <see cref="ObserverColliderPMGUI"/>.
/// </summary>
public class ObserverTouchPMGUI
{
	/// <summary>
	/// Screen position where the touch began.
	/// </summary>
	public Vector2 startPosition;

	/// <summary>
	/// World position where the touch began, seen through the GUI camera.
	/// </summary>
	public Vector3 startWorldPosition;

	/// <summary>
	/// Current world position, seen through the GUI camera.
	/// </summary>
	public Vector3 worldPosition;

	/// <summary>
	/// World distance moved since the last event.
	/// </summary>
	public Vector3 deltaWorldPosition;

	/// <summary>
	/// The collider the touch began on, null if none.
	/// </summary>
	public ObserverColliderPMGUI collider;

	/// <summary>
	/// Has the touch moved far enough to be a drag?
	/// </summary>
	public bool isMoving;
}
