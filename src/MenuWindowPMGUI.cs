using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Window that opens and closes through its own animation and its MenuElementPMGUI children's. It
/// tracks progress in CurrentMenuState and registers with MenuManagerPMGUI in Start.
/// </summary>
public class MenuWindowPMGUI : MenuElementPMGUI
{
	[Serializable]
	public class WindowPlacementData
	{
		/// <summary>
		/// Defines where the window should appear by default.
		/// </summary>
		/// <remarks>
		/// Use <see cref="defaultOffscreenMargin"/> to change the margin between edge and window.
		/// </remarks>
		public PlacementManagerPMGUI.ScreenEdgePosition defaultOffscreenPosition = PlacementManagerPMGUI.ScreenEdgePosition.Bottom;

		/// <summary>
		/// Margin of the window to the screen edge if the window is not visible. Depends on <see cref="defaultOffscreenPosition"/>.
		/// </summary>
		public Vector2 defaultOffscreenMargin;

		/// <summary>
		/// Use local position instead of world position. If true, the <see cref="MenuWindowPMGUI"/> will be placed at (0,0) initially. Otherwise the placement will be relative to the current window position.
		/// </summary>
		public bool useLocalPosition = true;
	}

	/// <summary>
	/// Mode on how to animate multiple children.
	/// </summary>
	public enum MenuAnimationMode
	{
		/// <summary>
		/// The children are animated sequential. On opening animates main first, then children. On closing animates children first, then main.
		/// </summary>
		ChildrenSequential,
		/// <summary>
		/// The children are animated simultaneous. On closing animates children and main at the same time.
		/// </summary>
		ChildrenSimultaneous,
		/// <summary>
		/// The children are animated sequential after main on opening only. On closing only main is animated.
		/// </summary>
		ChildrenSequentialOnlyEnable,
		/// <summary>
		/// The children are animated simultaneous with main on opening only. On closing only main is animated.
		/// </summary>
		ChildrenSimultaneousOnlyEnable
	}

	/// <summary>
	/// State the menu currently is in.
	/// </summary>
	public enum MenuState
	{
		/// <summary>
		/// The menu is not visible.
		/// </summary>
		Closed,
		/// <summary>
		/// The menu is fully visible.
		/// </summary>
		Open,
		/// <summary>
		/// The menu is currently closing.
		/// </summary>
		Closing,
		/// <summary>
		/// The menu is currently opening.
		/// </summary>
		Opening
	}

	/// <summary>
	/// Placement data for when the menu is not visible.
	/// </summary>
	public WindowPlacementData defaultPlacementData;

	/// <summary>
	/// The mode in which animation of multiple children should be performed.
	/// </summary>
	public MenuAnimationMode animationMode;

    /// <summary>
    /// Is this menu opened on game start?
    /// </summary>
    public bool isDefault;

    /// <summary>
    /// Z-Position of this GUI window.
    /// </summary>
    public float guiZPosition;

    /// <summary>
    /// Is this window currently animating it's open/close state?
    /// </summary>
    public bool IsAnimating
    {
    	get;
        private set;
    }

    /// <summary>
    /// Checks if this window is animating the movement position.
    /// </summary>
    public bool IsAnimationMovementDefined
    {
    	get
    	{
    		return IsAnimationPlayable && gameObjectAnimation.IsTypeDefined(AnimationDataPMGUI.AnimationType.Move);
    	}
    }

    /// <summary>
    /// Current state of the menu.
    /// </summary>
    public MenuState CurrentMenuState
    {
    	get;
    	private set;
    }

    private Vector3 offscreenPosition;
    
    /// <summary>
    /// Where the window is positioned when fully visible.
    /// </summary>
    private Vector3 destinationPosition;

    private bool isOffscreen;

    /// <summary>
    /// If <code>true</code>, will not allow touches while the menu is animating.
    /// </summary>
    public bool isLockingMenu = true;

    private Camera cameraGUI;

    private List<MenuElementPMGUI> childElements = new List<MenuElementPMGUI>();
    private int childAnimationCounter;

    private bool isAnimatingMain;

    private bool isAnimatingChildren;

    private bool canAnimateChildren;

    protected override void Awake()
    {
    	// base.Awake resolves gameObjectAnimation before IsAnimationPlayable is checked. SetDepth
    	// runs before SetupAnimation so the z copied into the move target is the final depth.
    	base.Awake();
    	SetDepth();
    	ResetPlacementEnabled();
    	SetupAnimation();
    	InitChildElements();

    	BoxCollider collider = GetComponent<BoxCollider>();
    	if (collider != null)
    	{
    		// The collider covers the whole screen in world units. For example, orthographicSize 5
    		// at 1920x1080 gives about 17.78 x 10.
    		collider.size = PlacementManagerPMGUI.Instance.ScreenWorldSize;
    	}
    	UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneWasLoaded;
    }

    void Start()
    {
    	// Windows start hidden. Registration then opens the window without animation if it is the
    	// default.
    	SetDisabledPlacement();
    	MenuManagerPMGUI.Instance.RegisterElement(this);
    }

    void OnDestroy()
    {
    	UnityEngine.SceneManagement.SceneManager.sceneLoaded -= SceneWasLoaded;
    	MenuManagerPMGUI.Instance.RemoveElement(this);
    }

    void SceneWasLoaded(Scene scene, LoadSceneMode sceneMode)
    {
    	// A window that is open when a scene loads runs its opening animation again.
    	if (CurrentMenuState == MenuState.Open)
    	{
    		Open();
    	}
    }

    private void SetupAnimation()
    {
    	if (IsAnimationPlayable)
    	{
    		gameObjectAnimation.InitStartValues();
    		var moveData = gameObjectAnimation.GetDataOfType(AnimationDataPMGUI.AnimationType.Move);
    		if (moveData != null
    			&& moveData.positionToType == AnimationDataPMGUI.PositionType.LocalPosition)
    		{
    			// A local move target takes the window's current local z, optionally made relative
    			// to the camera's local z, so the move keeps the window's depth.
    			float z = transform.localPosition.z;
    			if (moveData.compensateLocalPosition)
    			{
    				z -= PlacementManagerPMGUI.Instance.Cam.transform.localPosition.z;
    			}
    			moveData.positionTo.z = z;
    		}
    	}
    }

    private void SetDepth()
    {
    	Vector3 position = transform.position;
    	// The camera z is added and then subtracted, so the net result is z = guiZPosition. For
    	// example, camera -10 and guiZPosition 5 give -10 + (5 + 10) = 5.
    	position.z = PlacementManagerPMGUI.Instance.Cam.transform.position.z;
    	position.z += guiZPosition - PlacementManagerPMGUI.Instance.Cam.transform.position.z;
    	transform.position = position;
    }

    private void InitChildElements()
    {
    	childElements.AddRange(GetComponentsInChildren<MenuElementPMGUI>());
    	// GetComponentsInChildren includes this object's own component. It is removed so the
    	// window is not treated as its own child.
    	childElements.Remove(this);

    	// True if at least one child has a playable animation. This is computed once in Awake.
    	canAnimateChildren = false;
    	for (int i = 0; i < childElements.Count; i++)
    	{
    		if (childElements[i].IsAnimationPlayable)
    		{
    			canAnimateChildren = true;
    			break;
    		}
    	}
    }

    private event Action ChildrenAnimationsFinished;

    private void PlayChildrenAnimations(bool isReversed)
    {
    	// The counter restarts for every run. HandleChildAnimation compares it with the number of
    	// playable children.
    	childAnimationCounter = 0;
    	for (int i = 0; i < childElements.Count; ++i)
    	{
    		if (childElements[i].IsAnimationPlayable)
    		{
    			isAnimatingChildren = true;
    			// Each handler unsubscribes itself when that child finishes. StopChildrenAnimation
    			// removes any that remain.
    			childElements[i].gameObjectAnimation.AnimationFinished += HandleChildAnimation;
				if(isReversed)
				{
	    			childElements[i].gameObjectAnimation.PlayReverse();
				}
				else
				{
	    			childElements[i].gameObjectAnimation.Play();
				}
    		}
    	}
    }

    private void StopChildrenAnimation()
    {
    	for (int i = 0; i < childElements.Count; ++i)
    	{
    		if (childElements[i].IsAnimationPlayable)
    		{
    			childElements[i].gameObjectAnimation.AnimationFinished -= HandleChildAnimation;
    			childElements[i].gameObjectAnimation.Stop();
    		}
    	}
    	isAnimatingChildren = false;
    	childAnimationCounter = 0;
    }

    private void RewindChildrenAnimation(bool isReversed)
    {
        for (int i = 0; i < childElements.Count; ++i)
        {
            if (childElements[i].IsAnimationPlayable)
            {
				if(isReversed)
				{
		            childElements[i].gameObjectAnimation.RewindReversed();
				}
				else
				{
		            childElements[i].gameObjectAnimation.Rewind();
				}
            }
        }
    }

    private void HandleChildAnimation(GameObjectAnimationPMGUI obj)
    {
    	obj.AnimationFinished -= HandleChildAnimation;
    	childAnimationCounter++;
    	// Playable children are recounted on every callback, so the count must not change mid-run
    	// or the finish event fires early or never.
    	int playableChildren = 0;
    	for (int i = 0; i < childElements.Count; ++i)
    	{
    		if (childElements[i].IsAnimationPlayable)
    		{
    			playableChildren++;
    		}
    	}
    	// Only the last child to finish raises ChildrenAnimationsFinished.
    	if (childAnimationCounter == playableChildren)
    	{
    		isAnimatingChildren = false;
    		OnChildrenAnimationsFinished();
    	}
    }

    /// <summary>
    /// Opens this window.
    /// </summary>
    public void Open()
    {
        // window has no animation, just switch state without animation
    	if (!canAnimateChildren && !IsAnimationPlayable)
    	{
    		OpenImmediate();
    		return;
    	}

        // without movement animation, place the window in view right away
		if (!IsAnimationMovementDefined)
		{
			ResetPlacementEnabled();
		}

        // cancel any other animation
		StopCurrentAnimation();

    	OnStartOpening();

    	if (IsAnimationPlayable)
    	{
    		// The touch lock is taken before playing and released in OpenAnimationFinished.
    		IsAnimating = true;
    		SetAnimationTouchDetectionState(false);
    		isAnimatingMain = true;
    		gameObjectAnimation.AnimationFinished += HandleMainOpeningAnimationFinished;
    		gameObjectAnimation.Play();
    	}
    	if (canAnimateChildren)
    	{
    		if (animationMode == MenuAnimationMode.ChildrenSimultaneous || animationMode == MenuAnimationMode.ChildrenSimultaneousOnlyEnable)
    		{
    			// In simultaneous modes, children start together with the main animation. The
    			// touch lock is only taken here if the main animation is not already holding it.
    			if (!isAnimatingMain)
				{
    				IsAnimating = true;
    				SetAnimationTouchDetectionState(false);
				}
                ChildrenAnimationsFinished += HandleChildrenOpenAnimationFinished;
                PlayChildrenAnimations(false);
    		}
            else if (animationMode == MenuAnimationMode.ChildrenSequential || animationMode == MenuAnimationMode.ChildrenSequentialOnlyEnable)
			{
				// In sequential modes, children are rewound and wait for the main animation to
				// finish. Without a main animation they start at once.
				RewindChildrenAnimation(false);
				if (!IsAnimationPlayable)
				{
					IsAnimating = true;
					SetAnimationTouchDetectionState(false);
					ChildrenAnimationsFinished += HandleChildrenOpenAnimationFinished;
					PlayChildrenAnimations(false);
				}
			}
    	}
    }

    void HandleChildrenOpenAnimationFinished()
    {
    	ChildrenAnimationsFinished -= HandleChildrenOpenAnimationFinished;
    	isAnimatingChildren = false;
        Debug.Log("ANIMATING CHILDREN DONE " + isAnimatingMain);

    	// Open completes only when both parts are done. Whichever finishes last calls
    	// OpenAnimationFinished.
    	if (!isAnimatingMain)
    	{
	    	OpenAnimationFinished();
    	}
    }

    void HandleMainOpeningAnimationFinished(GameObjectAnimationPMGUI obj)
    {
    	gameObjectAnimation.AnimationFinished -= HandleMainOpeningAnimationFinished;
    	isAnimatingMain = false;

    	if (canAnimateChildren)
    	{
    		// In sequential modes, the main animation finishing starts the children, and the
    		// window becomes Open only after they end.
    		if (animationMode == MenuAnimationMode.ChildrenSequential || animationMode == MenuAnimationMode.ChildrenSequentialOnlyEnable)
    		{
    			ChildrenAnimationsFinished += HandleChildrenOpenAnimationFinished;
    			PlayChildrenAnimations(false);
    		}
    		else if (!isAnimatingChildren)
			{
		    	// In simultaneous modes, if children are still running, their handler completes
		    	// the open instead.
		    	OpenAnimationFinished();
			}
    	}
    	else
    	{
    		OpenAnimationFinished();
    	}
    }

    void OpenAnimationFinished()
    {
    	SetAnimationTouchDetectionState(true);
    	IsAnimating = false;
		OnFinishedOpening();
    }

    /// <summary>
    /// Opens the menu. Doesn't use animations, only enables the window immediately.
    /// </summary>
    public void OpenImmediate()
    {
    	StopCurrentAnimation();
    	OnStartOpening();
    	// With a move animation, its last frame puts the window in view. Otherwise the window is
    	// centred on the camera.
    	if (IsAnimationMovementDefined)
    	{
	    	gameObjectAnimation.SetLastFrame();
		}
		else
    	{
			ResetPlacementEnabled();
        }
        OnFinishedOpening();
    }

    /// <summary>
    /// Closes the menu.
    /// </summary>
    public void Close()
    {
        // menu has no close animation, just switch state without animation
    	if (!canAnimateChildren && !IsAnimationPlayable)
    	{
    		CloseImmediate();
    		return;
    	}

        // cancel any other animation
		StopCurrentAnimation();

    	OnStartClosing();

		if (canAnimateChildren)
		{
			// Children play reversed on close only in ChildrenSequential and ChildrenSimultaneous.
			// The OnlyEnable modes close with the main animation alone.
			if (animationMode == MenuAnimationMode.ChildrenSequential || animationMode == MenuAnimationMode.ChildrenSimultaneous)
    		{
				IsAnimating = true;
				SetAnimationTouchDetectionState(false);
				isAnimatingChildren = true;
			    ChildrenAnimationsFinished += HandleChildrenAnimationsFinished;
			    PlayChildrenAnimations(true);
    		}
		}

		// The main reverse starts now, except in ChildrenSequential with animated children, where
		// HandleChildrenAnimationsFinished starts it after the children end.
		if (!canAnimateChildren
			|| animationMode == MenuAnimationMode.ChildrenSimultaneous
			|| animationMode == MenuAnimationMode.ChildrenSimultaneousOnlyEnable
			|| animationMode == MenuAnimationMode.ChildrenSequentialOnlyEnable)
		{
			if (IsAnimationPlayable)
			{
				if (!isAnimatingChildren)
				{
					IsAnimating = true;
					SetAnimationTouchDetectionState(false);
				}

				isAnimatingMain = true;
	    		gameObjectAnimation.AnimationFinished += HandleMainAnimationCloseFinished;
	    		gameObjectAnimation.PlayReverse();
			}
			else if (!isAnimatingChildren)
			{
				// There is no main animation and no running children, so the close finishes
				// immediately.
				CloseAnimationFinished();
			}
		}
    }

    void HandleChildrenAnimationsFinished()
    {
    	ChildrenAnimationsFinished -= HandleChildrenAnimationsFinished;
    	isAnimatingChildren = false;
    	if (animationMode == MenuAnimationMode.ChildrenSequential)
    	{
	    	if (IsAnimationPlayable)
	    	{
		    	isAnimatingMain = true;
		    	gameObjectAnimation.AnimationFinished += HandleMainAnimationCloseFinished;
		    	gameObjectAnimation.PlayReverse();
	    	}
	    	else
	    	{
				// With no main animation in sequential mode, the window is placed off-screen
				// directly once the children are done.
				CloseImmediate();
				CloseAnimationFinished();
	    	}
    	}
    	else if (!isAnimatingMain)
		{
	    	CloseAnimationFinished();
		}
    }

    void HandleMainAnimationCloseFinished(GameObjectAnimationPMGUI obj)
    {
    	gameObjectAnimation.AnimationFinished -= HandleMainAnimationCloseFinished;
    	isAnimatingMain = false;

    	if (!isAnimatingChildren)
    	{
    		CloseAnimationFinished();
    	}
    }

	void CloseAnimationFinished()
	{
		// if there is no movement animation, the window is moved to the screen edge defined by defaultOffscreenPosition
		if (!IsAnimationMovementDefined)
		{
			ResetPlacementDisabled();
		}
		SetAnimationTouchDetectionState(true);
    	IsAnimating = false;
		OnFinishedClosing();
	}

    private void StopCurrentAnimation()
    {
    	// Only acts while IsAnimating. An interrupted open or close is marked finished (Open or
    	// Closed) and its event is raised without moving the window.
    	if (IsAnimating)
    	{
    		StopChildrenAnimation();
    		if (isAnimatingMain)
    		{
    			gameObjectAnimation.Stop();
    		}
    		// Either children handler may be subscribed, so both are removed.
    		ChildrenAnimationsFinished -= HandleChildrenOpenAnimationFinished;
    		ChildrenAnimationsFinished -= HandleChildrenAnimationsFinished;
			IsAnimating = false;
    		isAnimatingMain = false;
			SetAnimationTouchDetectionState(true);
    		if (CurrentMenuState == MenuState.Opening)
    		{
    			gameObjectAnimation.AnimationFinished -= HandleMainOpeningAnimationFinished;
    			OnFinishedOpening();
    		}
    		else if (CurrentMenuState == MenuState.Closing)
    		{
    			gameObjectAnimation.AnimationFinished -= HandleMainAnimationCloseFinished;
    			OnFinishedClosing();
    		}
    	}
    }

    /// <summary>
    /// Closes the menu. Doesn't use animations, only disables the window immediately.
    /// </summary>
    public void CloseImmediate()
    {
    	StopCurrentAnimation();
    	OnStartClosing();
        SetDisabledPlacement();
        OnFinishedClosing();
    }

    /// <summary>
    /// Resets the placement of the window to be fully visible.
    /// </summary>
    private void ResetPlacementEnabled()
    {
    	Vector3 position = PlacementManagerPMGUI.Instance.Cam.transform.position;
    	// x and y come from the camera so the window is centred in view. The window keeps its own
    	// depth.
    	position.z = transform.position.z;
    	transform.position = position;
    }

    /// <summary>
    /// Sets the placement of menu windows to be not visible without animation.
    /// </summary>
    private void SetDisabledPlacement()
    {
    	// With a move animation, rewinding to its start hides the window. Otherwise the window
    	// goes to the default off-screen edge.
    	if (IsAnimationMovementDefined)
		{
	    	gameObjectAnimation.Rewind();
		}
		else
    	{
	        ResetPlacementDisabled();
        }
    }

    /// <summary>
    /// Sets the placement of menu windows to be not visible.
    /// </summary>
    public void ResetPlacementDisabled()
    {
        // This requires a Collider on this GameObject, whose bounds size the offset. insideScreen
        // false puts the window beyond the edge by half its size plus the margin.
        Vector3 position = PlacementManagerPMGUI.Instance.GetScreenEdgePosition(defaultPlacementData.defaultOffscreenPosition, transform, transform.localPosition, GetComponent<Collider>().bounds, defaultPlacementData.defaultOffscreenMargin, defaultPlacementData.useLocalPosition, false);
        transform.localPosition = position;
    }

    /// <summary>
    /// Sets the animation touch detection state if is locking the menu and only if the animation touch detection state is different
    /// </summary>
    /// <param name="state">If set to <c>true</c> touch detection is active. Otherwise is disabled</param>
    private void SetAnimationTouchDetectionState(bool state)
    {
    	// Touches are blocked only for locking windows, and only when a DragObserverPMGUI exists.
    	if (isLockingMenu && DragObserverPMGUI.Instance != null)
    	{
    		DragObserverPMGUI.Instance.BlockTouches = !state;
    	}
    }

    private void OnStartClosing()
	{
		// The state is set before the event is raised, so handlers see the new state. The same
		// applies to the three methods below.
		CurrentMenuState = MenuState.Closing;
		if (MenuManagerPMGUI.Instance != null)
		{
			MenuManagerPMGUI.Instance.OnMenuClose(this);
		}
	}

	private void OnStartOpening()
	{
		CurrentMenuState = MenuState.Opening;
		if (MenuManagerPMGUI.Instance != null)
		{
			MenuManagerPMGUI.Instance.OnMenuOpen(this);
		}
	}

    private void OnFinishedClosing()
	{
		CurrentMenuState = MenuState.Closed;
		if (MenuManagerPMGUI.Instance != null)
		{
			MenuManagerPMGUI.Instance.OnMenuClosed(this);
		}
	}

	private void OnFinishedOpening()
	{
		CurrentMenuState = MenuState.Open;
		if (MenuManagerPMGUI.Instance != null)
		{
			MenuManagerPMGUI.Instance.OnMenuOpened(this);
		}
	}

	void OnChildrenAnimationsFinished()
	{
		if (ChildrenAnimationsFinished != null)
		{
			ChildrenAnimationsFinished();
		}
	}
}
