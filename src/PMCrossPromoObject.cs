/*
 * Shows one cross-promo creative at a time, either a banner or an interstitial, as textured quads
 * under a GUI camera. It reports clicks, closes, hides and failures through events that carry the
 * location and the app. Initialize must run after Awake and before any Show call, because it finds
 * the camera, parents the object to it and computes the view-sized scales the layouts use. The
 * Show methods assign the texture, size and place the quads, and set isDisplayed. A close, an
 * interstitial click or HideBanner then zeroes the quads, deactivates the object and destroys the
 * texture.
 */
using UnityEngine;
using System.Collections;
using BRANODEX.Utils;

public class PMCrossPromoObject : MonoBehaviour
{
    /// <summary>
    /// Awake subscribes to all three colliders, so each must be assigned before the object wakes;
    /// scaling a collider to zero is how it is hidden.
    /// </summary>
    public ObserverColliderPMGUI getItCollider;
    public ObserverColliderPMGUI closeCollider;
    public ObserverColliderPMGUI dimnessCollider;
	
	private Camera pmCamera;
	
	private Vector3 interstitialScale;
	private Vector3 dimnessScale;
	private Vector3 redCrossScale;
	/// <summary>
	/// Only its z is used: InitialCalculation and SetCorrectClosePosition move the close button in
	/// x and y but keep the depth it had when Initialize ran.
	/// </summary>
	private Vector3 closeColliderPosition = Vector3.zero;
	
	/// <summary>
	/// Set by each accepted Show call and read by the close, hide and click paths; those paths test
	/// isDisplayed first, so the null value before the first Show is never dereferenced.
	/// </summary>
	private PMCrossPromoCreative creative;
	
	public event AdAction<string, PMCrossPromoApplication> InterstitialClickEvent;
	public event AdAction<string, PMCrossPromoApplication> InterstitialCloseEvent;
	public event AdAction<string, PMCrossPromoApplication> InterstitialFailEvent;
	
	private string location;
	
	/// <summary>
	/// Screen size and camera aspect at the last InitialCalculation, compared by IsScreenSizeChange
	/// so layout is recomputed only after a resize or rotation.
	/// </summary>
	private int unityWidth;
	private int unityHeight;
	private float unityAspect;
	
	/// <summary>
	/// True from an accepted Show until a close, an interstitial click or HideBanner; it gates new
	/// Show calls and every close handler.
	/// </summary>
	private bool isDisplayed = false;
	
	private void OnInterstitialClicked(string location, PMCrossPromoApplication app) {
		if (InterstitialClickEvent != null) {
			InterstitialClickEvent(location, app);
		}	
	}
	
	private void OnInterstitialClosed(string location, PMCrossPromoApplication app) {
		if (InterstitialCloseEvent != null) {
			InterstitialCloseEvent(location, app);
		}	
	}
	
	private void OnInterstitialFail(string location, PMCrossPromoApplication app) {
		if (InterstitialFailEvent != null) {
			InterstitialFailEvent(location, app);
		}	
	}
	
	public event AdAction<string, PMCrossPromoApplication> BannerClickEvent;
	public event AdAction<string, PMCrossPromoApplication> BannerCloseEvent;
	public event AdAction<string, PMCrossPromoApplication> BannerFailEvent;
	public event AdAction<string, PMCrossPromoApplication> BannerHideEvent;
	
	private void OnBannerHide(string location, PMCrossPromoApplication app) {
		if (BannerHideEvent != null) {
			BannerHideEvent(location, app);
		}	
	}
	
	private void OnBannerClicked(string location, PMCrossPromoApplication app) {
		if (BannerClickEvent != null) {
			BannerClickEvent(location, app);
		}		
	}
	
	private void OnBannerClosed(string location, PMCrossPromoApplication app) {
		if (BannerCloseEvent != null) {
			BannerCloseEvent(location, app);
		}		
	}
	
	private void OnBannerFail(string location, PMCrossPromoApplication app) {
		if (BannerFailEvent != null) {
			BannerFailEvent(location, app);
		}		
	}
	
	public bool IsDisplayed {
		get {
			return isDisplayed;
		}
	}
	
	/// <summary>
	/// Touch handlers are wired here rather than in Initialize, so they exist before Initialize
	/// runs; SetConfiguration may later remove the backdrop pair.
	/// </summary>
	void Awake() {
		getItCollider.TouchDown += HandleTouchDownInterestital;
		getItCollider.TouchUp += HandleTouchUpInterestital;
		closeCollider.TouchDown += HandleTouchDownRedCross;
        closeCollider.TouchUp += HandleTouchUpRedCross;		
		dimnessCollider.TouchDown += HandleTouchDownDimness;
        dimnessCollider.TouchUp += HandleTouchUpDimness;
	}
	
	public void Initialize() {		
        
		//znalezienie guiCamery
        Camera[] cameras = Camera.allCameras;
        Camera guiCam = null;
        // The loop does not stop at a match, so the last camera with that name wins; with no match
        // pmCamera stays null and the parenting below throws.
        for (int i = 0; i != cameras.Length; ++i) {
            if (cameras[i].name == "ValvitixCamera") {
				guiCam = cameras[i];	
			}
        }
        pmCamera = guiCam;
		
		//umieszczanie obiektu w guicamerze
		transform.parent = pmCamera.transform;
		
		// Half a unit along the camera's forward axis puts the quads in front of it. The close
		// collider's world position is recorded next, before InitialCalculation moves it, so its
		// original z survives every later repositioning.
		transform.localPosition = Vector3.forward * 0.5f;	
		
		//obliczanie pozycji startowej closeColliidera - jednorazowe
		closeColliderPosition = closeCollider.transform.position;
		
		//obliczenie parametrów pierwszej instancji
		InitialCalculation();
		
		//ustawienie dodatkowej konfiguracji z pluginmanagera
		if (PluginManager.IsPluginManagerReady) {
			// Remote config is applied now only when the plugin manager is ready, and again on
			// every later configuration change through the subscription below.
			SetConfiguration();
		}
		
		//obsługa zmiany konfiguracji
		PlatformPluginManager.ConfigurationWasChangedEvent += SetConfiguration;
	}
	
	/// <summary>
	/// It only ever removes the backdrop handlers, so once the parameter reads FALSE, backdrop taps
	/// stop closing interstitials for the life of the object; removing a handler that is no longer
	/// subscribed has no effect.
	/// </summary>
	private void SetConfiguration() {
	    if (PluginManager.GetRemoteParameter("PM_DIMNESS_IS_COLLIDER") == "FALSE") {
    		dimnessCollider.TouchDown -= HandleTouchDownDimness;
    		dimnessCollider.TouchUp -= HandleTouchUpDimness;
	    }
	}
	
	
	/// <summary>
	/// Caches the screen state, places the close button at the screen corner, recomputes scales and
	/// hides all quads until the next Show sizes them.
	/// </summary>
	private void InitialCalculation() {
		
		//przypisanie obecnego rozmiaru ekranu
		unityWidth = Screen.width;
		unityHeight = Screen.height;
		unityAspect = pmCamera.aspect;
		
		//zmiana pozycji closeCollider zalezy od landscape/portrait
		Vector3 closePos;
        // The corner margin is 5% of the longer side. Landscape 1920x1080 gives x = 1824 and y =
        // 1080 - 96 = 984. Portrait 1080x1920 gives x = 1080 - 96 = 984 and y = 1920 - 96 = 1824.
        if (Screen.width > Screen.height)
		{
			closePos = pmCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.95f, Screen.height - Screen.width * 0.05f));
		} 
		else
		{
			closePos = pmCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.height * 0.05f, Screen.height - Screen.height * 0.05f));
		}
		closeCollider.transform.position = new Vector3(closePos.x,closePos.y,closeColliderPosition.z);
				
		CalculateScales();
		SetZeroSize();
	}
	
	/// <summary>
	/// Aspect is compared with exact float equality against the cached value.
	/// </summary>
	private bool IsScreenSizeChange() {
		
		if (unityWidth != Screen.width || unityHeight != Screen.height || unityAspect != pmCamera.aspect)
		{
			return true;
		}
		return false;
	}
	
	private void CalculateScales() {
		if (PMLogger.DEBUG) {                                   
            Debug.Log("ORTO SIZE=" + pmCamera.orthographicSize);
        }
	    //getItCollider scale
        interstitialScale = new Vector3(pmCamera.orthographicSize * 2 * pmCamera.aspect, pmCamera.orthographicSize * 2, 1);
		// orthographicSize is half the view height, so the scale above equals the visible world
		// area; size 5 at aspect 1.6 gives 16 by 10.
		if (PMLogger.DEBUG) {
							Debug.Log("PMCrossPromoObject :: CaluclateScales :: w=" + Screen.width + " h=" + Screen.height);
            Debug.Log("PMCrossPromoObject :: CaluclateScales :: CAMERA SCALE=" + pmCamera.aspect);
        }
		
		//dimnessCollider scale
        dimnessScale = new Vector3(pmCamera.orthographicSize * 2 * pmCamera.aspect, pmCamera.orthographicSize * 2, 1);
		if (PMLogger.DEBUG) {
            Debug.Log("PMCrossPromoObject :: CaluclateScales :: INTER SCALE=" + pmCamera.orthographicSize);
        }
		
        //closeCollider scale
		if (Screen.width > Screen.height)
		{
			// Landscape, and portrait through the last branch, both give a square of
			// orthographicSize * 0.2 * aspect per side; size 5 at aspect 1.6 gives 1.6.
			redCrossScale = new Vector3(pmCamera.orthographicSize * 0.2f * pmCamera.aspect, pmCamera.orthographicSize * 0.2f * pmCamera.aspect, 1);
		} 
		else if (Screen.width > Screen.height)
		{
			redCrossScale = new Vector3(pmCamera.orthographicSize * 0.2f, pmCamera.orthographicSize * 0.2f, 1);
		}
		else
		{
			redCrossScale = new Vector3(pmCamera.orthographicSize * 0.2f * pmCamera.aspect, pmCamera.orthographicSize * 0.2f * pmCamera.aspect, 1);
		}
	}
	
	/// <summary>
	/// Zero scale hides the quads and shrinks their colliders, so they cannot be touched while the
	/// object is idle.
	/// </summary>
	private void SetZeroSize() {
        closeCollider.gameObject.transform.localScale = Vector3.zero;
        getItCollider.gameObject.transform.localScale = Vector3.zero;
        dimnessCollider.gameObject.transform.localScale = Vector3.zero;
    }
	
	void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            // The close waits for the end of the frame before it runs.
            StartCoroutine(BackFromCrossPromo());
        }
    }

    private IEnumerator BackFromCrossPromo() {
        yield return new WaitForEndOfFrame();
        // Banners ignore Escape; only a displayed non-banner creative is closed, and isDisplayed
        // is cleared last, after the close event and the texture release.
        if (isDisplayed && creative.Type != PMCrossPromoCreativeType.banner) {
            PMCameraControler.DisableValvitixCamera();
            SetZeroSize();
            gameObject.SetActive(false);
            OnInterstitialClosed(location, creative.App);
			ClearMemory();
			isDisplayed = false;
        }
    }
	
	private void SetCorrectObjectSizeAndPos(PMCrossPromoCreative creative) {

        //if banner
        if (creative.Type == PMCrossPromoCreativeType.banner) {
            // Size comes before position because SetCorrectCreativePosition reads the renderer
            // bounds that the new scale produces.
            SetCorrectSizeAndPosForBanner(creative);
        }
        else //interstitial
        {
            SetCorrectSizeAndPosForInterstital(creative);
        }
		
        SetCorrectCreativePosition(creative);
    }

    /// <summary>
    /// Rect creatives are fitted inside 75% of the view, keeping the texture's aspect, while other
    /// non-banner types fill the whole view. The texture must already be on the material, which the
    /// Show methods ensure.
    /// </summary>
    private void SetCorrectSizeAndPosForInterstital(PMCrossPromoCreative creative) {
		//getItCollider scale (if rectangle set scale)
        if(creative.Type == PMCrossPromoCreativeType.rect) {
			
			float displayRatio = (float)Screen.height / (float)Screen.width;
			float rectInterstitialRatio = (float)getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture.height / 
				(float)getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture.width;
			
            // A 1080x1920 screen gives displayRatio 1.778, and a 600x500 texture has ratio 0.833,
            // which is smaller. So width takes 75% of the view width and height is scaled by
            // 0.833/1.778 = 0.469, keeping the on-screen shape at 600:500.
            if(rectInterstitialRatio < displayRatio) {
				getItCollider.gameObject.transform.localScale = new Vector3(interstitialScale.x * 0.75f,interstitialScale.y * 0.75f * (rectInterstitialRatio / displayRatio),interstitialScale.z);
			} else {
				getItCollider.gameObject.transform.localScale = new Vector3(interstitialScale.x * 0.75f * (displayRatio / rectInterstitialRatio),interstitialScale.y * 0.75f, interstitialScale.z);
			}
        } else {
            getItCollider.gameObject.transform.localScale = interstitialScale;
		}

        //closeCollider scale
        closeCollider.gameObject.transform.localScale = redCrossScale;

		
		//dimness
		float newDim;
		// A parseable remote value wins and is saved to PlayerPrefs; otherwise the saved value is
		// used; if neither parses, the backdrop alpha stays as it was.
		if(PluginManager.GetRemoteParameter("PM_CP_DIMNESS") != string.Empty && float.TryParse(PluginManager.GetRemoteParameter("PM_CP_DIMNESS"), out newDim)) {
            PlayerPrefs.SetString("PM_CP_DIMNESS", string.Empty + newDim);			
            SetDimness(newDim);
		} else if (PlayerPrefs.GetString("PM_CP_DIMNESS", string.Empty) != string.Empty && float.TryParse(PlayerPrefs.GetString("PM_CP_DIMNESS", string.Empty), out newDim)) {
            SetDimness(newDim);
		}
		
        //dimnessCollider scale
        dimnessCollider.gameObject.transform.localScale = dimnessScale;
    }

    /// <summary>
    /// Banners get no close button or backdrop; the texture is fitted, aspect kept, into a strip
    /// the full width of the screen and 10% of its height.
    /// </summary>
    private void SetCorrectSizeAndPosForBanner(PMCrossPromoCreative creative) {
		
        //closeCollider scale
        closeCollider.gameObject.transform.localScale = Vector3.zero;
		
        //getItCollider scale
		
        float displayRatio = ((float)Screen.height * 0.1f) / (float)Screen.width;
        float rectInterstitialRatio = (float)getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture.height / 
                   (float)getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture.width;
		
        // At 1920x1080, displayRatio is 108/1920 = 0.05625. A 320x50 texture has ratio 0.15625,
        // which is larger, so height is 10% of the view height and width is that height divided by
        // 0.15625, which is 6.4 times the height.
        if(rectInterstitialRatio < displayRatio) {
			getItCollider.gameObject.transform.localScale = new Vector3(interstitialScale.x, interstitialScale.x * rectInterstitialRatio, interstitialScale.z);
		} else {
			getItCollider.gameObject.transform.localScale = new Vector3(interstitialScale.y * 0.1f / rectInterstitialRatio,interstitialScale.y * 0.1f , interstitialScale.z);
		}
        //dimnessCollider scale
        dimnessCollider.gameObject.transform.localScale = Vector3.zero;
    }

	/// <summary>
	/// Clamps alpha to 0..1, so 1.5 becomes 1 and -0.2 becomes 0, then changes only the alpha of
	/// the backdrop material's color.
	/// </summary>
	private void SetDimness(float dimnessAlpha) {
		
		if (dimnessAlpha < 0f)
		{
			dimnessAlpha = 0f;
		} 
		else if (dimnessAlpha > 1)
		{
			dimnessAlpha = 1;
		}
		Color dimnesssColor = dimnessCollider.gameObject.GetComponent<Renderer>().material.color;
		dimnesssColor.a = dimnessAlpha;
		dimnessCollider.gameObject.GetComponent<Renderer>().material.color = dimnesssColor;
		if (PMLogger.DEBUG) {
			Debug.Log("DIMNESS="+dimnessCollider.gameObject.GetComponent<Renderer>().material.color.a);
		}
	}
	private void SetCorrectCreativePosition(PMCrossPromoCreative creative) {
        // Centres the creative in x and y on its parent while keeping its depth.
        getItCollider.transform.localPosition = new Vector3(0f, 0f, getItCollider.transform.localPosition.z);
		if (creative.Type == PMCrossPromoCreativeType.banner) {
			// Screen point (0,0) is the bottom-left corner in Unity, so the banner is raised by
			// half its rendered height to sit on the screen's bottom edge.
			Vector3 topLeft = pmCamera.ScreenToWorldPoint(new Vector3(0f,0f));
			getItCollider.transform.position = new Vector3(getItCollider.transform.position.x,topLeft.y + getItCollider.gameObject.GetComponent<Renderer>().bounds.size.y * 0.5f,getItCollider.transform.position.z);
		} else { 
			SetCorrectClosePosition(creative);
		}
    }

    private void SetCorrectClosePosition(PMCrossPromoCreative creative) {
		
		//zmiana pozycji closeCollider zalezy od landscape/portrait/interstital/banner
		Vector3 closePos;
		// Rect creatives get the close button on the top-right corner of their rendered bounds;
		// full-view creatives get the screen corner, and for a square screen both corner formulas
		// give the same point.
		if (creative.Type == PMCrossPromoCreativeType.rect)
		{
			closePos = new Vector3(getItCollider.gameObject.GetComponent<Renderer>().bounds.center.x + (getItCollider.gameObject.GetComponent<Renderer>().bounds.size.x / 2), getItCollider.gameObject.GetComponent<Renderer>().bounds.center.y + (getItCollider.gameObject.GetComponent<Renderer>().bounds.size.y / 2));
			
		} else if (Screen.width >= Screen.height) {
			closePos = pmCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.95f, Screen.height - Screen.width * 0.05f));
		} else {
			closePos = pmCamera.ScreenToWorldPoint(new Vector3(Screen.width - Screen.height * 0.05f, Screen.height - Screen.height * 0.05f));
		}
		
		closeCollider.transform.position = new Vector3(closePos.x,closePos.y,closeColliderPosition.z);	
    }

    public void ShowInterstitial(PMCrossPromoCreative creative, string location, Texture2D tex) {
		
		// Layout is recomputed before the display check, so even a rejected call refreshes it
		// after a resize.
		if (IsScreenSizeChange()) {
			InitialCalculation();	
		}
		
        // If a creative is already up, the state and the current creative are left untouched, and
        // the fail event reports the requested location and app.
        if (!isDisplayed) {			
			PMCameraControler.EnableValvitixCamera();
			isDisplayed = true;
			
            this.location = location;
            this.creative = creative;			
			creative.App.WasDisplayed();

            getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture = tex;

            SetCorrectObjectSizeAndPos(creative);

            pmCamera.gameObject.SetActive(true);
            gameObject.SetActive(true);

        } else {
            if (PMLogger.DEBUG) {
                PMLogger.Log("ATTENTION PMCrossPromoObject DisplayInterstitial can't display interstital, reason: still don't ended diaplaying other creative");
            }
			OnInterstitialFail(location, creative.App);
        }
    }

    /// <summary>
    /// isReload lets a displayed banner be replaced without failing; the camera is enabled only on
    /// a non-reload call.
    /// </summary>
    public void ShowBanner(PMCrossPromoCreative creative, string location, Texture2D tex, bool isReload = false) {
		
		if (IsScreenSizeChange()) {
			InitialCalculation();	
		}
		
        if (!isDisplayed || isReload) {			
			if (!isReload) {
				PMCameraControler.EnableValvitixCamera();
			} else if (isDisplayed && getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture != tex) {
				ClearMemory();
			}
			isDisplayed = true;
			
            this.location = location;
            this.creative = creative;			
			creative.App.WasDisplayed();
			
            getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture = tex;

            SetCorrectObjectSizeAndPos(creative);

            pmCamera.gameObject.SetActive(true);
            gameObject.SetActive(true);
        } else {
            if (PMLogger.DEBUG) {
                PMLogger.Log("ATTENTION PMCrossPromoObject DisplayBanner can't display banner, reason: still don't ended diaplaying other creative");
            }
			OnBannerFail(location, creative.App);
        }
    }
	
    public void HideBanner() {
        // Acts only on a displayed banner; with an interstitial up, this does nothing and fires no
        // event.
        if (isDisplayed && creative.Type == PMCrossPromoCreativeType.banner) {
			PMCameraControler.DisableValvitixCamera();
            
			SetZeroSize();
            gameObject.SetActive(false);
            OnBannerHide(location, creative.App);
			ClearMemory();
			isDisplayed = false;
        }
    }

    /// <summary>
    /// The material reference is cleared before the texture object is destroyed. The close paths
    /// call this after firing their events.
    /// </summary>
    public void ClearMemory() {
        Texture tex = getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture;
        getItCollider.gameObject.GetComponent<Renderer>().material.mainTexture = null;
        Destroy(tex);
    }
	
	/// <summary>
	/// Same teardown order as the Escape path and RegisterDimnessClick: disable the camera, zero
	/// the quads, deactivate, fire the close event, free the texture, then clear isDisplayed.
	/// </summary>
	private void RegisterRedCrossClick() {
        if (isDisplayed && creative.Type != PMCrossPromoCreativeType.banner) {
			PMCameraControler.DisableValvitixCamera();

            SetZeroSize();
            gameObject.SetActive(false);
            OnInterstitialClosed(location, creative.App);
			ClearMemory();
			isDisplayed = false;
        }
    }
	
	private void RegisterDimnessClick() {
        if (isDisplayed && creative.Type != PMCrossPromoCreativeType.banner) {
            PMCameraControler.DisableValvitixCamera();

            SetZeroSize();
            gameObject.SetActive(false);
            OnInterstitialClosed(location, creative.App);
			ClearMemory();
			isDisplayed = false;
        }
    }
	
	private void RegisterCrossPromoClick() {
        if (isDisplayed) {
            // A banner click opens the store page and the banner stays on screen with isDisplayed
            // unchanged; an interstitial click also closes it and reports a click instead of a
            // close.
            if (creative.Type == PMCrossPromoCreativeType.banner) {
                PluginManager.DisplayAppInStore(creative.App.appId);
                OnBannerClicked(location, creative.App);
            } else {
                PMCameraControler.DisableValvitixCamera();
                PluginManager.DisplayAppInStore(creative.App.appId);

                SetZeroSize();
                gameObject.SetActive(false);
                OnInterstitialClicked(location, creative.App);
				ClearMemory();
				isDisplayed = false;
            }
        }
    }
	
	/// <summary>
	/// Static, so shared by every instance; each touch-up handler acts only while it is false.
	/// </summary>
	private static bool clickRegistered = false;
	
	/// <summary>
	/// All six handlers ignore touches while the object is inactive; touch-down only logs, and the
	/// actions run on touch-up.
	/// </summary>
	private void HandleTouchDownInterestital(ObserverTouchPMGUI touch) {
		if (!gameObject.activeSelf) {
			return;
		}
        if (PMLogger.DEBUG) {
            PMLogger.Log("CROSS PROMO TOUCH DOWN");
        }
    }
	
	private void HandleTouchUpInterestital(ObserverTouchPMGUI touch) {
		if (!gameObject.activeSelf) {
			return;
		}
        if (PMLogger.DEBUG) {
            PMLogger.Log("CROSS PROMO TOUCH UP");
        }
		if(!clickRegistered)
			RegisterCrossPromoClick();        
    }
	
	private void HandleTouchDownRedCross(ObserverTouchPMGUI touch) {
		if (!gameObject.activeSelf) {
			return;
		}
        if (PMLogger.DEBUG) {
            PMLogger.Log("RED CROSS TOUCH DOWN");
        }
    }
	
    private void HandleTouchUpRedCross(ObserverTouchPMGUI touch) {
		if (!gameObject.activeSelf) {
			return;
		}
        if (PMLogger.DEBUG) {
            PMLogger.Log("RED CROSS TOUCH UP");
        }
		if(!clickRegistered)
			RegisterRedCrossClick();
    }
	
	private void HandleTouchDownDimness(ObserverTouchPMGUI touch) {
		if (!gameObject.activeSelf) {
			return;
		}
        if (PMLogger.DEBUG) {
            PMLogger.Log("DIMNESS TOUCH DOWN");
        }
    }
	
    private void HandleTouchUpDimness(ObserverTouchPMGUI touch) {
		if (!gameObject.activeSelf) {
			return;
		}
        if (PMLogger.DEBUG) {
            PMLogger.Log("DIMNESS TOUCH UP");
        }
		if(!clickRegistered)    	
        	RegisterDimnessClick();
    }
}
