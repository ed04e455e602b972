using UnityEngine;

/// <summary>
/// Singleton that computes world-space placement against the GUI camera's orthographic view.
/// </summary>
public class PlacementManagerPMGUI
{
	private Vector2 screenWorldSize;
	private static PlacementManagerPMGUI instance;

	public PlacementManagerPMGUI()
	{
	}

	public static PlacementManagerPMGUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PlacementManagerPMGUI();
			}
			return instance;
		}
	}

	/// <summary>
	/// Gets the GUI camera.
	/// </summary>
	public Camera Cam
	{
		get
		{
			// Falls back to Camera.main when no DragObserverPMGUI exists.
			if (DragObserverPMGUI.Instance != null)
			{
				return DragObserverPMGUI.Instance.Cam;
			}
			else
			{
				return Camera.main;
			}
		}
	}

	/// <summary>
	/// Gets the size of the screen in world units.
	/// </summary>
	/// <value>
	/// The size of the screen world.
	/// </value>
	public Vector2 ScreenWorldSize
	{
		get
		{
			// Computed once on first use, with zero meaning not yet computed. Later screen or
			// orthographicSize changes are not picked up. For example, size 5 at 1920x1080 gives y
			// 10 and x 17.78.
			if (screenWorldSize == Vector2.zero)
			{
				screenWorldSize.y = Cam.orthographicSize * 2;
				// y is a float, so the product and division stay in float. Screen.width /
				// Screen.height alone would be integer division.
				screenWorldSize.x = screenWorldSize.y * Screen.width / Screen.height;
			}
			return screenWorldSize;
		}
	}

	/// <summary>
	/// Enumeration of possible menu to screen alignments. Used to align the menu inside the visible area, or outside - not visible - with an offset of <see cref="MenuWindowPMGUI.WindowPlacementData.defaultOffscreenMargin"/>.
	/// </summary>
	public enum ScreenEdgePosition
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Top,
		Bottom,
		Left,
		Right,
		/// <summary>
		/// None has no direction, so GetRelativeDirection returns zero and both axes keep the
		/// origin position.
		/// </summary>
		None = 999
	}

	public Vector3 GetScreenEdgePosition(ScreenEdgePosition screenEdgePosition, Transform transform, Vector3 originPosition, Bounds bounds, Vector2 margin, bool localPosition, bool insideScreen = true)
	{
		Vector2 direction = GetRelativeDirection(screenEdgePosition);
		// Squaring the direction yields 1 on the moved axes and 0 elsewhere. The
		// pivot-to-bounds-centre offset is therefore kept only on moved axes, so the bounds, not
		// the pivot, sit at the edge.
		Vector3 objectBoundsDelta = Vector2.Scale(transform.position - bounds.center, Vector2.Scale(direction, direction));

		Vector3 pos = originPosition;

		// orthographicSize is half the view height, so both values are centre-to-edge distances.
		// For example, 5 at 1920x1080 gives 5 and 8.89.
		float orthoHeight = Cam.orthographicSize;
		float orthoWidth = orthoHeight * ((float)Screen.width / (float)Screen.height);

		// Only x and y are placed. z keeps the origin value.
		pos[0] = SetupAxisPlacement(originPosition, margin, bounds.size, orthoWidth, 0, direction, localPosition, insideScreen);
		pos[1] = SetupAxisPlacement(originPosition, margin, bounds.size, orthoHeight, 1, direction, localPosition, insideScreen);

		pos += objectBoundsDelta;
		return pos;
	}

	/// <summary>
    /// Sets the screen edge position.
    /// </summary>
    /// <remarks>
    /// Use this method to position a <see cref="MenuWindowPMGUI"/> to a screen edge. Useful if the device has different resolution settings.
    /// </remarks>
    /// <param name="screenEdgePosition">Screen edge and corner positions in world space.</param>
    /// <param name="transform"><see cref="MenuWindowPMGUI"/> to position.</param>
    /// <param name="margin">Margin of the <paramref name="transform"/> position to the edge or corner, in world space.</param>
    /// <returns>Edge position.</returns>
    public Vector3 SetScreenEdgePosition(ScreenEdgePosition screenEdgePosition, Transform transform, Bounds bounds, Vector2 margin, bool localPosition)
    {
		Vector3 pos = transform.position;
		if (localPosition)
		{
			pos = transform.localPosition;
		}

		pos = GetScreenEdgePosition(screenEdgePosition, transform, pos, bounds, margin, localPosition, true);

    	if (localPosition)
		{
			transform.localPosition = pos;
		}
		else
		{
			transform.position = pos;
		}

		return pos;
    }

    private float SetupAxisPlacement(Vector3 originPosition, Vector2 margin, Vector2 size, float screenWorldSize, int axis, Vector2 direction, bool localPosition, bool insideScreen)
    {	
		float pos = originPosition[axis];
		float cachedMargin = margin[axis];
		// Axes with zero direction keep the origin coordinate.
		if (direction[axis] != 0)
		{
			float absoluteScreenWorldSize = screenWorldSize;
			if (insideScreen)
			{
				// Inside the screen, the centre sits half the size plus the margin in from the
				// edge; outside, it sits the same distance beyond it. For example, half-width
				// 8.89, width 4 and margin 0.5 at the right edge give 6.39 inside or 11.39
				// outside.
				absoluteScreenWorldSize -= size[axis] / 2 + cachedMargin;
			}
			else
			{
				absoluteScreenWorldSize += size[axis] / 2 + cachedMargin;
			}
			pos = CalculateBasePosition(localPosition)[axis] + direction[axis] * absoluteScreenWorldSize;
		}

		return pos;
    }

    private Vector3 CalculateBasePosition(bool localPosition)
    {
    	// World placement is measured from the camera position, and local placement from zero.
    	Vector3 result = Cam.transform.position;
    	if (localPosition)
    	{
			result = Vector3.zero;
    	}
    	return result;
    }

    public Vector3 TransformPoint(Vector3 localPosition)
    {
		return Cam.transform.TransformPoint(localPosition);
    }

    public Vector2 GetRelativeDirection(ScreenEdgePosition screenEdgePosition)
    {
		Vector2 direction = Vector2.zero;
		switch (screenEdgePosition)
		{
			case ScreenEdgePosition.TopLeft:
				direction.x = -1f;
				direction.y = 1f;
				break;
			case ScreenEdgePosition.TopRight:
				direction.x = 1f;
				direction.y = 1f;
				break;
			case ScreenEdgePosition.BottomLeft:
				direction.x = -1f;
				direction.y = -1f;
				break;
			case ScreenEdgePosition.BottomRight:
				direction.x = 1f;
				direction.y = -1f;
				break;
			case ScreenEdgePosition.Top:
				direction.x = 0f;
				direction.y = 1f;
				break;
			case ScreenEdgePosition.Bottom:
				direction.x = 0f;
				direction.y = -1f;
				break;
			case ScreenEdgePosition.Left:
				direction.x = -1f;
				direction.y = 0f;
				break;
			case ScreenEdgePosition.Right:
				direction.x = 1f;
				direction.y = 0f;
				break;
		}
		return direction;
    }

    public ScreenEdgePosition GetOppositeEdge(ScreenEdgePosition edge)
    {
		switch (edge)
		{
			case ScreenEdgePosition.TopLeft:
				return ScreenEdgePosition.BottomRight;
			case ScreenEdgePosition.TopRight:
				return ScreenEdgePosition.BottomLeft;
			case ScreenEdgePosition.BottomLeft:
				return ScreenEdgePosition.TopRight;
			case ScreenEdgePosition.BottomRight:
				return ScreenEdgePosition.TopLeft;
			case ScreenEdgePosition.Top:
				return ScreenEdgePosition.Bottom;
			case ScreenEdgePosition.Bottom:
				return ScreenEdgePosition.Top;
			case ScreenEdgePosition.Left:
				return ScreenEdgePosition.Right;
			case ScreenEdgePosition.Right:
				return ScreenEdgePosition.Left;
		}

		// Unlisted edges, including None, return -1, which is not a named value.
		return (ScreenEdgePosition)(-1);
    }
}
