using UnityEngine;

/// <summary>
/// Helpers shared by the PMGUI classes.
/// </summary>
public static class UtilPMGUI
{
	/// <summary>
	/// Calculates the bounds around all renderers of an object and its children.
	/// </summary>
	/// <returns>The bounds, empty if there is no renderer.</returns>
	/// <param name="gameObject">The object.</param>
	public static Bounds CalculateObjectBounds(GameObject gameObject)
	{
		return CalculateObjectBounds(gameObject.GetComponentsInChildren<Renderer>());
	}

	/// <summary>
	/// Calculates the bounds around the given renderers.
	/// </summary>
	/// <returns>The bounds, empty if there is no renderer.</returns>
	/// <param name="renderers">The renderers.</param>
	public static Bounds CalculateObjectBounds(Renderer[] renderers)
	{
		Bounds bounds = new Bounds();
		bool isFirst = true;
		foreach (Renderer renderer in renderers)
		{
			if (renderer == null)
			{
				continue;
			}
			if (isFirst)
			{
				bounds = renderer.bounds;
				isFirst = false;
			}
			else
			{
				bounds.Encapsulate(renderer.bounds);
			}
		}
		return bounds;
	}

	/// <summary>
	/// Moves an object and all its children to a layer.
	/// </summary>
	/// <param name="root">The object.</param>
	/// <param name="layer">The layer.</param>
	public static void MoveToLayer(Transform root, int layer)
	{
		root.gameObject.layer = layer;
		foreach (Transform child in root)
		{
			MoveToLayer(child, layer);
		}
	}

	/// <summary>
	/// Draws the outline of bounds in the scene view.
	/// </summary>
	public static void DrawBounds(Bounds bounds, Color color)
	{
		DrawRect(new Rect(bounds.min.x, bounds.min.y, bounds.size.x, bounds.size.y), color, bounds.center.z);
	}

	/// <summary>
	/// Draws the outline of a rectangle at a depth in the scene view.
	/// </summary>
	public static void DrawRect(Rect rect, Color color, float z)
	{
		Vector3 bottomLeft = new Vector3(rect.xMin, rect.yMin, z);
		Vector3 bottomRight = new Vector3(rect.xMax, rect.yMin, z);
		Vector3 topRight = new Vector3(rect.xMax, rect.yMax, z);
		Vector3 topLeft = new Vector3(rect.xMin, rect.yMax, z);
		Debug.DrawLine(bottomLeft, bottomRight, color);
		Debug.DrawLine(bottomRight, topRight, color);
		Debug.DrawLine(topRight, topLeft, color);
		Debug.DrawLine(topLeft, bottomLeft, color);
	}
}
