using UnityEngine;

/// <summary>
/// Animation data structure.
/// </summary>
[System.Serializable]
public class AnimationDataPMGUI
{
	/// <summary>
	/// The int value of each member indexes GameObjectAnimationPMGUI.animationData, so that array
	/// holds Move at 0, Scale at 1 and Rotate at 2. Reordering members breaks the lookup and remaps
	/// values already serialized as ints.
	/// </summary>
	public enum AnimationType
	{
		Move,
		Scale,
		Rotate
	}
	
	/// <summary>
	/// CurrentPosition uses the local position captured in InitStartValues. RelativeVector adds the
	/// value to the other endpoint: from (0,-2,0) with to (1,1,0) gives (1,-1,0).
	/// </summary>
	public enum PositionType
	{
		LocalPosition,
		CurrentPosition,
		ScreenEdgeInside,
		ScreenEdgeOutside,
		RelativeVector
	}
	
	/// <summary>
	/// RelativeScale multiplies the value component-wise by the other endpoint's scale.
	/// CurrentScale uses the captured local scale.
	/// </summary>
	public enum ScaleType
	{
		LocalScale,
		CurrentScale,
		RelativeScale
	}

	/// <summary>
	/// Rotation values are Euler angles in degrees. CurrentRotation uses the captured local
	/// rotation.
	/// </summary>
	public enum RotationType
	{
		LocalRotation,
		CurrentRotation
	}

	public enum ColorType
	{
		Color,
		CurrentColor
	}

	public enum AlphaType
	{
		Alpha,
		CurrentAlpha
	}

	/// <summary>
	/// The animation type.
	/// </summary>
	public AnimationType animationType;
	/// <summary>
	/// Should the animation be done?
	/// </summary>
	public bool isUsed;

	/// <summary>
	/// Type of the position from.
	/// </summary>
	public PositionType positionFromType;
	/// <summary>
	/// The position from.
	/// </summary>
	public Vector3 positionFrom;
	/// <summary>
	/// The position from screen edge.
	/// </summary>
	public PlacementManagerPMGUI.ScreenEdgePosition positionFromEdge;
	/// <summary>
	/// The edge margin from.
	/// </summary>
	public Vector2 edgeMarginFrom;

	/// <summary>
	/// Type of the position to.
	/// </summary>
	public PositionType positionToType;
	/// <summary>
	/// The position to.
	/// </summary>
	public Vector3 positionTo;
	/// <summary>
	/// The position to screen edge.
	/// </summary>
	public PlacementManagerPMGUI.ScreenEdgePosition positionToEdge;
	/// <summary>
	/// The edge margin to.
	/// </summary>
	public Vector2 edgeMarginTo;

	/// <summary>
	/// In case you want to use PositionType.LocalPosition but compensate for local changes.
	/// </summary>
	public bool compensateLocalPosition;

	/// <summary>
	/// Type of the scale from.
	/// </summary>
	public ScaleType scaleFromType;
	/// <summary>
	/// Type of the scale to.
	/// </summary>
	public ScaleType scaleToType;

	/// <summary>
	/// Type of the rotation from.
	/// </summary>
	public RotationType rotationFromType;
	/// <summary>
	/// The rotation from.
	/// </summary>
	public Vector3 rotationFrom;
	/// <summary>
	/// Type of the rotation to.
	/// </summary>
	public RotationType rotationToType;
	/// <summary>
	/// The rotation to.
	/// </summary>
	public Vector3 rotationTo;

	/// <summary>
	/// Type of the color from.
	/// </summary>
	public ColorType colorFromType;
	/// <summary>
	/// Type of the color to.
	/// </summary>
	public ColorType colorToType;

	/// <summary>
	/// Type of the alpha from.
	/// </summary>
	public AlphaType alphaFromType;
	/// <summary>
	/// The alpha from.
	/// </summary>
	public float alphaFrom;
	/// <summary>
	/// Type of the alpha to.
	/// </summary>
	public AlphaType alphaToType;

	/// <summary>
	/// The material used and animated by the animation, material is cloned.
	/// </summary>
	public Material material;

	/// <summary>
	/// The ease chart.
	/// </summary>
	public EasePMGUI ease = EasePMGUI.EaseOutExpo;

	/// <summary>
	/// The scale from.
	/// </summary>
	public Vector3 scaleFrom = Vector3.one;
	/// <summary>
	/// The scale to.
	/// </summary>
	public Vector3 scaleTo = Vector3.one;
	
	/// <summary>
	/// The color from.
	/// </summary>
	public Color colorFrom = Color.white;
	/// <summary>
	/// The color to.
	/// </summary>
	public Color colorTo = Color.white;

	/// <summary>
	/// The alpha to.
	/// </summary>
	public float alphaTo = 1;
}
