/*
 * Fills a SlideListPMGUI on Start. It can first widen the list's visible area to the screen width,
 * then wraps each direct child in a ListElementPMGUI and adds the elements to the list in child
 * order. Subclasses override CreateListElements to build other kinds of elements.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListManagerPMGUI : MonoBehaviour
{
    public bool matchListWidthToScreen;
    public float widthMargin; // horizontal

    public SlideListPMGUI list;

    // All elements that will be in this list
    protected List<ListElementPMGUI> elements = new List<ListElementPMGUI>();

    protected virtual void Start()
    {
        this.Init();
    }

    protected virtual void Init()
    {
        if (this.list != null)
        {
            if (this.matchListWidthToScreen)
            {
                // Resized before elements are created, so page spacing and grid layouts use the
                // new width.
                this.list.VisibleArea = this.MatchListSizeToScreen(this.list.VisibleArea);
            }

            this.CreateListElements();

            foreach (ListElementPMGUI element in this.elements)
            {
                this.list.AddElement(element);
            }
        }
    }

    protected virtual void CreateListElements()
    {
        foreach (Transform child in this.transform)
        {
            this.elements.Add(child.gameObject.AddComponent<ListElementPMGUI>());
        }
    }

    protected virtual void ClearList()
    {
        this.elements.Clear();
        this.list.ClearList();
    }

    protected virtual Vector2 MatchListSizeToScreen(Vector2 listSize)
    {
        float screenRatio = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
        // Orthographic size is half the view height; times the aspect ratio and two it gives the
        // view width, less the margin on both sides. Example: size 100 at 1920x1080 gives 355.6,
        // minus 20 for a margin of 10 gives 335.6.
        listSize.x = (DragObserverPMGUI.Instance.Cam.orthographicSize * screenRatio) * 2 - this.widthMargin * 2;

        return listSize;
    }
}
