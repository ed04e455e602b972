/*
 * Computes a world-space axis-aligned box for its GameObject according to boundsMode. The box can
 * come from the object's renderer, its collider, a chosen renderer array, everything under the
 * object, or the union of other instances of this class. Reading Bounds or TransformOffset
 * recomputes the box each time, while TransformOffsetLast and the selection gizmo reuse the last
 * computed one. GridPMGUI adds TransformOffset to a slot centre so that the box, not the pivot,
 * lands on that slot.
 */
using UnityEngine;

public class BoundsObjectPMGUI : MonoBehaviour
{
    public enum BoundsCalculation
    {
        AllRenderers,
        MainRenderer,
        SelectedRenderers,
        MainCollider,
        BoundsObjects,
    }

    /// <summary>
    /// Chooses the branch taken in CalculateBounds; BoundsObjects mode recurses into the listed
    /// instances, each of which recalculates its own box.
    /// </summary>
    public BoundsObjectPMGUI.BoundsCalculation boundsMode;
    public MeshRenderer[] renderers;
    public BoundsObjectPMGUI[] boundsObjects;
    private bool isInitialized;
    private Vector3 transformOffset;

    private Bounds bounds;
    /// <summary>
    /// Recomputed on every read, so it follows the current transform but costs a full calculation
    /// each time.
    /// </summary>
    public Bounds Bounds
    {
        get
        {
            this.CalculateBounds();
            return this.bounds;
        }
    }

    /// <summary>
    /// Uses the box from the latest calculation without refreshing it; z is zeroed so only the xy
    /// offset from the box centre to the pivot is returned.
    /// </summary>
    public Vector3 TransformOffsetLast
    {
        get
        {
            this.transformOffset = base.transform.position - this.bounds.center;
            this.transformOffset.z = 0f;
            return this.transformOffset;
        }
    }

    public Vector3 TransformOffset
    {
        get
        {
            this.CalculateBounds();
            // An unset (all-zero) box gives a zero offset, so the object is then placed by its
            // pivot.
            if (this.bounds != default(Bounds))
            {
                // Example: pivot at (5,3,0) and box centre at (4,1,2) give offset (1,2,0); adding
                // it to a slot point puts the box centre on that point in x and y.
                this.transformOffset = base.transform.position - this.bounds.center;
                this.transformOffset.z = 0f;
                return this.transformOffset;
            }
            return Vector3.zero;
        }
    }

    protected virtual void Start()
    {
        this.Init();
    }

    private void OnDrawGizmosSelected()
    {
        UtilPMGUI.DrawBounds(this.bounds, Color.blue);
    }

    public void Init()
    {
        // Guard so that Start and any earlier explicit call do the work only once.
        if (!this.isInitialized)
        {
            this.InitRenderers();
            this.CalculateBounds();
            this.isInitialized = true;
        }
    }

    protected virtual void CalculateBounds()
    {
        switch (this.boundsMode)
        {
            case BoundsObjectPMGUI.BoundsCalculation.MainRenderer:
                // If the component is missing, the previous box is left unchanged.
                if (base.GetComponent<Renderer>() != null)
                {
                    this.bounds = base.GetComponent<Renderer>().bounds;
                }
                break;
            case BoundsObjectPMGUI.BoundsCalculation.AllRenderers:
                this.bounds = UtilPMGUI.CalculateObjectBounds(base.gameObject);
                break;
            case BoundsObjectPMGUI.BoundsCalculation.SelectedRenderers:
                this.bounds = UtilPMGUI.CalculateObjectBounds(this.renderers);
                break;
            case BoundsObjectPMGUI.BoundsCalculation.MainCollider:
                if (base.GetComponent<Collider>() != null)
                {
                    this.bounds = base.GetComponent<Collider>().bounds;
                }
                break;
            case BoundsObjectPMGUI.BoundsCalculation.BoundsObjects:
                this.bounds = this.CalculateTotalBoundsObjects();
                break;
        }
    }

    private Bounds CalculateTotalBoundsObjects()
    {
        Bounds result = new Bounds();
        // An empty array yields a default box with zero centre and zero size.
        if (this.boundsObjects.Length > 0)
        {
            Bounds bounds = this.boundsObjects[0].Bounds;
            // Seeds the union from the first entry; encapsulating into a default box would also
            // pull in the world origin.
            result = new Bounds(bounds.center, this.boundsObjects[0].Bounds.size);
            for (int i = 1; i < this.boundsObjects.Length; i++)
            {
                result.Encapsulate(this.boundsObjects[i].Bounds);
            }
        }
        return result;
    }

    private void InitRenderers()
    {
        if (this.boundsMode == BoundsObjectPMGUI.BoundsCalculation.AllRenderers)
        {
            // Drops any assigned array in AllRenderers mode, where renderers are gathered from the
            // hierarchy instead.
            this.renderers = null;
        }
    }
}
