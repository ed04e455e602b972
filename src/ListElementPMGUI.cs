/*
 * Records the combined bounds of its object's hierarchy once, on wake; Size exposes the x and y
 * extent, which SlideListPMGUI uses to space and limit elements. The box is not refreshed
 * afterwards, even if the object moves.
 */
using UnityEngine;

public class ListElementPMGUI : MonoBehaviour
{
    protected Bounds bounds;
    private bool isInitialized;

    public Vector2 Size
    {
        get
        {
            return this.bounds.size;
        }
    }

    private void Awake()
    {
        this.Init();
    }

    private void OnDrawGizmos()
    {
        // Nothing is drawn while the box is still unset.
        if (this.bounds != default(Bounds))
        {
            UtilPMGUI.DrawBounds(this.bounds, Color.green);
        }
    }

    public void Init()
    {
        if (!this.isInitialized)
        {
            this.CalculateBounds();
            this.isInitialized = true;
        }
    }

    protected virtual void CalculateBounds()
    {
        this.bounds = UtilPMGUI.CalculateObjectBounds(base.gameObject);
    }
}
