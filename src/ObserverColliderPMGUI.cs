using System;
using UnityEngine;

/// <summary>
/// Receives the touches that <see cref="DragObserverPMGUI"/> finds on the collider of this GameObject.
/// </summary>
public class ObserverColliderPMGUI : MonoBehaviour
{
	/// <summary>
	/// If <c>true</c>, a touch counts only while it is over this collider: moving is reported only there, and a touch released elsewhere is cancelled.
	/// </summary>
	public bool registerInAreaOnly = true;

	/// <summary>
	/// Event that is fired when a touch begins on this collider.
	/// </summary>
	public event Action<ObserverTouchPMGUI> TouchDown;

	public void OnTouchDown(ObserverTouchPMGUI touch)
	{
		if (TouchDown != null) TouchDown(touch);
	}

	/// <summary>
	/// Event that is fired when a touch that began on this collider ends without having moved.
	/// </summary>
	public event Action<ObserverTouchPMGUI> TouchUp;

	public void OnTouchUp(ObserverTouchPMGUI touch)
	{
		if (TouchUp != null) TouchUp(touch);
	}

	/// <summary>
	/// Event that is fired when a touch that began on this collider will not end as a tap.
	/// </summary>
	public event Action<ObserverTouchPMGUI> TouchCancel;

	public void OnTouchCancel(ObserverTouchPMGUI touch)
	{
		if (TouchCancel != null) TouchCancel(touch);
	}

	/// <summary>
	/// Event that is fired when a touch that began on this collider starts to move.
	/// </summary>
	public event Action<ObserverTouchPMGUI> BeginMove;

	public void OnBeginMove(ObserverTouchPMGUI touch)
	{
		if (BeginMove != null) BeginMove(touch);
	}

	/// <summary>
	/// Event that is fired each time a moving touch moves.
	/// </summary>
	public event Action<ObserverTouchPMGUI> Moving;

	public void OnMoving(ObserverTouchPMGUI touch)
	{
		if (Moving != null) Moving(touch);
	}

	/// <summary>
	/// Event that is fired when a moving touch ends.
	/// </summary>
	public event Action<ObserverTouchPMGUI> EndMove;

	public void OnEndMove(ObserverTouchPMGUI touch)
	{
		if (EndMove != null) EndMove(touch);
	}
}
