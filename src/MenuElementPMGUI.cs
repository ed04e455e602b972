/*
 * Gives a menu element references to its animation and bounds components, filling any left
 * unassigned from the same GameObject on Awake.
 */
using UnityEngine;

public class MenuElementPMGUI : MonoBehaviour
{
	public GameObjectAnimationPMGUI gameObjectAnimation;
	public BoundsObjectPMGUI boundsObject;

	public bool IsAnimationPlayable
	{
		get
		{
			return gameObjectAnimation != null && gameObjectAnimation.IsDefined;
		}
	}

	protected virtual void Awake()
	{
		if (gameObjectAnimation == null)
		{
			gameObjectAnimation = GetComponent<GameObjectAnimationPMGUI>();
		}
		if (boundsObject == null)
		{
			boundsObject = GetComponent<BoundsObjectPMGUI>();
		}
	}
}
