using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AnimationContainersPMGUI;


/// <summary>
/// Provides animations on GameObjects and save the animation data on the GameObject.
/// </summary>
public class GameObjectAnimationPMGUI : MonoBehaviour {

	/// <summary>
	/// The wrap mode.
	/// </summary>
	public enum AnimationWrapMode
	{
		/// <summary>
		/// Animation is not looping.
		/// </summary>
		None,
		/// <summary>
		/// The animation loops complete times.
		/// </summary>
		Loop,
		/// <summary>
		/// The animation is playing complete cycles, from start to end, from end to start, and so on.
		/// </summary>
		PingPong
	}

	/// <summary>
	/// The action on awake.
	/// </summary>
	public enum ActionOnAwake
	{
		None,
		Play,
		Rewind,
		Hide
	}

	public int sceneIconId = -999;

	/// <summary>
	/// Event that is fired when the animation is finished.
	/// </summary>
	public event Action<GameObjectAnimationPMGUI> AnimationFinished;

	/// <summary>
	/// Raised only when the player coroutine leaves its loop, which needs wrap mode None. Stop does
	/// not raise it.
	/// </summary>
	private void OnAnimationFinished() {
		if(AnimationFinished != null) AnimationFinished( this );
	}

	/// <summary>
	/// Event that is fired when the animation is looping, but not finished.
	/// </summary>
	public event Action<GameObjectAnimationPMGUI> AnimationCycleFinished;
	
	private void OnAnimationCycleFinished() {
		if(AnimationCycleFinished != null) AnimationCycleFinished( this );
	}

	/// <summary>
	/// Event that is fired when the animation is stopped.
	/// </summary>
	public event Action<GameObjectAnimationPMGUI> AnimationStopped;
	
	/// <summary>
	/// Raised by Stop whether or not an animation was playing.
	/// </summary>
	private void OnAnimationStopped() {
		if(AnimationStopped != null) AnimationStopped( this );
	}


	/// <summary>
	/// Animation start delay, in seconds, between 0 and infinite.
	/// </summary>
	public float startDelay;

	/// <summary>
	/// The length in seconds of the animation.
	/// </summary>
	public float animationTime = 0.5f;

	/// <summary>
	/// The animation wrap mode.
	/// </summary>
	public AnimationWrapMode wrapMode;

	/// <summary>
	/// The action on awake.
	/// </summary>
	public ActionOnAwake actionOnAwake;

	/// <summary>
	/// A BoundsObject that stores the GameObject's Renderer boundaries.
	/// </summary>
	public BoundsObjectPMGUI boundsObject;

	/// <summary>
	/// Animation progression can be based on game time or on real time.
	/// </summary>
	public AnimationContainersPMGUI.TimeMode timeMode;

	/// <summary>
	/// The animation data.
	/// </summary>
	public AnimationDataPMGUI[] animationData;

	/// <summary>
	/// List of animations done by this GameObject.
	/// </summary>
	private List<AnimationContainerPMGUI> animations = new List<AnimationContainerPMGUI>();

	/// <summary>
	/// Initial start values have been initialized.
	/// </summary>
	private bool startValuesInitialized;

	/// <summary>
	/// Transform.localPosition before animating.
	/// </summary>
	private Vector3 startLocalPosition;

	/// <summary>
	/// Transform.position before animating.
	/// </summary>
	private Vector3 startPosition;

	/// <summary>
	/// Transform.localScale before animating.
	/// </summary>
	private Vector3 startLocalScale;

	/// <summary>
	/// Transform.localEulerAngles before animating.
	/// </summary>
	private Vector3 startLocalRotation;

	/// <summary>
	/// Renderer.material.color before animating. Order will follow AnimationData array, null if undefined.
	/// </summary>
	private Color[] startColor;

	private float startTime;
	/// <summary>
	/// True only during PlayReverse, RewindReversed and SetLastFrameReversed. The Init methods read
	/// it to swap endpoints when the containers are built.
	/// </summary>
	private bool isReversed;

	/// <summary>
	/// Gets the current animation time.
	/// </summary>
	/// <value>The current time.</value>
	public float CurrentTime { get; private set; } 

	/// <summary>
	/// Gets or sets the speed.
	/// </summary>
	/// <value>The speed.</value>
	public float Speed { get; set; }

	/// <summary>
	/// Gets a value indicating whether this instance is playing.
	/// </summary>
	/// <value><c>true</c> if this instance is playing; otherwise, <c>false</c>.</value>
	public bool IsPlaying {get; private set;}

	public bool IsPaused {get; private set;}

	/// <summary>
	/// Gets a value indicating whether this instance is defined.
	/// </summary>
	/// <value><c>true</c> if this instance is defined; otherwise, <c>false</c>.</value>
	public bool IsDefined{ get { return animationData.Length > 0; } }

	/// <summary>
	/// Time.time follows Time.timeScale and stands still while it is zero;
	/// Time.realtimeSinceStartup does not. Unlisted modes fall through to real time.
	/// </summary>
	private float GameTime
	{
		get { 
			switch( timeMode )
			{
			case TimeMode.GameTime:
				return Time.time;
			default:
			case TimeMode.RealTime:
				return Time.realtimeSinceStartup;
			}
		}
	}

	/// <summary>
	/// Speed is reset to 1 here, so a value set before Awake is overwritten. Start values are
	/// captured before any awake action changes the transform, unless InitStartValues already ran.
	/// </summary>
	void Awake()
	{
		Speed = 1;

		if(!startValuesInitialized) InitStartValues();

		switch( actionOnAwake )
		{
		case ActionOnAwake.Play:
			Play();
			break;
		case ActionOnAwake.Rewind:
			Rewind();
			break;
		case ActionOnAwake.Hide:
			Hide();
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Initialize the start values for the animation. Will be saved.
	/// </summary>
	public void InitStartValues()
	{
		// The Current types and the compensated paths read these captured values, not the live
		// transform. Call this again if the resting transform changes.
		IsPlaying = false;

		startLocalPosition = transform.localPosition;
		startPosition = transform.position;

		startLocalScale = transform.localScale;
		startLocalRotation = transform.localRotation.eulerAngles;

		startValuesInitialized = true;
	}

	/// <summary>
	/// Plays the animation.
	/// </summary>
	public void Play()
	{
		Play (0);
	}

	/// <summary>
	/// Plays the animation at specified time.
	/// </summary>
	/// <param name="startTime">Start time.</param>
	public void Play(float startTime)
	{
		// Coroutines cannot start on an inactive GameObject, so the call returns without setting
		// IsPlaying.
		if(!gameObject.activeSelf) return;
		IsPlaying = true;
		// Containers are rebuilt on every play so they pick up the current isReversed flag and
		// animationData.
		InitAnimations();
		StartCoroutine(AnimationPlayer(startTime));
	}

	/// <summary>
	/// Plays the animation in reverse.
	/// </summary>
	public void PlayReverse()
	{
		PlayReverse (0);
	}
	
	/// <summary>
	/// Plays the animation in reverse at specified time.
	/// </summary>
	/// <param name="startTime">Start time.</param>
	public void PlayReverse(float startTime)
	{
		if(!gameObject.activeSelf) return;
		// The flag is cleared as soon as Play returns. This works because InitAnimations runs
		// synchronously and AnimationPlayer copies the flag before its first yield.
		isReversed = true;
		Play(startTime);
		isReversed = false;
	}

	public void Hide()
	{
		transform.localScale = Vector3.zero;
	}

	public void Rewind()
	{
		InitAnimations();
		SetAnimationTime( 0 );
		CurrentTime = 0;
	}
	
	public void RewindReversed()
	{
		isReversed = true;
		Rewind();
		isReversed = false;
	}
	
	/// <summary>
	/// This stops every coroutine on this component, not only the player. The transform stays
	/// wherever the last frame left it.
	/// </summary>
	public void Stop()
	{
		StopAllCoroutines();
		IsPlaying = false;
		OnAnimationStopped();
	}

	/// <summary>
	/// A time of exactly animationTime still takes the eased branch and gives the ease's end value.
	/// </summary>
	public void SetLastFrame()
	{
		InitAnimations();
		SetAnimationTime( animationTime );
		CurrentTime = animationTime;
	}
	
	public void SetLastFrameReversed()
	{
		isReversed = true;
		SetLastFrame();
		isReversed = false;
	}

	/// <summary>
	/// Corutine that runs the animation.
	/// </summary>
	/// <returns>The player.</returns>
	private IEnumerator AnimationPlayer(float startTime)
	{
		// Speed and direction are copied, so changes made while playing only affect the next Play.
		// PingPong flips this local copy.
		var speed = Speed;
		var reversed = isReversed;
		var startTimeCurrent = GameTime;

		// The delay is waited on the same clock as playback. It is then added to the base so
		// elapsed time excludes it.
		if(startDelay > 0)
		{
			while( GameTime - startTimeCurrent < startDelay )
			{
				yield return null;
			}
			startTimeCurrent += startDelay;
		}

		bool isOver = false;
		while( !isOver )
		{
			// Negative speed counts down from animationTime: with animationTime 0.5, speed -1 and
			// 0.2 s elapsed, CurrentTime is 0.3. The startTime offset is scaled by speed too, and
			// speed 0 leaves CurrentTime unchanged.
			if(speed > 0)
				CurrentTime = (startTime + GameTime - startTimeCurrent) * speed;
			else if(speed < 0)
				CurrentTime = animationTime + (startTime + GameTime - startTimeCurrent) * speed;
			
			// True once every container reports a time outside 0..animationTime, which includes
			// times below zero.
			isOver = SetAnimationTime( CurrentTime );
			
			yield return null;
			
			// Checked after the yield so the final snapped frame is shown before wrapping.
			// startTime is cleared so only the first cycle is offset.
			if(isOver)
			{
				startTime = 0;
				switch( wrapMode )
				{
				case AnimationWrapMode.Loop:
					startTimeCurrent = GameTime;
					// Loop rebuilds the containers with the direction captured at start, because
					// isReversed is already false by now.
					if(reversed) RewindReversed(); else Rewind();
					isOver = false;
					break;
				case AnimationWrapMode.PingPong:
					startTimeCurrent = GameTime;
					// Flipping the sign makes the next cycle count down from animationTime, or up
					// from zero, without rebuilding containers.
					speed = -speed;
					isOver = false;
					break;
				default:
					break;
				}
			}
		}

		// This is the time since the last cycle base, not clamped to animationTime.
		CurrentTime = GameTime - startTimeCurrent;
		IsPlaying = false;
		OnAnimationFinished();
	}

	/// <summary>
	/// Sets the animation to a specified time.
	/// </summary>
	/// <returns><c>True</c> if the animation is complete, otherwise <c>False</c>.</returns>
	/// <param name="targetTime">Target time.</param>
	public bool SetAnimationTime( float targetTime)
	{
		// An empty list returns true at once, so an animation with nothing in use ends after one
		// frame unless a wrap mode repeats it.
		bool finished = true;
		for(int i=0; i < animations.Count; i++)
		{
			bool hasAnimationFinished = animations[i].MoveTo( targetTime );
			
			// MoveTo returns true while a container is inside its range, so the result is true
			// only when none of them are.
			finished = finished && !hasAnimationFinished;
		}
		return finished;
	}

	private void InitAnimations()
	{
		// Each container writes a different transform property, so the build order does not change
		// the result.
		if(animations.Count != 0) animations.Clear();

		// Rotation animation
		AnimationContainerPMGUI rotation = InitRotation();
		if(rotation != null)
			animations.Add( rotation );

		// Scale animation
		AnimationContainerPMGUI scale = InitScaling();
		if(scale != null)
			animations.Add( scale );

		// Movement animation
		AnimationContainerPMGUI move = InitMovement();
		if(move != null)
			animations.Add( InitMovement() );
	}

	private AnimationContainerPMGUI InitMovement()
	{
		AnimationDataPMGUI moveData = GetDataOfType( AnimationDataPMGUI.AnimationType.Move );
		if(moveData != null)
		{
			Vector3 positionFrom;
			Vector3 positionTo;

			// A RelativeVector FROM needs the TO result as its base, so TO is computed first with
			// a zero base. Otherwise TO may be relative to FROM. When both are relative, TO is
			// positionTo itself.
			if(moveData.positionFromType == AnimationDataPMGUI.PositionType.RelativeVector)
			{
				// First determine TO position, does not use FROM as relative basis
				positionTo = InitPositionTo( moveData, Vector3.zero );

				// Then we can know the FROM position using the TO position
				positionFrom = InitPositionFrom(moveData, positionTo);
			}
			else
			{
				// First determine FROM position, does not use TO as relative basis
				positionFrom = InitPositionFrom( moveData, Vector3.zero );
				
				// Then we can know the TO position using the start position
				positionTo = InitPositionTo(moveData, positionFrom);


			}
			
			// Reversing swaps the endpoints at construction. The containers themselves always run
			// from start to end.
			if(isReversed)
				return new MoveAnimation( transform, positionTo, positionFrom, animationTime, moveData.ease );
			else
				return new MoveAnimation( transform, positionFrom, positionTo, animationTime, moveData.ease );
		}

		return null;
	}

	/// <summary>
	/// Determine the animation's initial position.
	/// </summary>
	/// <returns>The position from based on the animation type and start values.</returns>
	/// <param name="movementData">Movement data.</param>
	/// <param name="positionTo">Position to.</param>
	private Vector3 InitPositionFrom(AnimationDataPMGUI movementData, Vector3 positionTo)
	{
		return DeterminePosition ( // Determines from or to position based on type.
			// Position Type 
			movementData.positionFromType, 

			// Screen edge
			movementData.positionFromEdge, 

			// Bounds object
			boundsObject, 

			// Start position
			movementData.compensateLocalPosition ? startPosition : startLocalPosition, 

			// Position ( position that DeterminePosition returns)
			movementData.positionFrom, 

			// Relative position, used for RelativeVector type
			positionTo, 

			// Screen edge margin
			movementData.edgeMarginFrom,
			transform,
			movementData.compensateLocalPosition
		);
	}

	/// <summary>
	/// Determines the animation's destination position.
	/// </summary>
	/// <returns>The position to based on the animation type and start values.</returns>
	/// <param name="movementData"> Movement data.</param>
	/// <param name="positionFrom"> Position from.</param>
	private Vector3 InitPositionTo(AnimationDataPMGUI movementData, Vector3 positionFrom)
	{
		// In some special cases the transform.position will have to be used.
		Vector3 startPosition = movementData.compensateLocalPosition ? this.startPosition : startLocalPosition;

		// When both positions are ScreenEdgeInside or ScreenEdgeOutside.
		if(movementData.positionFromType == AnimationDataPMGUI.PositionType.ScreenEdgeInside || movementData.positionFromType == AnimationDataPMGUI.PositionType.ScreenEdgeOutside)
		{
			// Edge to edge: the TO edge is measured from the computed FROM point. When
			// compensating, FROM is already in parent-local space, so it is turned back into world
			// space first.
			if(movementData.positionToType == AnimationDataPMGUI.PositionType.ScreenEdgeInside || movementData.positionToType == AnimationDataPMGUI.PositionType.ScreenEdgeOutside)
			{
				if(movementData.compensateLocalPosition && transform.parent != null)
				{
					// We will need to perform this calculation again back and forth, from worldpoint to local point and vice versa, because the position has been determined earlier as the local position.
					startPosition = transform.parent.TransformPoint(positionFrom);
				}
				else
				{
					startPosition = positionFrom;
				}
			}
		}

		return DeterminePosition ( // Determines from or to position based on type.
			// Position Type 
			movementData.positionToType, 
			
			// Screen edge
			movementData.positionToEdge, 
			
			// Bounds object
			boundsObject, 
			
			// Start position
			startPosition, 
			
			// Position ( position that DeterminePosition returns)
			movementData.positionTo, 
			
			// Relative position, used for RelativeVector type
			positionFrom, 
			
			// Screen edge margin
			movementData.edgeMarginTo,
			transform,
			movementData.compensateLocalPosition
		);
	}

	private AnimationContainerPMGUI InitScaling()
	{
		AnimationDataPMGUI scaleData = GetDataOfType( AnimationDataPMGUI.AnimationType.Scale );
		if(scaleData != null)
		{
			Vector3 scaleFrom;
			Vector3 scaleTo;

			// This follows the same ordering rule as movement. A RelativeScale FROM is TO times
			// scaleFrom: TO (2,2,1) and scaleFrom (0.5,0.5,1) give (1,1,1). The first endpoint
			// uses a base of one, so a relative value there stays as given.
			if(scaleData.scaleFromType == AnimationDataPMGUI.ScaleType.RelativeScale)
			{
				// First determine TO position, does not use FROM as relative basis
				scaleTo = DetermineScale( scaleData.scaleToType, scaleData.scaleTo, Vector3.one );
				
				// Then we can know the FROM position using the TO position
				scaleFrom = DetermineScale(scaleData.scaleFromType, scaleData.scaleFrom, scaleTo);
			}
			else
			{
				// First determine FROM position, does not use TO as relative basis
				scaleFrom = DetermineScale( scaleData.scaleFromType, scaleData.scaleFrom, Vector3.one );
				
				// Then we can know the TO position using the start position
				scaleTo = DetermineScale(scaleData.scaleToType, scaleData.scaleTo, scaleFrom);
			
			}

			if(isReversed)
				return new ScaleAnimation( transform, scaleTo, scaleFrom, animationTime, scaleData.ease );
			else
				return new ScaleAnimation( transform, scaleFrom, scaleTo, animationTime, scaleData.ease );
		}
		
		return null;
	}

	private AnimationContainerPMGUI InitRotation()
	{
		AnimationDataPMGUI rotationData = GetDataOfType( AnimationDataPMGUI.AnimationType.Rotate );
		if(rotationData != null)
		{
			var rotationFrom = DetermineRotation(rotationData.rotationFromType, rotationData.rotationFrom );	// Initial rotation.
			
			var rotationTo = DetermineRotation(rotationData.rotationToType, rotationData.rotationTo );

			if(isReversed)
				return new RotationAnimation( transform, rotationTo, rotationFrom, animationTime, rotationData.ease );
			else
				return new RotationAnimation( transform, rotationFrom, rotationTo, animationTime, rotationData.ease );
		}
		return null;
	}

	/// <summary>
	/// Determines the scale.
	/// </summary>
	/// <returns>The scale determined based on type and starting values.</returns>
	/// <param name="scaleType">Scale type.</param>
	/// <param name="scaleValue">Position value.</param>
	/// <param name="relativeBase"> Relative position basis, only used in ScaleType.RelativeScale.</param>
	private Vector3 DetermineScale(AnimationDataPMGUI.ScaleType scaleType, Vector3 scaleValue, Vector3 relativeBase)
	{
		var scale = new Vector3(1,1,1);
		switch(scaleType)
		{
		case AnimationDataPMGUI.ScaleType.CurrentScale :
			scale = startLocalScale;
			break;
		case AnimationDataPMGUI.ScaleType.LocalScale :
			scale = scaleValue;
			break;
		case AnimationDataPMGUI.ScaleType.RelativeScale :
			scale = Vector3.Scale(relativeBase, scaleValue);
			break;
		default:
			break;
		}
		return scale;
	}

	

	private Vector3 DetermineRotation(AnimationDataPMGUI.RotationType rotationType, Vector3 rotationValue)
	{
		Vector3 rotation = Vector3.zero;
		switch( rotationType )
		{
		case AnimationDataPMGUI.RotationType.CurrentRotation :
			rotation = startLocalRotation;
			break;
		case AnimationDataPMGUI.RotationType.LocalRotation :
			rotation = rotationValue;
			break;
		default:
			break;
		}
		return rotation;
	}

	/// <summary>
	/// Determines the position.
	/// </summary>
	/// <returns>The position determined based on type and starting values.</returns>
	/// <param name="positionType">Position type.</param>
	/// <param name="screenEdge">Which screen edge animation should use, if using ScreenEdge postioning type.</param>
	/// <param name="startPosition">Start position for the animation.</param>
	/// <param name="positionValue">Position value are the current animation position's target.</param>
	/// <param name="relativeBase"> Relative position basis, only used in PositionType.RelativeVector.</param>
	/// <param name="screenEdgeMargin">Screen edge pixel margin.</param>
	private Vector3 DeterminePosition(AnimationDataPMGUI.PositionType positionType, PlacementManagerPMGUI.ScreenEdgePosition screenEdge, BoundsObjectPMGUI boundsObject, Vector3 startPosition, Vector3 positionValue, Vector3 relativeBase, Vector2 screenEdgeMargin, Transform transform, bool compensateLocalPosition)
	{
		Vector3 position = Vector3.zero;
		
		switch( positionType )
		{
		// This reads the captured local position field, not the startPosition argument, so
		// compensateLocalPosition has no effect here.
		case AnimationDataPMGUI.PositionType.CurrentPosition :
			position = startLocalPosition;
			break;

		case AnimationDataPMGUI.PositionType.LocalPosition :
			// The value goes through the placement manager's TransformPoint and then into
			// parent-local space, because the container writes localPosition.
			if(compensateLocalPosition && transform.parent != null)
			{
				// This is supposed to fix a bug where it would transform the local space taking into account the camera with wrong scale.
				position = PlacementManagerPMGUI.Instance.TransformPoint(positionValue);
				position = transform.parent.InverseTransformPoint(position);
			}
			else
			{
				position = positionValue;
			}
			break;
		
		case AnimationDataPMGUI.PositionType.ScreenEdgeInside :
			// boundsObject must be assigned for the edge types, since its Bounds is read directly.
			// When compensating, the result is converted into parent-local space.
			position = PlacementManagerPMGUI.Instance.GetScreenEdgePosition( screenEdge, transform, startPosition, boundsObject.Bounds, screenEdgeMargin, !compensateLocalPosition, true);
			if(compensateLocalPosition && transform.parent != null) position = transform.parent.InverseTransformPoint(position);
			break;
		case AnimationDataPMGUI.PositionType.ScreenEdgeOutside :
			position = PlacementManagerPMGUI.Instance.GetScreenEdgePosition( screenEdge, transform, startPosition, boundsObject.Bounds, screenEdgeMargin, !compensateLocalPosition, false);
			if(compensateLocalPosition && transform.parent != null) position = transform.parent.InverseTransformPoint(position);
			break;

		case AnimationDataPMGUI.PositionType.RelativeVector :
			position = relativeBase + positionValue;
			break;
		
		default:
			break;
			
		}
		return position;
	}
	
	/// <summary>
	/// Gets the position of type ScaleTo from AnimationData. (Public method used for tests only.)
	/// </summary>
	/// <returns>The position to.</returns>
	public Vector3 GetScaleTo()
	{
		// Scale data must be in use. Otherwise GetDataOfType returns null and reading scaleTo
		// throws.
		var animationData = GetDataOfType( AnimationDataPMGUI.AnimationType.Scale );

		return animationData.scaleTo;
	}

	/// <summary>
	/// Gets a AnimationData of type <see cref="AnimationType"/>.
	/// </summary>
	/// <returns>The AnimationData object specified.</returns>
	/// <param name="animationType">AnimationType of the data to retrieve.</param>
	public AnimationDataPMGUI GetDataOfType( AnimationDataPMGUI.AnimationType animationType )
	{
		// Unused types give null, which the Init methods treat as no container.
		if( IsTypeDefined( animationType ) )
		{
			return animationData[(int)animationType];
		}
		else
		{
			return null;
		}

	}

	/// <summary>
	/// Determines whether a AnimationData of type <see cref="AnimationType"/> is used by the animation.
	/// </summary>
	/// <returns><c>True</c> if is used, <c>False</c> if the data is not defined.</returns>
	/// <param name="animationType">AnimationType of the data to look for.</param>
	public bool IsTypeDefined(AnimationDataPMGUI.AnimationType animationType)
	{
		// This indexes by enum value, so animationData needs at least three entries in
		// AnimationType order, or this throws IndexOutOfRangeException.
		return animationData[(int)animationType].isUsed;
	}

}
