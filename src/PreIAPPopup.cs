using UnityEngine;

/// <summary>The window shown before a purchase: buy or cancel, with the touches off while it is up.</summary>
public class PreIAPPopup : MonoBehaviour
{
	public event AdAction DisableAllTouchesEvent;
	public event AdAction EnableAllTouchesEvent;
	public event AdActionString CancelBuyInappEvent;
	public event AdActionString BuyInappEvent;

	public void Initialize(Transform parent)
	{
		if (parent != null)
			transform.parent = parent;
	}
}
