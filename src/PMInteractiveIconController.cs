/*
 * Turns touch callbacks from a collider observer on the icon's first child into press feedback and
 * a click on the assigned PMInteractiveIcon. Touch down shrinks the icon with AnimMaster, and
 * touch cancel scales it back to one. Touch up blocks further input and calls the icon's Clicked
 * one frame later. The ids of running scale animations are kept so cancel can stop a pending
 * shrink.
 */
using UnityEngine;
using System.Collections;
using BRANODEX.Utils;		
public class PMInteractiveIconController : MonoBehaviour {

	static bool clickRegistered = false;
	public ObserverColliderPMGUI colliderPMGUI;
	PMInteractiveIcon icon;
	public bool BlockIcon;
	
	#region Properties
	public PMInteractiveIcon InteractiveIcon
	{ 
		set { icon = value; }
		get { return icon; }
	}
	#endregion
	
	void Awake()
	{
		// If the field is empty, the first child is searched for ObserverColliderPMGUI, then
		// ExtendedObserverColliderPMGUI; the subscriptions below assume one was found.
		if (colliderPMGUI == null)
		{
			PMLogger.LogWarning("InteractiveIcon [ " + transform.name + " ] MISSING ColliderPMGUI! ATTACH IT! FIXING!", this);
			GetColliderPMGUI();
		}
		
		colliderPMGUI.TouchDown += HandleTouchDown;
		colliderPMGUI.TouchUp += HandleTouchUp;
		colliderPMGUI.TouchCancel += HandleTouchCancel;
		AnimMaster.stopAnimationEvent += EndOfAnim;
	}
	
	void GetColliderPMGUI()
	{
		Transform tex = transform.GetChild(0);
		if (tex == null)
		{
			PMLogger.LogWarning("Interactive Icon [ " + transform.name + " ] MISSING TEXTURE! You must FIX IT!", this);
		}
		else
		{
			colliderPMGUI = tex.GetComponent<ObserverColliderPMGUI>();
			if (colliderPMGUI == null)
				colliderPMGUI = tex.GetComponent<ExtendedObserverColliderPMGUI>();
		}
	}
	
	void HandleTouchCancel(ObserverTouchPMGUI touch)
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("TOUCH CANCEL", this);
		// EndOfAnim resets this to -1, so a stop is only requested while a shrink is still
		// running.
		if(scaleDownId!=-1){
			AnimMaster.StopCoroutine(scaleDownId);
		}
		scaleUpId=AnimMaster.ScaleTo(gameObject, Vector3.one, 0.05f);
	}
	
	void HandleTouchDown(ObserverTouchPMGUI touch)
	{
		if(!gameObject.activeSelf) return;

		if (BlockIcon)
			return;
		
		if (PMLogger.DEBUG)
			PMLogger.Log("TOUCH DOWN", this);
		scaleDownId=AnimMaster.ScaleTo(gameObject, new Vector3(ScaleToValue, ScaleToValue, 1), 0.05f);
	}

	const float ScaleToValue = 0.9F;
	const float ScaleSpeed = 0.1F;
	
	void HandleTouchUp(ObserverTouchPMGUI touch)
	{
		if(!gameObject.activeSelf) return;
		
		if (BlockIcon)
			return;
		if (PMLogger.DEBUG)
			PMLogger.Log("TOUCH UP", this);

		if(!clickRegistered)
			RegisterClick();
	}
	int scaleUpId=-1;
	int scaleDownId=-1;

	public int MouseDown(Vector3 targetScale){
		if (BlockIcon)
			return -1;
		scaleDownId=AnimMaster.ScaleTo(gameObject, targetScale, 0.05f);
		return scaleDownId;
	}

	public int MouseExit(Vector3 targetScale){
		scaleUpId=AnimMaster.ScaleTo(gameObject, targetScale, 0.05f);
		return scaleUpId;
	}
	
	public void MouseUpAsButton(){

		ClickHandle();


	}
	
	void ClickHandle()

	{
		StartCoroutine(WaitOneFrameBeforeClick());
	}
	
	/// <summary>
	/// Clicked runs at the end of the frame, outside the touch callback; with no icon assigned
	/// nothing happens.
	/// </summary>
	IEnumerator WaitOneFrameBeforeClick()
	{
		yield return new WaitForEndOfFrame();
		if (icon != null)
			icon.Clicked();
	}
	
	void RegisterClick()
	
	{
		if (!icon.TouchesOn)
			return;
		
		// Once set, touch down, touch up and MouseDown are ignored until PMInteractiveIcon.Show
		// sets it back to false.
		BlockIcon = true;
		
		ClickHandle();	
	}
	
	/// <summary>
	/// AnimMaster reports every stopped animation, so only ids matching this controller's shrink or
	/// grow are cleared.
	/// </summary>
	void EndOfAnim(int id)
	{
		if(scaleDownId==id)
			scaleDownId=-1;
		else{
			if(scaleUpId==id)
				scaleUpId=-1;
		}
	}
	
}
