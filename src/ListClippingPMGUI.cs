/*
 * Each frame, in edit mode as well, writes the list's position and visible size into the _ClipRect
 * vector of every listed material, but only when that vector changed since the last write. Any
 * exception raised along the way is swallowed and is logged only when PMLogger.DEBUG is set.
 */
using BRANODEX.Utils;
using UnityEngine;

[ExecuteInEditMode]
public class ListClippingPMGUI : MonoBehaviour
{
    public Material[] elementMaterials;
    public SlideListPMGUI list;

    private Vector4 lastVector;

    private string shaderPropertyName = "_ClipRect";

    private void Update()
    {
        try
        {
            Vector4 newVector = this.CalculateRect();

            if (newVector != this.lastVector)
            {
                this.lastVector = newVector;

                for (int i = 0; i < this.elementMaterials.Length; i++)
                {
                    this.elementMaterials[i].SetVector(this.shaderPropertyName, newVector);
                }
            }
        }
        catch (System.Exception e)
        {
            if (PMLogger.DEBUG) PMLogger.Log("Exception: " + e.ToString(), this);
        }
    }

    private Vector4 CalculateRect()
    {
        Vector2 position = this.list.transform.position;
        // Packs the x and y of the list's world position with the visible width and height.
        return new Vector4(position.x, position.y, this.list.VisibleArea.x, this.list.VisibleArea.y);
    }
}
