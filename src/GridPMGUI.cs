/*
 * Lays out a rectangle of equal slots and parents objects into them in row-major order, left to
 * right and top to bottom. Setting Size or GridCellSize, or moving the object, rebuilds the slot
 * centres in world space; the rebuild is skipped while the cell size is unset. GridCapacity is the
 * number of slots, and AddElement puts each object's bounds centre on the next free slot using the
 * offset from its BoundsObjectPMGUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class GridPMGUI : MonoBehaviour
{
    public Vector2 elementMargin;
    /// <summary>
    /// Added to the grid centre's z to give every slot's z.
    /// </summary>
    public float depthElementOffset = -0.1f;

    /// <summary>
    /// World-space slot centres, indexed [column, row].
    /// </summary>
    private Vector3[,] gridSlots;

    private Bounds currentBounds;

    // List of bound objects that are currently on the grid
    private List<GameObject> boundElements = new List<GameObject>();

    private Vector3 lastPosition;

    /// <summary>
    /// World-space rectangle the slots are fitted into; its z size is zero.
    /// </summary>
    private Bounds gridMaxBounds = new Bounds(Vector3.zero, Vector3.zero);

    public Vector2 Size
    {
        get
        {
            return new Vector2 (this.gridMaxBounds.size.x, this.gridMaxBounds.size.y);
        }
        set
        {
            this.gridMaxBounds = new Bounds (this.transform.position, new Vector3 (value.x, value.y));
            this.CalculateGridSlots();
        }
    }

    private Bounds gridCellSize;
    public Bounds GridCellSize
    {
        get
        {
            return this.gridCellSize;
        }
        set
        {
            this.gridCellSize = value;
            this.CalculateGridSlots();
        }
    }

    public int GridCapacity
    {
        get
        {
            if (this.gridSlots != null)
            {
                return this.gridSlots.Length;
            }

            return 0;
        }
    }

    public List<GameObject> Elements
    {
        get
        {
            return this.boundElements;
        }
    }

    private void Update()
    {
        // Also runs in edit mode; rebuilding on each move keeps the world-space slots in step,
        // while already placed elements follow as children.
        if (this.lastPosition != this.transform.position)
        {
            this.lastPosition = this.transform.position;
            this.gridMaxBounds = new Bounds (this.transform.position, new Vector3 (this.Size.x, this.Size.y));
            this.CalculateGridSlots();
        }
    }

    private void CalculateGridSlots()
    {
        if (this.GridCellSize == default(Bounds))
        {
            return;
        }

        // Cell pitch is the cell size plus the margin on each axis.
        float[] eachCellSize = CalculateCellSize(this.elementMargin);

        // Whole cells that fit on each axis, truncated toward zero.
        int[] gridDimensions = new int[]
        {
            (int)(this.gridMaxBounds.size.x / eachCellSize[0]),
            (int)(this.gridMaxBounds.size.y / eachCellSize[1])
        };

        // Leftover space is shared equally among the cells so columns and rows span the full grid.
        // Example: width 100, cell 20, margin 2 give pitch 22, 4 columns, leftover (100-88)/4 = 3,
        // and a final pitch of 25.
        Vector2 remainingMarginSpace = new Vector2(
            (this.gridMaxBounds.size[0] - gridDimensions[0] * eachCellSize[0]) / gridDimensions[0],
            (this.gridMaxBounds.size[1] - gridDimensions[1] * eachCellSize[1]) / gridDimensions[1]);

        eachCellSize = CalculateCellSize(this.elementMargin + remainingMarginSpace);

        // Centre of the top-left cell: half a pitch in from the left and top edges.
        Vector3 firstSlotLocation = new Vector3(
            this.gridMaxBounds.min.x + eachCellSize[0] / 2,
            this.gridMaxBounds.max.y - eachCellSize[1] / 2,
            this.gridMaxBounds.center.z + this.depthElementOffset);

        this.gridSlots = new Vector3[gridDimensions[0], gridDimensions[1]];

        for(int row = 0; row < this.gridSlots.GetLength(1); row++)
        {
            for (int column = 0; column < this.gridSlots.GetLength(0); column++)
            {
                // Columns step right and rows step down from the top-left slot.
                this.gridSlots[column, row] = firstSlotLocation +
                    new Vector3(eachCellSize[0] * column, -eachCellSize[1] * row);
            }
        }
    }

    private float[] CalculateCellSize(Vector2 margin)
    {
        return new float[]
        {
            (this.GridCellSize.size.x + margin.x),
            (this.GridCellSize.size.y + margin.y)
        };
    }

    public bool AddElement(GameObject boundsObject)
    {
        // When the grid is full the object is neither reparented nor moved, yet true is still
        // returned.
        if (this.GridCapacity > this.boundElements.Count)
        {
            this.boundElements.Add (boundsObject);
            boundsObject.transform.parent = this.transform;

            int[] gridCoordinates = this.GetGridCoordinates (this.boundElements.Count - 1);
            // Expects a BoundsObjectPMGUI on the object; its offset shifts the pivot so the bounds
            // centre sits on the slot.
            boundsObject.transform.position = this.gridSlots [gridCoordinates [0], gridCoordinates [1]] + boundsObject.GetComponent<BoundsObjectPMGUI> ().TransformOffset;
        }

        return true;
    }

    private int[] GetGridCoordinates(int elementId)
    {
        // Example: with 4 columns, index 5 gives row 1, column 1.
        int row = elementId / this.gridSlots.GetLength(0);
        int column = elementId - (row * this.gridSlots.GetLength(0));
        return new int[] { column, row };
    }
}
