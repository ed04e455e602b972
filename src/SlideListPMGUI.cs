/*
 * Scrolls a row or column of ListElementPMGUI objects along one axis in response to drag events
 * from ObserverColliderPMGUI components. Elements sit under a generated Parent transform: a drag
 * shifts desiredPosition, each frame the parent eases toward it, and on release the target snaps
 * to a page or is clamped to the range, depending on snapMode. Awake must run before AddElement
 * because it creates the parent and the axis and direction integers, while the drag handlers and
 * blocking colliders are set up in Start. Events report the start of a move, the focused index,
 * added elements, clearing and changes of the visible area.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(ObserverColliderPMGUI))]
public class SlideListPMGUI : MonoBehaviour
{
    public enum SlideMode
    {
        Together
    }

    public enum SnapMode
    {
        None,
        /// <summary>
        /// CurrentPage places each element one visible length apart and snaps releases to whole
        /// pages; ListBounds packs elements by their sizes and only clamps the ends.
        /// </summary>
        CurrentPage,
        ListBounds
    }

    public AlignmentPMGUI alignment;
    public DirectionPMGUI direction;

    public SlideListPMGUI.SlideMode slideMode;
    public SlideListPMGUI.SnapMode snapMode = SlideListPMGUI.SnapMode.CurrentPage;

    /// <summary>
    /// Size of the window the list shows, in x and y; in CurrentPage mode it is also the page
    /// length.
    /// </summary>
    public Vector2 visibleArea = new Vector2(175f, 118f);
    public bool matchColliderToVisibleArea = true;
    public bool createBlockingColliders = true;
    public float elementMargin = 1f;

    public float depthElementOffset = -0.2f;

    // List of all elements
    public List<ListElementPMGUI> elements = new List<ListElementPMGUI>();

    /// <summary>
    /// Set by SetMovementBlock; while false, all drag events are ignored.
    /// </summary>
    private bool hasEnoughElementsForMovement = true;

    // For easier manipulation we'll use intenger values of the enums
    private int intAlignment;
    /// <summary>
    /// Sign of the layout direction along the axis; vertical lists negate the enum value.
    /// </summary>
    private int intDirection;

    // Observer collider
    private ObserverColliderPMGUI observerCollider;

    // Slider's box collider
    private BoxCollider boxCollider;

    // Colliders that prevent sliding when reached first or last element
    private BoxCollider[] blockingColliders;

    // The parent of all list elements
    public Transform parent;
    /// <summary>
    /// Lerp rate per second of real time.
    /// </summary>
    private float slideSpeedBase = 10f;
    private float slideSpeed;

    private Vector3 desiredPosition;
    private Vector3 currentPosition;

    // How much we moved our finger in a frame / how much time passed
    private Vector3 offset;
    private float fingerVelocity;
    /// <summary>
    /// Finger speed in units per second above which a release jumps one page from where the drag
    /// began instead of snapping to the nearest page.
    /// </summary>
    private float changeFingerVelocity = 30f;

    // The distance offset we have done since we started moving
    private float fingerDistance;
    private int startingFocusedElement;

    // Values for time counting
    private float previousRealTime;
    private float realTime;

    // Minimum and maximum position of our slider
    private float sliderPositionMin;
    /// <summary>
    /// Allowed range of the parent's position on the active axis, recomputed each time an element
    /// is added.
    /// </summary>
    private float sliderPositionMax;

    // Are we triggering an event to slide the list?
    private bool isMoving;

    // Are we to block the movement of the whole list?
    private bool blockMoving;

    public Vector2 VisibleArea
    {
        get
        {
            return this.visibleArea;
        }
        set
        {
            // Assigning the current value again does nothing and raises no event.
            if (this.visibleArea != value)
            {
                this.visibleArea = value;

                if (this.matchColliderToVisibleArea) { this.SetBoxCollider(); }
                // Blockers only exist after Start; ListManagerPMGUI can set the area earlier, in
                // which case they are sized when they are created.
                if (this.createBlockingColliders && this.blockingColliders != null) { this.SetBlockers(); }

                this.OnListVisibleAreaChanged(this.visibleArea);
            }
        }
    }

    public BoxCollider BoxCol
    {
        get
        {
            if (this.boxCollider == null)
            {
                // RequireComponent makes sure a BoxCollider exists on this object.
                this.boxCollider = (BoxCollider)this.GetComponent<Collider>();
            }
            return this.boxCollider;
        }
    }

    protected void Awake()
    {
        if (this.matchColliderToVisibleArea)
        {
            this.SetBoxCollider();
        }

        this.CreateParent();
        this.SetIntEnums();

        this.blockMoving = false;
    }

    private void Start()
    {
        this.SetupColliders();

        if (this.createBlockingColliders)
        {
            this.CreateBlockingColliders();
        }

        // Reports the initially focused element to listeners.
        this.OnFocusChange();
    }

    private void Update()
    {
        this.MoveList();
    }

    private void OnDrawGizmos()
    {
        // Draw a rectangle which is a representation of this list's visible area
        // Doesn't take into account positioning of the slider group, but it isn't crucial in this model
        UtilPMGUI.DrawRect(
            new Rect(base.transform.position.x - (this.visibleArea.x / 2), base.transform.position.y - (this.visibleArea.y / 2), this.visibleArea.x, this.visibleArea.y),
            Color.green, base.transform.position.z);
    }

    private void HandleObserverColliderBeginMove(ObserverTouchPMGUI touch)
    {
        if (this.blockMoving)
        {
            return;
        }

        if (!this.hasEnoughElementsForMovement)
        {
            return;
        }

        // Starts the timing used for finger velocity in the Moving events that follow.
        this.previousRealTime = Time.realtimeSinceStartup;

        this.isMoving = true;
        // Remembers the page under the finger at touch start; fast flicks on release are measured
        // from it.
        this.startingFocusedElement = this.CalculateCurrentElement();

        this.OnBeginMove();
    }

    private void HandleObserverColliderMoving(ObserverTouchPMGUI touch)
    {
        if (this.blockMoving)
        {
            return;
        }

        if (!this.hasEnoughElementsForMovement)
        {
            return;
        }

        this.offset = Vector3.zero;
        // Only the component along the list's axis is kept, so a drag cannot move the list
        // sideways.
        this.offset[this.intAlignment] = touch.deltaWorldPosition[this.intAlignment];

        this.desiredPosition += this.offset;

        // Velocity in world units per real second since the previous event; example: 3 units in
        // 0.05 s gives 60, above the flick threshold of 30.
        this.fingerVelocity = this.offset[this.intAlignment] / (Time.realtimeSinceStartup - this.previousRealTime);

        this.fingerDistance += this.offset[this.intAlignment];

        this.previousRealTime = Time.realtimeSinceStartup;
    }

    private void HandleObserverColliderEndMove(ObserverTouchPMGUI touch)
    {
        if (this.blockMoving)
        {
            return;
        }

        if (!this.hasEnoughElementsForMovement)
        {
            return;
        }

        // Snapping changes only desiredPosition; the following frames ease the parent there.
        this.SnapList();
        this.isMoving = false;
        this.fingerDistance = 0f;
    }

    private void MoveList()
    {
        // First apply the effect that will make the movement smoother
        this.ApplyPositionLerp();

        // And then actually move the list
        this.MoveElements();
    }

    private void MoveElements()
    {
        switch (this.slideMode)
        {
            case SlideListPMGUI.SlideMode.Together:
                this.MoveListTogether();
                break;
        }
    }

    private void SnapList()
    {
        switch (this.snapMode)
        {
            case SlideListPMGUI.SnapMode.CurrentPage:
                this.ClampPositionToPage();
                break;

            case SlideListPMGUI.SnapMode.ListBounds:
                this.ClampPositionToBounds();
                break;
        }
    }

    private void ApplyPositionLerp()
    {
        this.CalculateMovementSpeed();

        // Check if we've reached our desired position
        float positionOffset = Mathf.Abs (this.parent.localPosition[this.intAlignment] - this.desiredPosition[this.intAlignment]);

        if (positionOffset > 0.05f)
        {
            // The factor is the real seconds since the last frame times slideSpeed; at 60 fps with
            // speed 10 the parent covers about a sixth of the remaining gap per frame, whatever
            // Time.timeScale is.
            this.currentPosition = Vector3.Lerp (this.parent.localPosition, this.desiredPosition, (Time.realtimeSinceStartup - this.realTime) * this.slideSpeed);
        }
        else if (!this.isMoving)
        {
            // Within 0.05 units and with no finger down, the list jumps to the exact target.
            this.currentPosition = this.desiredPosition;
        }

        // If we're not trying to move the element (touching) and we're trying to move it a bit, show the event
        if (!this.isMoving && positionOffset < 2f && positionOffset > 0.05f)
        {
            // Fires on every frame of the final approach, so listeners can receive the same index
            // several times.
            this.OnFocusChange();
        }

        // Timestamp for the next frame's lerp factor.
        this.realTime = Time.realtimeSinceStartup;
    }

    private void MoveListTogether()
    {
        if (this.parent.localPosition != this.currentPosition)
        {
            this.parent.localPosition = this.currentPosition;
        }
    }

    private void CalculateMovementSpeed()
    {
        float positionOutOfBounds = this.PositionOutOfBoundsDistance(this.desiredPosition);
        this.slideSpeed = this.slideSpeedBase;
    }

    private float PositionOutOfBoundsDistance(Vector3 position)
    {
        // Distance outside [sliderPositionMin, sliderPositionMax] on the axis, or zero when
        // inside.
        if (position[this.intAlignment] < this.sliderPositionMin)
        {
            return Mathf.Abs(this.sliderPositionMin - position[this.intAlignment]);
        }
        else if (position[this.intAlignment] > this.sliderPositionMax)
        {
            return Mathf.Abs(this.sliderPositionMax - position[this.intAlignment]);
        }

        return 0f;
    }

    /// <summary>
    /// Returns true when the target lay outside the range and was moved to the nearer end.
    /// </summary>
    private bool ClampPositionToBounds()
    {
        if (this.desiredPosition[this.intAlignment] < this.sliderPositionMin)
        {
            this.desiredPosition[this.intAlignment] = this.sliderPositionMin;

            return true;
        }
        else if (this.desiredPosition[this.intAlignment] > this.sliderPositionMax)
        {
            this.desiredPosition[this.intAlignment] = this.sliderPositionMax;

            return true;
        }

        return false;
    }

    private void ClampPositionToPage()
    {
        // An overshoot past either end is clamped and takes precedence over page snapping.
        bool clampedToBounds = this.ClampPositionToBounds();

        if (!clampedToBounds)
        {
            // Nearest page to the release point, as a signed index.
            int clampedElement = this.CalculateCurrentElement();

            // Quick moves list pages change
            if (Mathf.Abs(this.fingerVelocity) > this.changeFingerVelocity)
            {
                // A fast flick moves exactly one page from the page at touch start, in the flick's
                // direction, however far the finger went.
                clampedElement = this.startingFocusedElement + (int)Mathf.Sign (this.fingerVelocity);

                // The sign factor turns the signed index non-negative for clamping to [0, Count-1]
                // and back again; example: with intDirection 1 the factor is -1, so -5 with 4
                // elements becomes 5, clamps to 3 and returns as -3.
                int cergasnoUnityjeSranje = (int)Mathf.Sign((float)-this.intDirection);
                clampedElement = Mathf.Clamp(clampedElement * cergasnoUnityjeSranje, 0, this.elements.Count - 1) * cergasnoUnityjeSranje;
            }

            // Page index times page length gives the parent position.
            this.desiredPosition[this.intAlignment] = clampedElement * this.visibleArea[this.intAlignment];
        }
    }


    private void SetMovementBounds(float lastElementPosition)
    {
        switch (this.snapMode)
        {
            case SlideListPMGUI.SnapMode.CurrentPage:
                // The parent moves opposite to the layout: with elements at positive positions it
                // ranges from minus the last element's position up to zero, and the other way
                // round for negative layouts.
                if (this.intDirection < 0)
                {
                    this.sliderPositionMax = -lastElementPosition;
                    this.sliderPositionMin = 0f;
                }
                else
                {
                    this.sliderPositionMax = 0f;
                    this.sliderPositionMin = -lastElementPosition;
                }
                break;

            case SlideListPMGUI.SnapMode.ListBounds:
                if (this.intDirection < 0)
                {
                    // The range keeps the first element's outer edge on one edge of the visible
                    // area and the last element's outer edge on the other; there is always at
                    // least one element here, because AddElement adds before calling.
                    this.sliderPositionMin = (this.VisibleArea[this.intAlignment] / 2f) + (this.intDirection * (this.elements[0].Size[this.intAlignment] / 2f));
                    this.sliderPositionMax = -lastElementPosition - (this.VisibleArea[this.intAlignment] / 2f) - (this.intDirection * (this.elements[this.elements.Count - 1].Size[this.intAlignment] / 2f));
                }
                else
                {
                    this.sliderPositionMax = -(this.VisibleArea[this.intAlignment] / 2f) + (this.intDirection * (this.elements[0].Size[this.intAlignment] / 2f));
                    this.sliderPositionMin = -lastElementPosition + (this.VisibleArea[this.intAlignment] / 2f) - (this.intDirection * (this.elements[this.elements.Count - 1].Size[this.intAlignment] / 2f));
                }
                break;
        }
    }

    private void SetMovementBlock()
    {
        switch (this.snapMode)
        {
            case SlideListPMGUI.SnapMode.ListBounds:
                if (this.elements.Count > 0)
                {
                    ListElementPMGUI firstElement = this.elements[0];
                    ListElementPMGUI lastElement = this.elements[this.elements.Count - 1];

                    float elementRange = Mathf.Abs(firstElement.transform.localPosition[this.intAlignment] - lastElement.transform.localPosition[this.intAlignment]);
                    float boundsSize = elementRange + firstElement.Size[this.intAlignment] + lastElement.Size[this.intAlignment];

                    // Compares the centre-to-centre span plus the full sizes of both end elements
                    // with the visible length.
                    this.hasEnoughElementsForMovement = boundsSize > this.VisibleArea[this.intAlignment];
                }
                else
                {
                    this.hasEnoughElementsForMovement = false;
                }
                break;
            case SlideListPMGUI.SnapMode.CurrentPage:
                // Paging needs at least two elements.
                this.hasEnoughElementsForMovement = this.elements.Count > 1;
                break;
        }
    }

    public int CalculateCurrentElement()
    {
        // Rounds to the nearest page; the result is negative when elements are laid out in the
        // positive direction, which is why OnFocusChange and SwitchToElementByOne use its absolute
        // value. Example: desired -400 with page 175 gives -2.29, rounded to -2.
        return Mathf.RoundToInt(this.desiredPosition[this.intAlignment] / this.visibleArea[this.intAlignment]);
    }

    public void AddElement(ListElementPMGUI element)
    {
        element.transform.parent = this.parent;

        Vector3 elementPosition = Vector3.forward * this.depthElementOffset;

        switch (this.snapMode)
        {
            case SlideListPMGUI.SnapMode.CurrentPage:
                // Element i sits i visible lengths from the origin in the layout direction;
                // example: with width 175 the third element (Count 2) goes to 350 times the
                // direction.
                elementPosition[this.intAlignment] = this.visibleArea[this.intAlignment] * this.elements.Count * this.intDirection;
                break;

            case SlideListPMGUI.SnapMode.ListBounds:
                if (this.elements.Count == 0)
                {
                    elementPosition[this.intAlignment] = 0f;
                }
                else
                {
                    ListElementPMGUI lastElement = this.elements[this.elements.Count - 1];
                    // Spacing is half the previous element, the margin and half the new one;
                    // example: last at 0 with size 20, new size 30, margin 1 and direction 1 give
                    // 26.
                    elementPosition[this.intAlignment] =
                        (lastElement.transform.localPosition[this.intAlignment]) +
                        (lastElement.Size[this.intAlignment] / 2 + this.elementMargin + element.Size[this.intAlignment] / 2) *
                        this.intDirection;
                }
                break;
        }

        // Added first because ListBounds bounds read the last element's size.
        this.elements.Add(element);
        this.SetMovementBounds(elementPosition[this.intAlignment]);

        // Assigned before SetMovementBlock, which reads the first and last elements' local
        // positions.
        element.transform.localPosition = elementPosition;
        this.SetMovementBlock();

        UtilPMGUI.MoveToLayer(element.transform, base.gameObject.layer);
        // Hooks every observer collider under the element to this list's drag handlers, so drags
        // that start on an element also scroll the list.
        this.SetUpelementsColliders(element);

        // Each addition returns the list to the position showing its first element.
        this.ResetSliderPlacement();
        this.OnElementAdded(element);
    }

    private void ResetSliderPlacement()
    {
        // The range end chosen here is the one that shows the first element.
        if (this.intDirection < 0)
        {
            this.currentPosition[this.intAlignment] = this.sliderPositionMin;
            this.desiredPosition[this.intAlignment] = this.sliderPositionMin;
        }
        else
        {
            this.currentPosition[this.intAlignment] = this.sliderPositionMax;
            this.desiredPosition[this.intAlignment] = this.sliderPositionMax;
        }

        this.MoveList();
    }

    public void SetCurrentElement(int element)
    {
        // While movement is blocked, the jump is immediate instead of animated.
        if (this.blockMoving)
        {
            this.SetCurrentElement(element, false);
        }
        else
        {
            this.SetCurrentElement(element, true);
        }
    }

    public void SetCurrentElement(int element, bool animate)
    {
        // Clamps to valid indices, then converts to the signed position convention that
        // CalculateCurrentElement uses.
        element = Mathf.Clamp(element, 0, this.elements.Count - 1) * -this.intDirection;
        this.desiredPosition[this.intAlignment] = element * this.visibleArea[this.intAlignment];

        this.OnBeginMove();

        // With animation, ApplyPositionLerp eases to the target and raises FocusChange on arrival.
        if (!animate)
        {
            this.currentPosition[this.intAlignment] = this.desiredPosition[this.intAlignment];
            this.MoveElements();
            this.OnFocusChange();
        }
    }

    public void SwitchToElementByOne(int direction)
    {
        // Mathf.Sign(0) is 1, so a zero direction moves forward; SetCurrentElement clamps the
        // result.
        this.SetCurrentElement(Mathf.Abs(this.CalculateCurrentElement()) + (int)Mathf.Sign((float)direction));
    }

    public void ClearList()
    {
        foreach (ListElementPMGUI listElement in this.elements)
        {
            // Destroy takes effect at the end of the frame; the list is emptied right after, so
            // the objects are not referenced here anymore.
            GameObject.Destroy(listElement.gameObject);
        }

        // Both positions are reset so MoveElements puts the parent straight back at the origin
        // without easing.
        this.desiredPosition[this.intAlignment] = this.currentPosition[this.intAlignment] = 0f;
        this.elements.Clear();

        this.MoveElements();
        this.OnListCleared();
    }

    private void SetUpelementsColliders(ListElementPMGUI element)
    {
        ObserverColliderPMGUI[] colliders = element.GetComponentsInChildren<ObserverColliderPMGUI>();

        foreach (ObserverColliderPMGUI collider in colliders)
        {
            this.SetColliderEvents(collider);
        }
    }

    /// <summary>
    /// Counterpart of SetUpelementsColliders: removes this list's handlers from every observer
    /// collider under the element.
    /// </summary>
    public void DisconnectElementsColliders(ListElementPMGUI element)
    {
        ObserverColliderPMGUI[] colliders = element.GetComponentsInChildren<ObserverColliderPMGUI>();

        foreach (ObserverColliderPMGUI collider in colliders)
        {
            this.RemoveColliderEvents(collider);
        }
    }

    private void CreateBlockingColliders()
    {
        GameObject observerCollidersParent = new GameObject("CollisionBlockers");
        observerCollidersParent.transform.parent = this.transform;

        observerCollidersParent.transform.localPosition = Vector3.zero;
        observerCollidersParent.transform.localRotation = Quaternion.identity;
        observerCollidersParent.transform.localScale = Vector3.one;

        this.CreateBlockers(observerCollidersParent.transform);
        this.SetBlockers();
    }

    private void CreateBlockers(Transform parent)
    {
        // Two blockers, one on each side of the visible area along the axis.
        this.blockingColliders = new BoxCollider[2];

        for (int i = 0; i < 2; i++)
        {
            // Each blocker gets a BoxCollider and an ObserverColliderPMGUI; this list does not
            // subscribe to the latter's events.
            GameObject collModGO = new GameObject("CollisionBlocker" + (i + 1), new System.Type[] { typeof(BoxCollider), typeof(ObserverColliderPMGUI) });
            collModGO.layer = this.gameObject.layer;
            collModGO.transform.parent = parent;

            collModGO.transform.localPosition = Vector3.zero;
            collModGO.transform.localRotation = Quaternion.identity;
            collModGO.transform.localScale = Vector3.one;

            this.blockingColliders[i] = collModGO.GetComponent<BoxCollider>();
        }
    }

    private void SetBlockers()
    {
        // Requires DragObserverPMGUI.Instance and its camera to exist.
        Camera gameCamera = DragObserverPMGUI.Instance.Cam;
        float cameraHalfSize = gameCamera.orthographicSize;

        // Projected screen width
        if (this.alignment == AlignmentPMGUI.Horizontal)
        {
            // Orthographic size is half the view height; the aspect ratio turns it into half the
            // width for horizontal lists.
            cameraHalfSize *= (float)Screen.width/(float)Screen.height;
        }

        // Length from each visible-area edge to the matching view edge, shifted by the list's own
        // offset; example: half width 200, list at 0 and visible 175 make each blocker 112.5 long.
        float topLeftColliderPosition = cameraHalfSize + this.transform.localPosition[this.intAlignment] - (this.VisibleArea[this.intAlignment] / 2);
        float bottomRightColliderPosition = cameraHalfSize - this.transform.localPosition[this.intAlignment] - (this.VisibleArea[this.intAlignment] / 2);

        int secondaryAlignment = (this.intAlignment + 1) % 2;
        Vector3 topLeftColliderSize = new Vector3();
        topLeftColliderSize[this.intAlignment] = topLeftColliderPosition;
        // Across the axis, blockers are as wide as the visible area.
        topLeftColliderSize[secondaryAlignment] = this.VisibleArea[secondaryAlignment];

        Vector3 bottomRightColliderSize = new Vector3();
        bottomRightColliderSize[this.intAlignment] = bottomRightColliderPosition;
        bottomRightColliderSize[secondaryAlignment] = this.VisibleArea[secondaryAlignment];

        this.blockingColliders[0].size = topLeftColliderSize;
        this.blockingColliders[1].size = bottomRightColliderSize;

        int direction = 1;
        // Vertical lists swap the side each blocker goes to.
        if (this.alignment == AlignmentPMGUI.Vertical) { direction = -1; }

        Vector3 position = Vector3.zero;
        position.z = -0.9f;

        // Each blocker is centred half its length beyond the visible area's edge; in the example
        // above, at 143.75 on either side.
        position[this.intAlignment] = direction * (this.blockingColliders[0].size[this.intAlignment] / 2 + this.VisibleArea[this.intAlignment]/2);
        position[secondaryAlignment] = 0f;
        this.blockingColliders[0].transform.localPosition = position;

        position[this.intAlignment] = -direction * (this.blockingColliders[1].size[this.intAlignment] / 2 + this.VisibleArea[this.intAlignment]/2);
        position[secondaryAlignment] = 0f;
        this.blockingColliders[1].transform.localPosition = position;
    }

    private void SetupColliders()
    {
        this.observerCollider = this.GetComponent<ObserverColliderPMGUI>();
        this.observerCollider.registerInAreaOnly = false;

        this.SetColliderEvents(this.observerCollider);
    }

    private void SetColliderEvents(ObserverColliderPMGUI collider)
    {
        collider.registerInAreaOnly = false;
        collider.BeginMove += this.HandleObserverColliderBeginMove;
        collider.Moving += this.HandleObserverColliderMoving;
        collider.EndMove += this.HandleObserverColliderEndMove;
    }

    public void RemoveColliderEvents(ObserverColliderPMGUI collider)
    {
        collider.BeginMove -= this.HandleObserverColliderBeginMove;
        collider.Moving -= this.HandleObserverColliderMoving;
        collider.EndMove -= this.HandleObserverColliderEndMove;
    }

    private void SetBoxCollider()
    {
        // The collider covers exactly the visible area, with zero depth.
        this.BoxCol.size = new Vector3(this.visibleArea.x, this.visibleArea.y, 0f);
        this.BoxCol.center = Vector3.zero;
    }

    private void SetIntEnums()
    {
        // The enum value serves directly as the vector component index for the active axis.
        this.intAlignment = (int)this.alignment;

        if (this.alignment == AlignmentPMGUI.Horizontal)
        {
            this.intDirection = (int)this.direction;
        }
        else
        {
            this.intDirection = -(int)this.direction;
        }
    }

    private void CreateParent()
    {
        // All elements are parented here, and it is this transform that the list moves; the list
        // object itself stays still.
        GameObject parentGO = new GameObject("Parent");
        parentGO.transform.parent = this.transform;
        parentGO.transform.localPosition = Vector3.zero;

        this.parent = parentGO.transform;
    }

    #region Events
    public event System.Action BeginMove;
    private void OnBeginMove()
    {
        // Checked for null because raising an event that has no subscribers would throw.
        if (this.BeginMove != null)
        {
            this.BeginMove();
        }
    }

    public event System.Action<int> FocusChange;
    public void OnFocusChange()
    {
        if (this.FocusChange != null)
        {
            // Listeners receive a non-negative page index.
            this.FocusChange(Mathf.Abs(this.CalculateCurrentElement()));
        }
    }

    public event System.Action<ListElementPMGUI> ElementAdded;
    private void OnElementAdded(ListElementPMGUI ListElementPMGUI)
    {
        if (this.ElementAdded != null)
        {
            this.ElementAdded(ListElementPMGUI);
        }
    }

    public event System.Action ListCleared;
    private void OnListCleared()
    {
        if (this.ListCleared != null)
        {
            this.ListCleared();
        }
    }

    public event System.Action<Vector2> ListVisibleAreaChanged;
    private void OnListVisibleAreaChanged(Vector2 visibleArea)
    {
        if (this.ListVisibleAreaChanged != null)
        {
            this.ListVisibleAreaChanged(visibleArea);
        }
    }
    #endregion
}
