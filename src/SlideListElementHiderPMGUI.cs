/*
 * Switches slide list elements between a visible and an invisible GUI layer as the list moves.
 * When a move begins every element goes to the visible layer; on a focus change elements are
 * hidden either when they lie wholly outside the list's visible area or, by default, whenever they
 * aren't the focused one.
 */
using UnityEngine;

public class SlideListElementHiderPMGUI : MonoBehaviour
{
	private SlideListPMGUI list;

	private int invisibleLayer;
	private int visibleLayer;

	public bool hideOutsideAreaOnly;
	private float maxAreaPosition;
	private float minAreaPosition;

	public string guiLayerVisible = "GUI";
	public string guiLayerInvisible = "GUIInvisible";

	void Awake()
	{
		if (list == null)
		{
			list = GetComponent<SlideListPMGUI>();
		}
		list.BeginMove += HandleListBeginMove;
		list.FocusChange += HandleListFocusChange;
		// LayerMask.NameToLayer gives -1 for a layer name that doesn't exist.
		invisibleLayer = LayerMask.NameToLayer(guiLayerInvisible);
		visibleLayer = LayerMask.NameToLayer(guiLayerVisible);
	}

	void HandleListBeginMove()
	{
		foreach (ListElementPMGUI item in list.elements)
		{
			UtilPMGUI.MoveToLayer(item.transform, visibleLayer);
		}
	}

	void HandleListFocusChange(int item)
	{
		// The list alignment is used as the axis index. Example: list at 0 with visible area 10
		// spans -5 to 5; an element at 6 with size 2 spans 5 to 7, and since 5 is not greater than
		// 5 it stays visible.
		minAreaPosition = list.transform.position[(int)list.alignment] - list.VisibleArea[(int)list.alignment] / 2f;
		maxAreaPosition = list.transform.position[(int)list.alignment] + list.VisibleArea[(int)list.alignment] / 2f;
		for (int i = 0; i < list.elements.Count; i++)
		{
			if (hideOutsideAreaOnly)
			{
				float minPos = list.elements[i].transform.position[(int)list.alignment] - list.elements[i].Size[(int)list.alignment] / 2f;
				float maxPos = list.elements[i].transform.position[(int)list.alignment] + list.elements[i].Size[(int)list.alignment] / 2f;

				if (maxPos < minAreaPosition
					|| minPos > maxAreaPosition)
				{
					HideListElement(list.elements[i]);
				}
				else
				{
					UtilPMGUI.MoveToLayer(list.elements[i].transform, visibleLayer);
				}
			}
			else if (i != item)
			{
				// The focused element isn't touched here, so it keeps whatever layer it already
				// has.
				HideListElement(list.elements[i]);
			}
		}
	}

	void HideListElement(ListElementPMGUI element)
	{
		UtilPMGUI.MoveToLayer(element.transform, invisibleLayer);
	}
}
