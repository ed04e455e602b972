/*
 * Each class tweens one transform property (local position, local scale, or local rotation built
 * from Euler angles) from a start value toward start plus a stored change. MoveTo eases within [0,
 * animationTime] through EquationsPMGUI.ChangeVector and returns true. Outside that range it snaps
 * to the end or start value and returns false. The base constructor receives transform,
 * animationTime and ease.
 */
using UnityEngine;

namespace AnimationContainersPMGUI
{
	/// <summary>
	/// Moves GameObject's transform position from based on EasePMGUI between to Vectors within a time.
	/// </summary>
	public class MoveAnimation : AnimationContainerPMGUI
	{
		Vector3 moveFrom;
		Vector3 change;
		public MoveAnimation(Transform transform, Vector3 moveFrom, Vector3 moveTo, float animationTime, EasePMGUI ease) : base (transform, animationTime, ease)
		{
			// Storing the difference lets the end value be rebuilt as moveFrom + change, e.g. from
			// (0,0,0) to (10,0,0) gives change (10,0,0).
			change = moveTo - moveFrom;
			this.moveFrom = moveFrom;
		}

		public override bool MoveTo ( float elapsedTime)
		{
			// Both bounds are inclusive, so elapsedTime equal to animationTime is still eased and
			// returns true; the false that ends playback comes on a later call past the end.
			if(elapsedTime <= animationTime && elapsedTime >= 0)
			{
				transform.localPosition = EquationsPMGUI.ChangeVector(elapsedTime, moveFrom, change, animationTime, ease);
				return true;
			}

				if(elapsedTime > animationTime)
				{
					transform.localPosition = moveFrom + change;
					return false;
				}
			else
			{
				// A negative time puts the object at its start value and falls through to return
				// false.
				transform.localPosition = moveFrom;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Growing or shrinking GameObject's transform scale based on the EasePMGUI between to Vectors within a time.
	/// </summary>
	public class ScaleAnimation : AnimationContainerPMGUI
	{
		Vector3 scaleFrom;
		Vector3 change;
		public ScaleAnimation(Transform transform, Vector3 scaleFrom, Vector3 scaleTo, float animationTime, EasePMGUI ease) : base (transform, animationTime, ease)
		{
			change = scaleTo - scaleFrom;
			this.scaleFrom = scaleFrom;
		}

		public override bool MoveTo ( float elapsedTime)
		{
			if(elapsedTime <= animationTime && elapsedTime >= 0)
			{
				transform.localScale = EquationsPMGUI.ChangeVector(elapsedTime, scaleFrom, change, animationTime, ease);
				return true;
			}

				if(elapsedTime > animationTime)
				{
					transform.localScale = scaleFrom + change;
					return false;
				}
				else
				{
					transform.localScale = scaleFrom;
				}

			return false;
		}
	}
	
	/// <summary>
	/// Rotating GameObject's transform rotation based on EasePMGUI between to Quaternions within a time.
	/// </summary>
	public class RotationAnimation : AnimationContainerPMGUI
	{
		Vector3 rotateFrom;
		Vector3 change;
		public RotationAnimation(Transform transform, Vector3 rotateFrom, Vector3 rotateTo, float animationTime, EasePMGUI ease) : base (transform, animationTime, ease)
		{
			// The difference is taken per axis on Euler angles, so 350 to 10 degrees gives change
			// -340 and the turn sweeps back through 180.
			change = rotateTo - rotateFrom;
			this.rotateFrom = rotateFrom;
		}

		public override bool MoveTo ( float elapsedTime)
		{
			if(elapsedTime <= animationTime && elapsedTime >= 0)
			{
				transform.localRotation = Quaternion.Euler(EquationsPMGUI.ChangeVector(elapsedTime, rotateFrom, change, animationTime, ease));
				return true;
			}

				if(elapsedTime > animationTime)
				{
					transform.localRotation = Quaternion.Euler(rotateFrom + change);
					return false;
				}
				else
				{
					transform.localRotation = Quaternion.Euler(rotateFrom);
				}

			return false;
		}
	}
}
