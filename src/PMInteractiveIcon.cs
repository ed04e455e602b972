using UnityEngine;
using System.Collections.Generic;
using BRANODEX.Utils;

/// <summary>
/// This class is the Main logic part of Interactive Icon System
/// </summary>
///


public class PMInteractiveIcon {

	public event PMAction<GameObjectAnimationPMGUI,int> ShowIconFailEvent;
	public event PMActionInt IconClikedEvent;
	public event PMAction<GameObjectAnimationPMGUI,int> IconHideEvent;
	public event PMActionInt IconShowEvent;

	private string scriptName="PMInteractiveIcon : ";

	private bool isSceneIcon=false;

	private int id=-1;
	private PMInteractiveIconsManager manager;
	private PMInteractiveIconPlace place;
	private GameObjectAnimationPMGUI interactiveIconObj;
	
	public bool TouchesOn{
		get{ return manager.TouchesOn;}
	}

	public bool IsSceneIcon{
		get{
			return isSceneIcon;
		}
	}

	/// <summary>
	/// Placed icon: it positions itself on the camera from screen coordinates.
	/// </summary>
	public PMInteractiveIcon(PMInteractiveIconPlace place,PMInteractiveIconsManager manager){
		this.place=place;
		this.manager=manager;
		isSceneIcon=false;
	}

	/// <summary>
	/// Scene icon: it uses an object already on the scene, looked up by id.
	/// </summary>
	public PMInteractiveIcon(int iconId,PMInteractiveIconsManager manager){
		this.id=iconId;
		this.manager=manager;
		isSceneIcon=true;
	}

	/// <summary>
	/// Fired when icon is shown. Passes desired Icon Id
	/// </summary>
	private void OnIconShow(int id){
		if(IconShowEvent!=null) IconShowEvent(id);
	}

	/// <summary>
	/// Fired when icon is not shown because of some errors. Passes Interactive Icon GameObject itself and desired IconId
	/// </summary>
	private void OnShowIconFail(GameObjectAnimationPMGUI goa, int iconId){
		if(ShowIconFailEvent!=null) ShowIconFailEvent(goa, iconId);
	}

	/// <summary>
	/// Fired when Icon is clicked passes Icon Id
	/// </summary>
	private void OnIconClicked(int iconId){
		if(IconClikedEvent!=null) IconClikedEvent(iconId);
	}

	/// <summary>
	/// Fired when Icon is hide by animation. Passes Icon Id
	/// </summary>
	private void OnIconHide(int iconId){

		var iconSprite=interactiveIconObj.transform.GetChild(0).gameObject;

		// Clear the material's texture before releasing the resource, so the renderer no longer
		// points at it.
		iconSprite.GetComponent<Renderer>().material.mainTexture=null;

		PMNewResourceManager.ReleaseResource("PMII_"+appid);

		// The camera is disabled only if this placed icon actually enabled it in
		// ShowInteractiveIcon. A hide after a failed show leaves the camera as it is.
		if(!isSceneIcon && iconShowed)
			PMCameraControler.DisableValvitixCamera();
		
		
		iconShowed=false;

		if (PMLogger.DEBUG) {
			PMLogger.Log(scriptName + "OnIconHide: " + iconId);
		}

		if(IconHideEvent!=null) IconHideEvent(interactiveIconObj, iconId);
	}

	string appid;

	public string Appid {
		get { return appid;}
	}

	public int X{
		get{
			return place.x;
		}
	}

	public int Y{
		get{
			return place.y;
		}
	}
	/// <summary>
	/// Scene icons use the stored id. Placed icons always derive it from place, so the setter has
	/// no effect for them.
	/// </summary>
	public int Id{
		get{
			if(isSceneIcon)
				return id;
			else
				return place.GetId();
		}
		set{ id=value;}
	}

	/// <summary>
	/// Check if Icon already showed
	/// </summary>
	public bool IconShowed {
		get {
			return false;
		}
	}

	/// <summary>
	/// Actions that start when Icon is clicked. Sends user to specified App in AppStore
	/// </summary>
	public void Clicked(){
		if (PMLogger.DEBUG) {
			PMLogger.Log("PMInteractiveIcon Display Store");
		}
		PluginManager.LogEvent("InteractiveIcon DisplayStore",new Dictionary<string,string>(){{"appId",Appid}});
		PluginManager.DisplayAppInStore(Appid);
		OnIconClicked(Id);
	}


	/// <summary>
	/// Start Icon showing process. Takes App Id
	/// </summary>
	public bool Show(string appId){
		// Set before anything else, since every resource tag and handler check is built from
		// appid.
		this.appid=appId;
		//check if it is scene icon
		if(isSceneIcon){
			interactiveIconObj=manager.GetSceneInteractiveIcon(Id);
			if(interactiveIconObj==null){
				if(PMLogger.DEBUG)
					Debug.LogWarning("Interactive icon with ID: "+Id+" not found on scene");
				return false;
			}
		}
		else{
			//get interactive Icon
			interactiveIconObj=manager.GetInteractiveIconObject(Id);
		}
		PMInteractiveIconController cont=(PMInteractiveIconController)interactiveIconObj.gameObject.GetComponent(typeof(PMInteractiveIconController));
		// Link and unblock the controller first, because a previous click leaves BlockIcon set.
		cont.InteractiveIcon=this;
		cont.BlockIcon=false;
		//load texture resource
		if(!PMNewResourceManager.IsReourceExist("PMII_"+appid)){
			OnShowIconFail(interactiveIconObj, Id);
		}else{
			this.loadingTexture=true;
			PMNewResourceManager.ResourceLoadedEvent+=TextureLoaded;
			PMNewResourceManager.FailToLoadResourceEvent+=TextureFailToLoad;
			PMNewResourceManager.LoadResource("PMII_"+appid);
		}
		// True only means loading started; the outcome arrives through IconShowEvent or
		// ShowIconFailEvent. False is returned only for a missing scene icon.
		return true;
	}



	/// <summary>
	/// Start playing hiding animation on InteractiveIcon gameobject
	/// </summary>
	public void Hide(float timeToHide){
		if(!IconObjectExists()) return;

		// A load is still pending, so detach now. Otherwise a texture that arrives after the hide
		// would show the icon again.
		if(this.loadingTexture){
			loadingTexture=false;
			if(PMLogger.DEBUG)
				PMLogger.Log("PMInteractive Icon HIDE "+appid+"=appid");
			PMNewResourceManager.ResourceLoadedEvent-=TextureLoaded;
			PMNewResourceManager.FailToLoadResourceEvent-=TextureFailToLoad;
		}
		// Zero or negative time hides instantly. It passes null so AnimationFinished skips
		// removing a handler that was never attached.
		if(timeToHide<=0){
			interactiveIconObj.transform.localScale=new Vector3(0,0,1);
			AnimationFinished(null);
		}
		else{
			interactiveIconObj.AnimationFinished+=AnimationFinished;
			// Caps the hide animation at 0.35 s, e.g. 1.0 becomes 0.35 and 0.2 stays 0.2.
			interactiveIconObj.animationTime=timeToHide>0.35f?0.35f:timeToHide;		
			interactiveIconObj.PlayReverse();
		}

	}

	/// <summary>
	/// Check if InteractiveIcon gameobject is valid
	/// </summary>
	public bool IconObjectExists(){
		return interactiveIconObj!=null;
	}

	/// <summary>
	/// Fires when animation finished or when instant hide is performed
	/// </summary>
	private void AnimationFinished(GameObjectAnimationPMGUI goa){
		if(goa!=null)
			interactiveIconObj.AnimationFinished-=AnimationFinished;
		interactiveIconObj.transform.localScale=new Vector3(0,0,1);
		OnIconHide(Id);		
	}

	/// <summary>
	/// Fires when texture is loaded
	/// </summary>
	private void TextureLoaded(UnityEngine.Object go,string tag){
		// The resource manager's events are shared by every icon, so each handler reacts only to
		// its own tag.
		if(tag=="PMII_"+appid){
			if (PMLogger.DEBUG) {
				PMLogger.Log(scriptName+"SUCCESS Icon TextureLoaded " + go + " " 
					+ tag + " appid=" + appid);
			}
			this.loadingTexture=false;

			// Unsubscribe on the first matching result so that handlers don't pile up across
			// repeated Show calls.
			PMNewResourceManager.ResourceLoadedEvent-=TextureLoaded;
			PMNewResourceManager.FailToLoadResourceEvent-=TextureFailToLoad;
			bool result=true;
			if(!(go is Texture2D)){
				result=false;
				if(PMLogger.DEBUG)
					PMLogger.Log(scriptName+"FAIL Loaded resource is not Texture2D type!");
			}
			else{
				result=ShowInteractiveIcon(go as Texture2D);
			}
			if(!result){
				PMNewResourceManager.ReleaseResource("PMII_"+appid);
				OnShowIconFail(interactiveIconObj, Id);
			}
		}
	}

	/// <summary>
	/// Fires when texture is failed
	/// </summary>
	private void TextureFailToLoad(string tag){
		if(tag=="PMII_"+appid){
			if(PMLogger.DEBUG)
				PMLogger.Log("PMInteractiveIcon FAILFAIL XXX Icon TextureLoad: "+tag);
			this.loadingTexture=false;
			PMNewResourceManager.ResourceLoadedEvent-=TextureLoaded;
			PMNewResourceManager.FailToLoadResourceEvent-=TextureFailToLoad;
			OnShowIconFail(interactiveIconObj, Id);
		}
	}

	/// <summary>
	/// Start animation of Icon Show
	/// </summary>
	private bool ShowInteractiveIcon(Texture2D tex){
		if(!IconObjectExists()){
			Debug.LogWarning("PMInteractiveIcon.ShowInteractiveIcon FAIL: "+Id+". Icon object doesn't exist!");
			return false;
		}

		if(tex==null){
			Debug.LogWarning("PMInteractiveIcon.ShowInteractiveIcon FAIL: "+Id+". Texture is null!");
			return false;
		}

		var iconSprite=interactiveIconObj.transform.GetChild(0).gameObject;
		
		iconSprite.GetComponent<Renderer>().material.mainTexture=tex;


		// A scene icon's place is the default struct, so its iconSize is 0 and the sprite keeps
		// unit scale.
		if(place.iconSize>0){

			float scale;

			// Large screens (over 1500 px on either side) divide by 256, others by 128. For
			// example, iconSize 64 gives 0.25 or 0.5.
			if(Screen.width>1500 || Screen.height>1500){
				scale=place.iconSize/(float)256;
			}else{
				scale=place.iconSize/(float)128;
			}

			iconSprite.transform.localScale=new Vector3(scale,scale,1);

		}else
			iconSprite.transform.localScale=Vector3.one;
		
		//attach I-ICON to AideCamera
		iconShowed=true;


		if(!isSceneIcon){
			PMCameraControler.EnableValvitixCamera();
			interactiveIconObj.transform.parent=manager.PMCamera.transform;
			interactiveIconObj.transform.position=CalculateLocalCameraPosition();
		}
		// Start from zero scale so Play grows the icon into view.
		interactiveIconObj.transform.localScale=new Vector3(0,0,1);

		interactiveIconObj.animationTime=0.35f;
		
		interactiveIconObj.gameObject.SetActive(true);
		interactiveIconObj.Play();


		OnIconShow(Id);
		return true;
	}

	private bool loadingTexture=false;
	private bool iconShowed=false;


	/// <summary>
	/// Calulates the icon position.
	/// </summary>
	private Vector3 CalculateLocalCameraPosition()
	{
		Vector3 pos = manager.PMCamera.ScreenToWorldPoint(place.ToVector3());
		// Screen z of 0 maps onto the camera's own depth, so shift by one unit in world z.
		pos.z += 1f;
		return pos;
	}
}

/// <summary>
/// Structure which holds icon place data (x,y)
/// </summary>
public struct PMInteractiveIconPlace{
	public int x;
	public int y;
	public int iconSize;
	public PMInteractiveIconPlace(int x,int y,int iconSize){
		this.x=x;
		this.y=y;
		this.iconSize=iconSize;
	}

	/// <summary>
	/// Returns Icon id based on X,Y
	/// </summary>
	public int GetId(){
		// Packs the place into one id, e.g. x=120, y=45 gives 120+450000=450120. Two places get
		// distinct ids only while x stays within 0..9999.
		return x+10000*y;
	}

	public Vector3 ToVector3(){
		Vector3 res=new Vector3(x,y,0);
		return res;
	}

}
