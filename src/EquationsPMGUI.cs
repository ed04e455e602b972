using System;
using UnityEngine;

/// <summary>
/// Easing equations (Robert Penner's: time, begin, change, duration) used by the PMGUI animations.
/// </summary>
public static class EquationsPMGUI
{
	/// <summary>
	/// Gets the vector at a time of a change, each component eased on its own.
	/// </summary>
	/// <returns>The vector at the time.</returns>
	/// <param name="t">Time elapsed, between 0 and <paramref name="d"/>.</param>
	/// <param name="b">Vector at the beginning.</param>
	/// <param name="c">Change of the vector over the whole duration.</param>
	/// <param name="d">Duration.</param>
	/// <param name="ease">Easing chart.</param>
	public static Vector3 ChangeVector(float t, Vector3 b, Vector3 c, float d, EasePMGUI ease)
	{
		return new Vector3(Change(t, b.x, c.x, d, ease), Change(t, b.y, c.y, d, ease), Change(t, b.z, c.z, d, ease));
	}

	private static float Change(float t, float b, float c, float d, EasePMGUI ease)
	{
		switch (ease)
		{
		case EasePMGUI.EaseOutExpo:
			return (t == d) ? b + c : c * (-(float)Math.Pow(2, -10 * t / d) + 1) + b;
		default:
			return c * t / d + b;
		}
	}
}
