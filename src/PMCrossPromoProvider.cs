/*
 * Adapts the PMCrossPromoMechanism singleton to the ad, banner and cached-interstitial provider
 * interfaces, always using the location "DEFAULT". InitializeOnStart must run first: it creates
 * the mechanism if none exists and subscribes to its events. When an interstitial finishes or
 * fails, isAdShow is cleared and a fresh cache is requested; after the frame ends, touches are
 * re-enabled before EndOfAdEvent or AdFailEvent is raised. Banner state lives in isBannerShowed,
 * which the mechanism's hide, fail and finish events clear.
 */
using UnityEngine;
using System.Collections;
using BRANODEX.Utils;


public class PMCrossPromoProvider : MonoBehaviour, IAdsProvider, IBannerProvider, ICachedInterstital, IProvider, ITouchesDisablingPossible
{
    private bool isProviderEnable = true;
    private bool isBannerEnable = true;
	
	//false back from background
	public event AdAction FalseBackFromBackgroundEvent;
	
	private void OnFalseBackFromBackground() {
		if(FalseBackFromBackgroundEvent != null){
			FalseBackFromBackgroundEvent();	
		}
	}
	
	private bool isAdShow = false;
	
    //touches Enable/Disable
	public event AdAction TouchesEnableEvent;
	public event AdAction TouchesDisableEvent;
	
	private void OnTouchesEnable() {
		if (TouchesEnableEvent != null) {
			TouchesEnableEvent();	
		}
	}
	
	private void OnTouchesDisable() {
		if (TouchesDisableEvent != null) {
			TouchesDisableEvent();
		}
	}
	
    protected PMCrossPromoMechanism crossPromoMechanism;
	
	/// <summary>
	/// Call once: each call adds every handler again, so mechanism events would be handled more
	/// than once. The parent is changed only when one is given.
	/// </summary>
	public void InitializeOnStart(Transform parent) {
        
        if (PMLogger.DEBUG) {
            PMLogger.Log("Start PM Cross Promo Provider Initialization");
        }
		
        if (parent != null) {
            transform.parent = parent;
        }
        // The mechanism is created under this provider's transform only if no instance exists yet;
        // otherwise the existing one is reused.
        if (!PMCrossPromoMechanism.ExistsInstance) {
            PMCrossPromoMechanism.StartCrossPromoMechanism(transform);
        }

        crossPromoMechanism = PMCrossPromoMechanism.Instance;
		crossPromoMechanism.TouchesDisableEvent += OnTouchesDisable;

		//interstitial callbacks
        crossPromoMechanism.InterstitialFailEvent += OnInterstitialFail;
        crossPromoMechanism.InterstitialFinnishedEvent += OnInterstitialFinnished;
		//banner callbacks
        crossPromoMechanism.BannerFailEvent += OnBannerIsNotShown;
        // A failed banner and a finished banner both go to the same handler, so subscribers see
        // the end of a banner as BannerIsNotShownEvent.
        crossPromoMechanism.BannerFinnishedEvent += OnBannerIsNotShown;
        crossPromoMechanism.BannerClickedEvent += OnClickBanner;
        crossPromoMechanism.BannerHideEvent += OnBannerHide;

        // The first cache is requested once the mechanism reports init success, and that handler
        // then unsubscribes itself.
        crossPromoMechanism.CrossPromoInitSuccessEvent += OnCrossPromoInitSuccess;
        if (PMLogger.DEBUG) {
            PMLogger.Log("End PM Cross Promo Provider Initialization");
        }
    }
	
	/// <summary>
	/// The ids are ignored; this only forwards to InitializeOnStart.
	/// </summary>
	public void Initialize(Transform parent, string[] ids) {
		if (PMLogger.DEBUG) {
			PMLogger.Log("There is NO PM Cross Promo Provider Initialization in this method");
		}
		InitializeOnStart(parent);
	}
	
	private bool isBannerShowed = false;
    

    // properties
    public bool IsProviderEnable {
        get {
            return isProviderEnable;
        }
        set {
            isProviderEnable = value;
        }
    }

    #region INTERSTITAL

    private void OnEndOfAd() {
        if (EndOfAdEvent != null) {
            EndOfAdEvent();
        }
    }

    private void OnAdFail() {
        if (AdFailEvent != null) {
            AdFailEvent();
        }
    }

    private void OnEndOfMoreGames() {
        if (EndOfMoreGamesEvent != null) {
            EndOfMoreGamesEvent();
        }
    }

    public event AdAction AdFailEvent;
    public event AdAction EndOfAdEvent;
    public event AdAction EndOfMoreGamesEvent;
	
	
	private void OnInterstitialFinnished(string location)
	{
		isAdShow = false;
		// The callback's location is ignored; the next interstitial is cached under "DEFAULT" only
		// if it is not already cached.
		StartCoroutine(WaitBeforeEndOfAd());
        if (!crossPromoMechanism.IsCachedInterstital("DEFAULT"))
        {
            crossPromoMechanism.CacheInterstital("DEFAULT");
        }
	}
	
	private void OnInterstitialFail(string location)
	{
		isAdShow = false;
		StartCoroutine(WaitBeforeFail());
        if (!crossPromoMechanism.IsCachedInterstital("DEFAULT"))
        {
            crossPromoMechanism.CacheInterstital("DEFAULT");
        }
	}

    /// <summary>
    /// Always returns true; the outcome arrives later through EndOfAdEvent or AdFailEvent, and
    /// isAdShow stays true until then.
    /// </summary>
    public bool ShowAd() {
		
		isAdShow = true;
		crossPromoMechanism.ShowInterstital("DEFAULT", false);
		
        return true;
    }

    public bool ShowMoreGames() {
        return false;
    }

    /// <summary>
    /// Always false; the real cache state comes from IsInterstitalCached.
    /// </summary>
    public bool IsCached {
        get {
            return false;
        }
    }

    public bool IsAdShowed {
        get {
            return isAdShow;
        }
    }
	
    public void CacheInterstital()
    {
        if (!crossPromoMechanism.IsCachedInterstital("DEFAULT"))
        {
            crossPromoMechanism.CacheInterstital("DEFAULT");
        }
    }

    public bool IsInterstitalCached()
    {
        if (crossPromoMechanism.IsCachedInterstital("DEFAULT"))
        {
            return true;
        }
        return false;
    }
	
	private void OnCrossPromoInitSuccess()
	{
		crossPromoMechanism.CrossPromoInitSuccessEvent -= OnCrossPromoInitSuccess;
        if (!crossPromoMechanism.IsCachedInterstital("DEFAULT"))
        {
            crossPromoMechanism.CacheInterstital("DEFAULT");
        }
	}
	
	private void OnInterstitialCacheFinnished(string location)
	{
		
	}
	
	private void OnInterstitialCacheFail(string location)
	{
	}
	
    /// <summary>
    /// Touches are re-enabled before the fail event, so its listeners run with input already
    /// restored.
    /// </summary>
    private IEnumerator WaitBeforeFail() {
        yield return new WaitForEndOfFrame();
		OnTouchesEnable();
        OnAdFail();
    }
	
	private IEnumerator WaitBeforeEndOfAd() {
		yield return new WaitForEndOfFrame();
		OnTouchesEnable();
		OnEndOfAd();
	}

    #endregion

    #region BANNER

        public bool IsBannerShowed {
            get {
                return isBannerShowed;
            }
        }

        public bool IsBannerEnable {
            get {
                return isBannerEnable;
            }
            set {
                isBannerEnable = value;
            }
        }

    public event AdActionString ClickOnBannerEvent;
    public event AdAction BannerHideEvent;
    public event AdAction BannerIsNotShownEvent;
	

    private void OnClickBanner(string location) {
        if (ClickOnBannerEvent != null) {
            // Subscribers receive the fixed tag "CP", not the location the mechanism reported.
            ClickOnBannerEvent("CP");
        }
    }

    private void OnBannerHide(string location) {
		// The flag clears even with no subscribers; the deferred event is scheduled only if
		// someone is subscribed at this moment.
		isBannerShowed = false;
        if (BannerHideEvent != null) {
            StartCoroutine(WaitBeforeBannerHide());
        }
    }

    private void OnBannerIsNotShown(string location) {
		isBannerShowed = false;
        if (BannerIsNotShownEvent != null) {
            StartCoroutine(WaitBeforeBannerFail());
        }
    }

    /// <summary>
    /// bannerPosition is ignored, and isBannerShowed is set before the mechanism reports anything.
    /// </summary>
    public bool ShowBanner(BannerPosition bannerPosition) {
				
		isBannerShowed = true;
		
        crossPromoMechanism.ShowBanner("DEFAULT");

        return true;
    }

    public bool HideBanner() {
        // Returns true whether or not a banner was showing.
        if (isBannerShowed) {
            crossPromoMechanism.HideBanner();
        }
        return true;
    }

    private IEnumerator WaitBeforeBannerFail() {
        yield return new WaitForEndOfFrame();
        BannerIsNotShownEvent();
    }

    private IEnumerator WaitBeforeBannerHide() {
        yield return new WaitForEndOfFrame();
        BannerHideEvent();
    }

    #endregion
}
