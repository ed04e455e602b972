/*
 * Turns the direct children of this object into pages for the slide list. It sorts them by name,
 * fills GridPMGUI objects the size of the list's visible area with them, and registers each filled
 * grid as one list element. Every cell has the size of the first BoundsObjectPMGUI found in this
 * hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridListManagerPMGUI : ListManagerPMGUI
{
    public Vector2 elementMargin;

    public GameObject[] listElementsTmp;

    protected List<GridPMGUI> grids = new List<GridPMGUI>();

    protected virtual GameObject[] CreateElementsForList()
    {
        List<GameObject> listElements = new List<GameObject>();

        // Children are collected before any grid exists, so grids created later are not gathered
        // here.
        foreach (Transform child in this.transform)
        {
            listElements.Add (child.gameObject);
        }

        listElements.Sort ((x, y) => x.name.CompareTo (y.name));
        return listElements.ToArray();
    }

    protected virtual Bounds GetBounds()
    {
        // The search includes this object itself; the one box found sets the cell size for every
        // grid.
        BoundsObjectPMGUI child = this.GetComponentInChildren<BoundsObjectPMGUI>();

        if (child != null)
        {
            return child.Bounds;
        }

        return new Bounds();
    }

    protected virtual Vector2 GetGridSize()
    {
        return this.list.VisibleArea;
    }

    protected override void CreateListElements()
    {
        this.listElementsTmp = CreateElementsForList();
        if (this.listElementsTmp == null)
        {
            return;
        }

        Bounds gridBounds = this.GetBounds();

        int gridNumber = 1;
        int addedElements = 0;

        while (addedElements < this.listElementsTmp.Length)
        {
            GridPMGUI newGrid = CreateGrid(this.GetGridSize(), gridBounds, "grid" + gridNumber);

            // Zero capacity means not even one cell fits; returning here prevents a loop that
            // would never place an element.
            if (newGrid.GridCapacity == 0)
            {
                Debug.LogWarning("List size too small, set it bigger");
                return;
            }

            gridNumber++;

            // Fills until the grid is full or all elements are placed; example: 10 elements and
            // capacity 4 give grids holding 4, 4 and 2.
            for (int slots = 0; slots < newGrid.GridCapacity && addedElements < this.listElementsTmp.Length; addedElements++, slots++)
            {
                newGrid.AddElement(this.listElementsTmp[addedElements]);
            }

            // Added after the grid is filled, so the bounds the element computes on waking cover
            // the children already placed.
            this.elements.Add(newGrid.gameObject.AddComponent<ListElementPMGUI>());
        }
    }

    protected override void ClearList()
    {
        this.grids.Clear();
        base.ClearList();
    }

    protected GridPMGUI CreateGrid(Vector2 size, Bounds cellSize, string name)
    {
        GameObject gridGameObject = new GameObject(name);
        // The grid starts at the manager's position, and the Size setter uses that world position
        // as the grid centre.
        gridGameObject.transform.parent = this.transform;
        gridGameObject.transform.localPosition = Vector3.zero;

        GridPMGUI grid = gridGameObject.AddComponent<GridPMGUI>();
        grid.elementMargin = this.elementMargin;
        // Size is set before the cell size; slot centres are only produced once the cell size is
        // known.
        grid.Size = size;
        grid.GridCellSize = cellSize;
        this.grids.Add(grid);

        return grid;
    }
}
