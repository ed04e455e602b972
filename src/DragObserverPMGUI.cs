using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows the touches (or the mouse) and passes them to the <see cref="ObserverColliderPMGUI"/> under them, seen through the GUI camera.
/// </summary>
public class DragObserverPMGUI : MonoBehaviour
{
	/// <summary>
	/// Distance in pixels a touch must move before it is a drag.
	/// </summary>
	private const float moveThreshold = 10f;

	private const int mouseFingerId = -1;

	public static DragObserverPMGUI Instance { get; private set; }

	[SerializeField]
	private Camera cam;

	[SerializeField]
	private LayerMask layerMask = -1;

	private Dictionary<int, ObserverTouchPMGUI> touches = new Dictionary<int, ObserverTouchPMGUI>();

	/// <summary>
	/// Gets or sets the GUI camera the touches are seen through.
	/// </summary>
	public Camera Cam
	{
		get { return cam; }
		set { cam = value; }
	}

	/// <summary>
	/// Gets or sets the layers whose colliders receive touches.
	/// </summary>
	public LayerMask LayerMask
	{
		get { return layerMask; }
		set { layerMask = value; }
	}

	/// <summary>
	/// If <c>true</c>, touches are not passed on.
	/// </summary>
	public bool BlockTouches { get; set; }

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (BlockTouches)
		{
			return;
		}

		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				HandleTouch(touch.fingerId, touch.phase, touch.position);
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			HandleTouch(mouseFingerId, TouchPhase.Began, Input.mousePosition);
		}
		else if (Input.GetMouseButton(0))
		{
			HandleTouch(mouseFingerId, TouchPhase.Moved, Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			HandleTouch(mouseFingerId, TouchPhase.Ended, Input.mousePosition);
		}
	}

	private void HandleTouch(int fingerId, TouchPhase phase, Vector2 position)
	{
		ObserverTouchPMGUI touch;
		if (phase == TouchPhase.Began)
		{
			touch = new ObserverTouchPMGUI();
			touch.startPosition = position;
			touch.startWorldPosition = touch.worldPosition = ScreenToWorld(position);
			touch.collider = GetColliderAt(position);
			touches[fingerId] = touch;
			if (touch.collider != null)
			{
				touch.collider.OnTouchDown(touch);
			}
			return;
		}

		if (!touches.TryGetValue(fingerId, out touch))
		{
			return;
		}
		if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
		{
			touches.Remove(fingerId);
		}

		Vector3 worldPosition = ScreenToWorld(position);
		touch.deltaWorldPosition = worldPosition - touch.worldPosition;
		touch.worldPosition = worldPosition;

		ObserverColliderPMGUI collider = touch.collider;
		if (collider == null)
		{
			return;
		}
		bool isInArea = !collider.registerInAreaOnly || GetColliderAt(position) == collider;

		switch (phase)
		{
		case TouchPhase.Moved:
		case TouchPhase.Stationary:
			if (!touch.isMoving && Vector3.Distance(position, touch.startPosition) > moveThreshold)
			{
				touch.isMoving = true;
				touch.deltaWorldPosition = worldPosition - touch.startWorldPosition;
				collider.OnTouchCancel(touch);
				collider.OnBeginMove(touch);
			}
			if (touch.isMoving && isInArea && touch.deltaWorldPosition != Vector3.zero)
			{
				collider.OnMoving(touch);
			}
			break;
		case TouchPhase.Ended:
			if (touch.isMoving)
			{
				collider.OnEndMove(touch);
			}
			else if (isInArea)
			{
				collider.OnTouchUp(touch);
			}
			else
			{
				collider.OnTouchCancel(touch);
			}
			break;
		default:
			if (touch.isMoving)
			{
				collider.OnEndMove(touch);
			}
			else
			{
				collider.OnTouchCancel(touch);
			}
			break;
		}
	}

	private Vector3 ScreenToWorld(Vector2 position)
	{
		return cam.ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
	}

	/// <summary>
	/// Gets the observer collider under a screen position, nearest to the camera.
	/// </summary>
	private ObserverColliderPMGUI GetColliderAt(Vector2 position)
	{
		RaycastHit hit;
		if (Physics.Raycast(cam.ScreenPointToRay(position), out hit, cam.farClipPlane, layerMask))
		{
			return hit.collider.GetComponent<ObserverColliderPMGUI>();
		}
		return null;
	}
}
