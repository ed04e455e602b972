using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// What every platform's plugin manager shares: the configuration (local parameters, the remote XML),
/// the providers, the ad sequences and the helpers that show ads, banners, videos and icons, and the
/// events that PluginManager hands on to the game. A platform overrides what it does its own way.
/// </summary>
public abstract class PlatformPluginManager : MonoBehaviour, IPlatformPluginManager
{
    #region Events
    public event AdActionString StartWithShortcutItemEvent;
    protected void OnStartWithShortcutItem (string value)
    {
        if (StartWithShortcutItemEvent != null) StartWithShortcutItemEvent(value);
    }
    public event AdActionStrings CheckAppsInstalledEvent;
    protected void OnCheckAppsInstalled (string[] value)
    {
        if (CheckAppsInstalledEvent != null) CheckAppsInstalledEvent(value);
    }
    public event AdAction DisableAllTouchesEvent;
    protected void OnDisableAllTouches ()
    {
        if (DisableAllTouchesEvent != null) DisableAllTouchesEvent();
    }
    public event AdAction EnableAllTouchesEvent;
    protected void OnEnableAllTouches ()
    {
        if (EnableAllTouchesEvent != null) EnableAllTouchesEvent();
    }
    public event AdAction EndOfAdEvent;
    protected void OnEndOfAd ()
    {
        if (EndOfAdEvent != null) EndOfAdEvent();
    }
    public event AdAction AdFailEvent;
    protected void OnAdFail ()
    {
        if (AdFailEvent != null) AdFailEvent();
    }
    public event AdActionDoubleString GetWorldRankWithLeaderboardKeyEvent;
    protected void OnGetWorldRankSucesfull (string value1, string value2)
    {
        if (GetWorldRankWithLeaderboardKeyEvent != null) GetWorldRankWithLeaderboardKeyEvent(value1, value2);
    }
    public event AdActionDoubleString GetBestRankWithLeaderboardEvent;
    protected void OnGetBestRankSuccess (string value1, string value2)
    {
        if (GetBestRankWithLeaderboardEvent != null) GetBestRankWithLeaderboardEvent(value1, value2);
    }
    public event AdActionString GetWorldRankSucesfullEvent;
    protected void OnGetWorldRankSucesfull (string value)
    {
        if (GetWorldRankSucesfullEvent != null) GetWorldRankSucesfullEvent(value);
    }
    public event AdAction GetWorldRankFailEvent;
    protected void OnGetWorldRankFail ()
    {
        if (GetWorldRankFailEvent != null) GetWorldRankFailEvent();
    }
    public event AdAction LoginInGCSuccessfullEvent;
    protected void OnLoginInGCSuccessfull ()
    {
        if (LoginInGCSuccessfullEvent != null) LoginInGCSuccessfullEvent();
    }
    public event AdAction LoginInGCFailEvent;
    protected void OnLoginInGCFail ()
    {
        if (LoginInGCFailEvent != null) LoginInGCFailEvent();
    }
    public event AdAction LoggedOutGCEvent;
    protected void OnLoggedOutGC ()
    {
        if (LoggedOutGCEvent != null) LoggedOutGCEvent();
    }
    public event AdActionString GetBestRankSuccessEvent;
    protected void OnGetBestRankSuccess (string value)
    {
        if (GetBestRankSuccessEvent != null) GetBestRankSuccessEvent(value);
    }
    public event AdAction GetBestRankFailEvent;
    protected void OnGetBestRankFail ()
    {
        if (GetBestRankFailEvent != null) GetBestRankFailEvent();
    }
    public event AdActionInt CheckCloudSuccessEvent;
    protected void OnCheckCloudSuccess (int value)
    {
        if (CheckCloudSuccessEvent != null) CheckCloudSuccessEvent(value);
    }
    public event AdAction CheckCloudFailEvent;
    protected void OnCheckCloudFail ()
    {
        if (CheckCloudFailEvent != null) CheckCloudFailEvent();
    }
    public event AdAction <byte[]> LoadCloudSuccessEvent;
    protected void OnLoadCloudSuccess (byte[] value)
    {
        if (LoadCloudSuccessEvent != null) LoadCloudSuccessEvent(value);
    }
    public event AdAction LoadCloudFailEvent;
    protected void OnLoadCloudFail ()
    {
        if (LoadCloudFailEvent != null) LoadCloudFailEvent();
    }
    public event AdAction SaveCloudSuccessEvent;
    protected void OnSaveCloudSuccess ()
    {
        if (SaveCloudSuccessEvent != null) SaveCloudSuccessEvent();
    }
    public event AdAction SaveCloudFailEvent;
    protected void OnSaveCloudFail ()
    {
        if (SaveCloudFailEvent != null) SaveCloudFailEvent();
    }
    public event AdActionString SelectCloudSuccessEvent;
    protected void OnSelectCloudSuccess (string value)
    {
        if (SelectCloudSuccessEvent != null) SelectCloudSuccessEvent(value);
    }
    public event AdAction SelectCloudFailEvent;
    protected void OnSelectCloudFail ()
    {
        if (SelectCloudFailEvent != null) SelectCloudFailEvent();
    }
    public event AdAction BackFromBackgroundEvent;
    protected void OnBackFromBackground ()
    {
        if (BackFromBackgroundEvent != null) BackFromBackgroundEvent();
    }
    public event AdAction PluginManagerMakePauseEvent;
    protected void OnPluginManagerMakePause ()
    {
        if (PluginManagerMakePauseEvent != null) PluginManagerMakePauseEvent();
    }
    public event AdAction PluginManagerIsReadyEvent;
    protected void OnPluginManagerIsReady ()
    {
        if (PluginManagerIsReadyEvent != null) PluginManagerIsReadyEvent();
    }
    public event AdActionString StoreFailToOpenEvent;
    protected void OnStoreFailToOpen (string value)
    {
        if (StoreFailToOpenEvent != null) StoreFailToOpenEvent(value);
    }
    public event AdActionString StoreIsOpenEvent;
    protected void OnStoreIsOpen (string value)
    {
        if (StoreIsOpenEvent != null) StoreIsOpenEvent(value);
    }
    public event AdActionString StoreWasClosedEvent;
    protected void OnStoreWasClosed (string value)
    {
        if (StoreWasClosedEvent != null) StoreWasClosedEvent(value);
    }
    public event AdActionString PurchaseSucesfullEvent;
    protected void OnPurchaseSucesfull (string value)
    {
        buyingInAppInProgress = false;
        if (PurchaseSucesfullEvent != null) PurchaseSucesfullEvent(value);
    }
    public event AdActionString PurchaseFailEvent;
    protected void OnPurchaseFail (string value)
    {
        buyingInAppInProgress = false;
        if (PurchaseFailEvent != null) PurchaseFailEvent(value);
    }
    public event AdAction RestoreInappsSuccessfullEvent;
    protected void OnRestoreInappsSuccesssfull ()
    {
        if (RestoreInappsSuccessfullEvent != null) RestoreInappsSuccessfullEvent();
    }
    public event AdAction RestoreInappsFailEvent;
    protected void OnRestoreInappsFail ()
    {
        if (RestoreInappsFailEvent != null) RestoreInappsFailEvent();
    }
    public event AdAction InitInappsSuccessfullEvent;
    protected void OnInitInappsSuccessfull ()
    {
        if (InitInappsSuccessfullEvent != null) InitInappsSuccessfullEvent();
    }
    public event AdAction InitInappsFailEvent;
    protected void OnInitInappsFail ()
    {
        if (InitInappsFailEvent != null) InitInappsFailEvent();
    }
    public event AdActionString PopupButtonClickEvent;
    protected void OnPopupClick (string value)
    {
        etceteraDisplayed = false;
        if (PopupButtonClickEvent != null) PopupButtonClickEvent(value);
    }
    public event AdAction PopupCancelledEvent;
    protected void OnPopupCancelled ()
    {
        etceteraDisplayed = false;
        if (PopupCancelledEvent != null) PopupCancelledEvent();
    }
    public event AdActionString PromptWithOneFieldFinishedEvent;
    protected void OnPomptFinished (string value)
    {
        etceteraDisplayed = false;
        if (PromptWithOneFieldFinishedEvent != null) PromptWithOneFieldFinishedEvent(value);
    }
    public event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
    protected void OnPomptFinished (string value1, string value2)
    {
        etceteraDisplayed = false;
        if (PromptWithTwoFieldFinishedEvent != null) PromptWithTwoFieldFinishedEvent(value1, value2);
    }
    public event AdAction PromptCancelledEvent;
    protected void OnPomptCancelled ()
    {
        etceteraDisplayed = false;
        if (PromptCancelledEvent != null) PromptCancelledEvent();
    }
    public event AdAction UpdatePopupFinnishedEvent;
    protected void OnUpdatePopupFinnished ()
    {
        if (UpdatePopupFinnishedEvent != null) UpdatePopupFinnishedEvent();
    }
    public event AdActionString InterstitialDisplayedEvent;
    protected void OnInterstitialDisplayed (string value)
    {
        if (InterstitialDisplayedEvent != null) InterstitialDisplayedEvent(value);
    }
    public event AdActionString InterstitialClickedEvent;
    protected void OnInterstitialClicked (string value)
    {
        if (InterstitialClickedEvent != null) InterstitialClickedEvent(value);
    }
    public event AdActionString VideoDisplayedEvent;
    protected void OnVideoDisplayed (string value)
    {
        if (VideoDisplayedEvent != null) VideoDisplayedEvent(value);
    }
    public event AdActionString VideoClickedEvent;
    protected void OnVideoClicked (string value)
    {
        if (VideoClickedEvent != null) VideoClickedEvent(value);
    }
    public event PMActionString InterstitialRequestedEvent;
    protected void OnInterstitialRequested (string value)
    {
        if (InterstitialRequestedEvent != null) InterstitialRequestedEvent(value);
    }
    public event PMActionString VideoRequestedEvent;
    protected void OnVideoRequested (string value)
    {
        if (VideoRequestedEvent != null) VideoRequestedEvent(value);
    }
    public event PMActionString InterstitialAvailableEvent;
    protected void OnInterstitialAvailable (string value)
    {
        if (InterstitialAvailableEvent != null) InterstitialAvailableEvent(value);
    }
    public event PMActionString VideoAvailableEvent;
    protected void OnVideoAvailable (string value)
    {
        if (VideoAvailableEvent != null) VideoAvailableEvent(value);
    }
    public event AdActionInt VideoWatchedWithSuccessEvent;
    protected void OnVideoWatchedWithSuccess (int value)
    {
        if (VideoWatchedWithSuccessEvent != null) VideoWatchedWithSuccessEvent(value);
    }
    public event AdAction FailWhileWathchingVideoEvent;
    protected void OnFailWhileWathchingVideo ()
    {
        if (FailWhileWathchingVideoEvent != null) FailWhileWathchingVideoEvent();
    }
    public event AdAction VideoWatchingCancelledEvent;
    protected void OnVideoWatchingCancelled ()
    {
        if (VideoWatchingCancelledEvent != null) VideoWatchingCancelledEvent();
    }
    public event AdAction FailWhileShowingOfferWallEvent;
    protected void OnFailWhileShowingOfferWall ()
    {
        if (FailWhileShowingOfferWallEvent != null) FailWhileShowingOfferWallEvent();
    }
    public event AdActionInt EarnPointsByOfferWallEvent;
    protected void OnEarnPointsByOfferWall (int value)
    {
        if (EarnPointsByOfferWallEvent != null) EarnPointsByOfferWallEvent(value);
    }
    public event AdAction <int, string> GetOfferWallPointsEvent;
    protected void OnGetOfferWallPoints (int value1, string value2)
    {
        if (GetOfferWallPointsEvent != null) GetOfferWallPointsEvent(value1, value2);
    }
    public event AdActionInt GetAllOfferWallPointsEvent;
    protected void OnGetAllOfferWallPoints (int value)
    {
        if (GetAllOfferWallPointsEvent != null) GetAllOfferWallPointsEvent(value);
    }
    public event AdAction FailToGetOfferWallPointsEvent;
    protected void OnFailToGetOfferWallPoints ()
    {
        if (FailToGetOfferWallPointsEvent != null) FailToGetOfferWallPointsEvent();
    }
    public event AdActionString ThumbnailReadyAtFilePathEvent;
    protected void OnThumbnailReadyAtFilePath (string value)
    {
        if (ThumbnailReadyAtFilePathEvent != null) ThumbnailReadyAtFilePathEvent(value);
    }
    public event AdAction ThumbnailLoadErrorEvent;
    protected void OnThumbnailLoadError ()
    {
        if (ThumbnailLoadErrorEvent != null) ThumbnailLoadErrorEvent();
    }
    public event AdAction <Texture2D> ThumbnailLoadSuccessEvent;
    protected void OnThumbnailLoadSuccess (Texture2D value)
    {
        if (ThumbnailLoadSuccessEvent != null) ThumbnailLoadSuccessEvent(value);
    }
    public event AdAction StartRecordingVideoEvent;
    protected void OnStartRecordingVideo ()
    {
        if (StartRecordingVideoEvent != null) StartRecordingVideoEvent();
    }
    public event AdAction StopRecordingVideoEvent;
    protected void OnStopRecordingVideo ()
    {
        if (StopRecordingVideoEvent != null) StopRecordingVideoEvent();
    }
    public event AdActionInt UploadVideoDidStartEvent;
    protected void OnUploadVideoDidStart (int value)
    {
        if (UploadVideoDidStartEvent != null) UploadVideoDidStartEvent(value);
    }
    public event AdAction <int, float> UploadVideoDidProgressEvent;
    protected void OnUploadVideoDidProgress (int value1, float value2)
    {
        if (UploadVideoDidProgressEvent != null) UploadVideoDidProgressEvent(value1, value2);
    }
    public event AdActionInt UploadVideoDidCompleteEvent;
    protected void OnUploadVideoDidComplete (int value)
    {
        if (UploadVideoDidCompleteEvent != null) UploadVideoDidCompleteEvent(value);
    }
    public event AdAction VideoManagerWasClosedEvent;
    protected void OnVideoManagerWasClosed ()
    {
        if (VideoManagerWasClosedEvent != null) VideoManagerWasClosedEvent();
    }
    public event AdAction LaunchAfterLocalNotificationEvent;
    protected void OnLaunchAfterLocalNotification ()
    {
        if (LaunchAfterLocalNotificationEvent != null) LaunchAfterLocalNotificationEvent();
    }
    public event AdAction LaunchAfterRemoteNotificationEvent;
    protected void OnLaunchAfterRemoteNotification ()
    {
        if (LaunchAfterRemoteNotificationEvent != null) LaunchAfterRemoteNotificationEvent();
    }
    public event AdAction <IDictionary> LaunchAfterRemoteNotificationWithParamsEvent;
    protected void OnLaunchAfterRemoteNotificationWithParams (IDictionary value)
    {
        if (LaunchAfterRemoteNotificationWithParamsEvent != null) LaunchAfterRemoteNotificationWithParamsEvent(value);
    }
    public event AdAction RefreshConfigSuccessEvent;
    protected void OnRefreshConfigSuccess ()
    {
        if (RefreshConfigSuccessEvent != null) RefreshConfigSuccessEvent();
    }
    public event AdAction RefreshConfigFailEvent;
    protected void OnRefreshConfigFail ()
    {
        if (RefreshConfigFailEvent != null) RefreshConfigFailEvent();
    }
    public event AdAction RateThisAppSuccessEvent;
    protected void OnRateThisAppSuccess ()
    {
        if (RateThisAppSuccessEvent != null) RateThisAppSuccessEvent();
    }
    public event AdAction RateThisAppFailEvent;
    protected void OnRateThisAppFail ()
    {
        if (RateThisAppFailEvent != null) RateThisAppFailEvent();
    }
    public event AdAction RateThisAppWasOpenEvent;
    protected void OnRateThisAppWasOpen ()
    {
        if (RateThisAppWasOpenEvent != null) RateThisAppWasOpenEvent();
    }
    public event AdAction <int, int> InteractiveIconWasShownEvent;
    protected void OnInteractiveIconWasShown (int value1, int value2)
    {
        if (InteractiveIconWasShownEvent != null) InteractiveIconWasShownEvent(value1, value2);
    }
    public event AdAction <int, int> InteractiveIconWasHiddenEvent;
    protected void OnInteractiveIconWasHidden (int value1, int value2)
    {
        if (InteractiveIconWasHiddenEvent != null) InteractiveIconWasHiddenEvent(value1, value2);
    }
    public event AdActionString TwitterFollowFailEvent;
    protected void OnTwitterFollowFail (string value)
    {
        if (TwitterFollowFailEvent != null) TwitterFollowFailEvent(value);
    }
    public event AdActionString TwitterFollowSuccessEvent;
    protected void OnTwitterFollowSuccess (string value)
    {
        if (TwitterFollowSuccessEvent != null) TwitterFollowSuccessEvent(value);
    }
    public event AdActionString TwitterCheckFollowFailEvent;
    protected void OnTwitterCheckFollowFail (string value)
    {
        if (TwitterCheckFollowFailEvent != null) TwitterCheckFollowFailEvent(value);
    }
    public event AdAction <string, bool> TwitterCheckFollowSuccessEvent;
    protected void OnTwitterCheckFollowSuccess (string value1, bool value2)
    {
        if (TwitterCheckFollowSuccessEvent != null) TwitterCheckFollowSuccessEvent(value1, value2);
    }
    public event AdAction FacebookIsInitializedEvent;
    protected void OnFacebookIsInitialized ()
    {
        if (FacebookIsInitializedEvent != null) FacebookIsInitializedEvent();
    }
    public event AdAction <PMFacebookInfo> FacebookLoginCompletedEvent;
    protected void OnFacebookLoginCompleted (PMFacebookInfo value)
    {
        if (FacebookLoginCompletedEvent != null) FacebookLoginCompletedEvent(value);
    }
    public event AdAction <Facebook.Unity.ILoginResult> FacebookLoginCompletedWithResultEvent;
    protected void OnFacebookLoginCompletedWithResult (Facebook.Unity.ILoginResult value)
    {
        if (FacebookLoginCompletedWithResultEvent != null) FacebookLoginCompletedWithResultEvent(value);
    }
    public event AdAction FacebookLoginFailEvent;
    protected void OnFacebookLoginFail ()
    {
        if (FacebookLoginFailEvent != null) FacebookLoginFailEvent();
    }
    public event AdAction FacebookInviteCompletedEvent;
    protected void OnFacebookInviteCompleted ()
    {
        if (FacebookInviteCompletedEvent != null) FacebookInviteCompletedEvent();
    }
    public event AdAction FacebookInviteFailEvent;
    protected void OnFacebookInviteFail ()
    {
        if (FacebookInviteFailEvent != null) FacebookInviteFailEvent();
    }
    public event AdAction FacebookShareCompletedEvent;
    protected void OnFacebookShareCompleted ()
    {
        if (FacebookShareCompletedEvent != null) FacebookShareCompletedEvent();
    }
    public event AdAction FacebookShareFailEvent;
    protected void OnFacebookShareFail ()
    {
        if (FacebookShareFailEvent != null) FacebookShareFailEvent();
    }
    public event AdAction FacebookAppRequestCompletedEvent;
    protected void OnFacebookAppRequestCompleted ()
    {
        if (FacebookAppRequestCompletedEvent != null) FacebookAppRequestCompletedEvent();
    }
    public event AdAction FacebookAppRequestFailEvent;
    protected void OnFacebookAppRequestFail ()
    {
        if (FacebookAppRequestFailEvent != null) FacebookAppRequestFailEvent();
    }
    public event AdActionString FacebookDeepLinkingEvent;
    protected void OnFacebookDeepLinking (string value)
    {
        if (FacebookDeepLinkingEvent != null) FacebookDeepLinkingEvent(value);
    }
    public event AdAction LaunchAfterFBNotificationEvent;
    protected void OnLaunchAfterFBNotification ()
    {
        if (LaunchAfterFBNotificationEvent != null) LaunchAfterFBNotificationEvent();
    }
    public event AdActionDoubleString ReceivePushEvent;
    protected void OnReceivePush (string value1, string value2)
    {
        pmPushes.Add(new PMPush { text = value1, when = value2 });
        if (ReceivePushEvent != null) ReceivePushEvent(value1, value2);
    }
    public event AdActionTripleString ReceivePushWithParamsEvent;
    protected void OnReceivePushWithParams (string value1, string value2, string value3)
    {
        if (ReceivePushWithParamsEvent != null) ReceivePushWithParamsEvent(value1, value2, value3);
    }
    public event AdActionString FailToGetRewardEvent;
    protected void OnFailToGetReward (string value)
    {
        if (FailToGetRewardEvent != null) FailToGetRewardEvent(value);
    }
    public event AdAction <string, int> GetRewardSuccessEvent;
    protected void OnGetRewardSuccess (string value1, int value2)
    {
        if (GetRewardSuccessEvent != null) GetRewardSuccessEvent(value1, value2);
    }
    #endregion

    #region Shared state
    public static string xmlUrl;
    public static PMFreePointsEarning freePoints;

    public static event AdAction ConfigurationWasChangedEvent;
    protected static void OnConfigurationWasChanged()
    {
        if (ConfigurationWasChangedEvent != null) ConfigurationWasChangedEvent();
    }

    protected PMProvidersManager providers;
    protected PMSemafor adShowed;
    protected bool moreGamesShowed;
    protected bool blockAllAds;
    protected bool gameCenterDisplayed;
    protected bool etceteraDisplayed;
    protected bool buyingInAppInProgress;
    protected string actualVersionOnAppstore = string.Empty;
    protected string updateString = string.Empty;
    protected string appId = string.Empty;
    protected string actualVersion = string.Empty;
    protected int[] actualVersionParts = new int[0];
    protected bool isLandscape;
    protected float xmlUpdateIntervalHours;
    protected Dictionary<string, string> localParameters;
    protected NewValvitixPrompt valvitixPrompt;
    protected PMBannersMechanism bannersMechanism;
    protected PMInteractiveIconsManager interactiveIconsManager;
    protected InteractiveAdsManager interactiveAdsManager;

    private Dictionary<string, PMXmlValue> remoteParameters;
    private List<PMPush> pmPushes = new List<PMPush>();
    private Dictionary<string, AdSequenceReader> adSequences = new Dictionary<string, AdSequenceReader>();
    private Dictionary<string, AdSequenceReader> moreGamesSequences = new Dictionary<string, AdSequenceReader>();
    private XmlLoader xmlLoader;
    private Queue<bool> configLoads = new Queue<bool>(); // each load under way, in the order asked: whether it is a refresh
    private bool isPluginManagerReady;
    private PMGameState gameState = PMGameState.main_menu;

    public Dictionary<string, PMXmlValue> RemoteParameters { get { return remoteParameters; } }
    public List<PMPush> PMPushes { get { return pmPushes; } }
    public Dictionary<string, string> LocalParameters { get { return localParameters; } }
    public bool IsPluginManagerReady { get { return isPluginManagerReady; } }
    public virtual bool displayGameCenterIcon { get { return true; } }
    #endregion

    #region Initialization
    /// <summary>
    /// Creates the helpers and the utility providers, then loads the remote configuration; the ad providers
    /// start when it is in, and PluginManagerIsReadyEvent follows.
    /// </summary>
    public virtual void Initialize()
    {
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} PlatformPluginManager Initialize");

        providers = new PMProvidersManager();
        adShowed = new PMSemafor("ad");
        PlayerPrefs.SetInt("PM_NUMBER_OF_STARTS", PlayerPrefs.GetInt("PM_NUMBER_OF_STARTS", 0) + 1);
        blockAllAds = PlayerPrefs.GetInt("PM_BLOCK_ADS_AFTER_INAPP", 0) == 1;

        GameObject go = new GameObject("PMActivityTracker", typeof(PMActivityTracker));
        go.transform.parent = transform;
        go.GetComponent<PMActivityTracker>().Initialize();

        go = new GameObject("PMAdTracker", typeof(PMAdTracker));
        go.transform.parent = transform;
        go.GetComponent<PMAdTracker>().Initialize();

        go = new GameObject("PMFreePointsEarning", typeof(PMFreePointsEarning));
        go.transform.parent = transform;
        freePoints = go.GetComponent<PMFreePointsEarning>();
        freePoints.Initialize(providers);
        freePoints.VideoWatchedWithSuccessEvent += OnVideoWatchedWithSuccess;
        freePoints.FailWhileWathchingVideoEvent += OnFailWhileWathchingVideo;
        freePoints.VideoWatchingCaneceledEvent += OnVideoWatchingCancelled;
        freePoints.FailWhileShowingOfferWallEvent += OnFailWhileShowingOfferWall;
        freePoints.EarnPointsByOfferWallEvent += OnEarnPointsByOfferWall;
        freePoints.GetOfferWallPointsEvent += OnGetOfferWallPoints;
        freePoints.GetAllOfferWallPointsEvent += OnGetAllOfferWallPoints;
        freePoints.FailToGetOfferWallPointsEvent += OnFailToGetOfferWallPoints;

        go = new GameObject("PMBannersMechanism", typeof(PMBannersMechanism));
        bannersMechanism = go.GetComponent<PMBannersMechanism>();
        bannersMechanism.Initialize(transform, this);

        go = new GameObject("PMInteractiveIconsManager", typeof(PMInteractiveIconsManager));
        interactiveIconsManager = go.GetComponent<PMInteractiveIconsManager>();
        interactiveIconsManager.Initialize(transform);
        interactiveIconsManager.InteractiveIconWasShownEvent += OnInteractiveIconWasShown;
        interactiveIconsManager.InteractiveIconWasHiddenEvent += OnInteractiveIconWasHidden;

        PMRewardForCode.InitIfDoesntExist(transform);
        PMRewardForCode.GetRewardSuccessEvent += OnGetRewardSuccess;
        PMRewardForCode.FailToGetRewardEvent += OnFailToGetReward;

        InitUtilityProviders();
        ConnectRateThisApp();

        xmlLoader = FindObjectOfType<XmlLoader>();
        xmlLoader.XmlLoadedEvent += OnConfigLoaded;
        xmlLoader.XmlLoadFailEvent += OnConfigFailed;
        configLoads.Enqueue(false);
        xmlLoader.LoadXml(xmlUrl);
    }

    public virtual void IsInitialized()
    {
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} PlatformPluginManager initialized, ready=" + isPluginManagerReady);
    }

    /// <summary>The answer to the oldest load under way: the first config makes the PluginManager ready, a refresh is told.</summary>
    void OnConfigLoaded(Dictionary<string, PMXmlValue> xmlParams)
    {
        PMUtils.PlayerPrefsSetDate("PM_CONFIG_LOADED_DATE", DateTime.Now);
        SetRemoteParameters(xmlParams);
        if (configLoads.Dequeue())
            OnRefreshConfigSuccess();
        else
            Ready();
    }

    void OnConfigFailed(string xmlPath)
    {
        if (configLoads.Dequeue())
        {
            OnRefreshConfigFail();
            return;
        }
        Debug.LogWarning("{PM} No remote configuration from " + xmlPath + ", starting without it");
        SetRemoteParameters(new Dictionary<string, PMXmlValue>());
        Ready();
    }

    void Ready()
    {
        PMCrossPromoMechanism.AfterFirstConfig = true;
        InitAdProviders();
        foreach (KeyValuePair<string, IProvider> provider in providers)
            ConnectProvider(provider.Key, provider.Value);
        freePoints.InitProviders(providers);
        isPluginManagerReady = true;
        InitInteractiveIconsAndAds();
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} PluginManager is ready");
        OnPluginManagerIsReady();
        PMHelper.StartDebug();
    }

    /// <summary>Takes the provider's touch blocking, tracking events and banners into the shared mechanisms.</summary>
    void ConnectProvider(string tag, IProvider provider)
    {
        if (provider is IBannerProvider)
            bannersMechanism.AdProvider(tag, provider as IBannerProvider);
        if (provider is ITouchesDisablingPossible)
        {
            ITouchesDisablingPossible touches = provider as ITouchesDisablingPossible;
            touches.TouchesDisableEvent -= OnDisableAllTouches;
            touches.TouchesDisableEvent += OnDisableAllTouches;
            touches.TouchesEnableEvent -= OnEnableAllTouches;
            touches.TouchesEnableEvent += OnEnableAllTouches;
        }
        if (provider is IInterstitialTracking)
        {
            IInterstitialTracking tracking = provider as IInterstitialTracking;
            tracking.InterstitialDisplayEvent -= OnInterstitialDisplayed;
            tracking.InterstitialDisplayEvent += OnInterstitialDisplayed;
            tracking.InterstitialClickedEvent -= OnInterstitialClicked;
            tracking.InterstitialClickedEvent += OnInterstitialClicked;
            tracking.GetInterstitalRequestEvent -= OnInterstitialRequested;
            tracking.GetInterstitalRequestEvent += OnInterstitialRequested;
            tracking.InterstitialCachedSuccessfulEvent -= OnInterstitialAvailable;
            tracking.InterstitialCachedSuccessfulEvent += OnInterstitialAvailable;
        }
        if (provider is IVideoTracking)
        {
            IVideoTracking tracking = provider as IVideoTracking;
            tracking.VideoDisplayEvent -= OnVideoDisplayed;
            tracking.VideoDisplayEvent += OnVideoDisplayed;
            tracking.VideoClickEvent -= OnVideoClicked;
            tracking.VideoClickEvent += OnVideoClicked;
            tracking.GetVideoRequestEvent -= OnVideoRequested;
            tracking.GetVideoRequestEvent += OnVideoRequested;
            tracking.VideoCachedSuccessfulEvent -= OnVideoAvailable;
            tracking.VideoCachedSuccessfulEvent += OnVideoAvailable;
        }
    }

    /// <summary>Takes a new remote configuration: its ad sequences, prompts and the change event.</summary>
    void SetRemoteParameters(Dictionary<string, PMXmlValue> xmlParams)
    {
        remoteParameters = xmlParams;
        adSequences.Clear();
        moreGamesSequences.Clear();
        bannersMechanism.ClearSequences();
        freePoints.ClearVideoAdsSequences();
        freePoints.ClearOfferWallsSequences();
        Dictionary<string, ValvitixPromptXmlValue> prompts = new Dictionary<string, ValvitixPromptXmlValue>();
        foreach (KeyValuePair<string, PMXmlValue> param in remoteParameters)
        {
            if (param.Value is ValvitixPromptXmlValue)
                prompts[Variant(param.Key, "VALVITIX_PROMPT_")] = param.Value as ValvitixPromptXmlValue;
            if (param.Value.Type != PMXmlValueType.sequence && !param.Key.Contains("_SEQUENCE_"))
                continue;
            AdSequenceReader sequence = new AdSequenceReader();
            sequence.LoadAdSequence(param.Value.ToString());
            if (param.Key.StartsWith("PM_ADS_SEQUENCE_"))
                adSequences[Variant(param.Key, "PM_ADS_SEQUENCE_")] = sequence;
            else if (param.Key.StartsWith("PM_MOREGAMES_SEQUENCE_"))
                moreGamesSequences[Variant(param.Key, "PM_MOREGAMES_SEQUENCE_")] = sequence;
            else if (param.Key.StartsWith("PM_BANNERS_SEQUENCE_"))
                bannersMechanism.AddSequence(Variant(param.Key, "PM_BANNERS_SEQUENCE_"), sequence);
            else if (param.Key.StartsWith("PM_VIDEOS_SEQUENCE_"))
                freePoints.AddVideoAdsSequence(Variant(param.Key, "PM_VIDEOS_SEQUENCE_").ToLower(), param.Value.ToString());
            else if (param.Key.StartsWith("PM_OFFERWALLS_SEQUENCE_"))
                freePoints.AddOfferWallsSequence(Variant(param.Key, "PM_OFFERWALLS_SEQUENCE_").ToLower(), param.Value.ToString());
        }
        if (valvitixPrompt == null)
        {
            GameObject go = new GameObject("NewValvitixPrompt", typeof(NewValvitixPrompt));
            valvitixPrompt = go.GetComponent<NewValvitixPrompt>();
            valvitixPrompt.DisableAllTouchesEvent += OnDisableAllTouches;
            valvitixPrompt.EnableAllTouchesEvent += OnEnableAllTouches;
        }
        valvitixPrompt.Initialize(transform, prompts);
        OnConfigurationWasChanged();
    }

    /// <summary>
    /// With the configuration in: the remote icon list (remote PM_INTERACTIVE_ICONS_URL) and the icons' rotation
    /// (PM_INTERACTIVE_ICONS_REFRESH_TIME, seconds), and the interactive ads when the scene holds the ValvitixBanner.
    /// </summary>
    void InitInteractiveIconsAndAds()
    {
        string iconsList = PluginManager.GetRemoteParameter("PM_INTERACTIVE_ICONS_URL");
        if (iconsList != string.Empty)
            interactiveIconsManager.LoadRemoteIconsList(iconsList);
        float refreshTime;
        if (float.TryParse(PluginManager.GetRemoteParameter("PM_INTERACTIVE_ICONS_REFRESH_TIME"), NumberStyles.Float, CultureInfo.InvariantCulture, out refreshTime))
            interactiveIconsManager.SetRefreshTime(refreshTime);

        if (ValvitixBanner.Instance == null || ValvitixBanner.Instance.bubbleManager == null)
        {
            if (PMLogger.DEBUG)
                PMLogger.Log("{PM} no ValvitixBanner in the scene, no interactive ads");
            return;
        }
        GameObject go = new GameObject("InteractiveAdsManager", typeof(InteractiveAdsManager));
        interactiveAdsManager = go.GetComponent<InteractiveAdsManager>();
        interactiveAdsManager.Initialize(transform);
        interactiveAdsManager.InteractiveAdWasFinishedEvent += OnInteractiveAdWasFinished;
    }

    void OnInteractiveAdWasFinished(string name)
    {
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} interactive ad " + name + " finished");
    }

    static string Variant(string key, string prefix)
    {
        return key.StartsWith(prefix) && key.Length > prefix.Length ? key.Substring(prefix.Length) : "DEFAULT";
    }

    protected abstract void InitUtilityProviders();
    protected abstract void InitAdProviders();
    #endregion

    #region Parse helpers
    protected int[] ParseVersion(string version)
    {
        string[] parts = (version ?? string.Empty).Split('.');
        List<int> numbers = new List<int>();
        for (int i = 0; i != parts.Length; i++)
        {
            int number;
            if (int.TryParse(parts[i], out number))
                numbers.Add(number);
        }
        return numbers.ToArray();
    }

    protected bool TryGetString(Dictionary<string, string> plist, string key, out string value)
    {
        if (plist.TryGetValue(key, out value))
            return true;
        Debug.LogError("{PM} plist has no key " + key);
        return false;
    }

    protected bool TryParseBool(Dictionary<string, string> plist, string key, out bool value)
    {
        string text;
        value = false;
        return TryGetString(plist, key, out text) && bool.TryParse(text, out value);
    }

    protected bool TryParseFloat(Dictionary<string, string> plist, string key, out float value)
    {
        string text;
        value = 0f;
        return TryGetString(plist, key, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    protected bool TryParseEnum<T>(Dictionary<string, string> plist, string key, out T value) where T : struct
    {
        value = default(T);
        string text;
        return plist.TryGetValue(key, out text) && Enum.TryParse(text, true, out value);
    }
    #endregion

    #region Ads
    public virtual void ShowAdIfPossible(bool rateIsAppAvailable)
    {
        ShowAdWithVariant("DEFAULT", false);
    }

    public virtual void ShowAdWithVariant(string adVariant, bool alwaysShow)
    {
        if ((blockAllAds && !alwaysShow) || adShowed.IsBlocked || moreGamesShowed || freePoints.IsDisplayed || !IsFunctionalityEnable(PMFunctionality.interestitials))
        {
            if (PMLogger.DEBUG)
                PMLogger.Log("{PM} ShowAdWithVariant " + adVariant + ": no ad now");
            return;
        }
        AdSequenceReader sequence = SequenceOf(adSequences, adVariant);
        if (sequence == null || sequence.Count == 0)
        {
            OnAdFail();
            return;
        }
        for (int i = 0; i != sequence.Count; i++)
        {
            Ad ad = sequence.GetNextAd();
            if (providers.ContainsKey(ad.Name) && !ad.LimitReached() && TryShowAd(ad))
            {
                adShowed.Block();
                return;
            }
        }
        OnAdFail();
    }

    public virtual bool IsAdCached(string adVariant)
    {
        AdSequenceReader sequence = SequenceOf(adSequences, adVariant);
        for (int i = 0; sequence != null && i != sequence.Count; i++)
        {
            if (providers.ContainsKey(sequence[i].Name) && providers[sequence[i].Name] is ICachedInterstital
                && (providers[sequence[i].Name] as ICachedInterstital).IsInterstitalCached())
                return true;
        }
        return false;
    }

    public virtual void CacheAdWithVariant(string adVariant)
    {
        AdSequenceReader sequence = SequenceOf(adSequences, adVariant);
        for (int i = 0; sequence != null && i != sequence.Count; i++)
        {
            if (providers.ContainsKey(sequence[i].Name) && providers[sequence[i].Name] is ICachedInterstital)
                (providers[sequence[i].Name] as ICachedInterstital).CacheInterstital();
        }
    }

    public virtual void ShowCachedAdWithVariant(string adVariant)
    {
        if (blockAllAds || adShowed.IsBlocked || moreGamesShowed || freePoints.IsDisplayed || !IsFunctionalityEnable(PMFunctionality.interestitials))
            return;
        AdSequenceReader sequence = SequenceOf(adSequences, adVariant);
        for (int i = 0; sequence != null && i != sequence.Count; i++)
        {
            Ad ad = sequence[i];
            if (providers.ContainsKey(ad.Name) && providers[ad.Name] is ICachedInterstital
                && (providers[ad.Name] as ICachedInterstital).IsInterstitalCached() && TryShowAd(ad))
            {
                adShowed.Block();
                return;
            }
        }
        OnAdFail();
    }

    public virtual void ShowMoreGames()
    {
        if (adShowed.IsBlocked || moreGamesShowed || freePoints.IsDisplayed || !IsFunctionalityEnable(PMFunctionality.more_games))
            return;
        AdSequenceReader sequence = SequenceOf(moreGamesSequences, "DEFAULT");
        for (int i = 0; sequence != null && i != sequence.Count; i++)
        {
            Ad ad = sequence.GetNextAd();
            if (providers.ContainsKey(ad.Name) && TryShowMoreGames(ad))
            {
                moreGamesShowed = true;
                return;
            }
        }
        OnAdFail();
    }

    AdSequenceReader SequenceOf(Dictionary<string, AdSequenceReader> sequences, string variant)
    {
        if (sequences.ContainsKey(variant))
            return sequences[variant];
        return sequences.ContainsKey("DEFAULT") ? sequences["DEFAULT"] : null;
    }

    protected virtual bool TryShowAd(Ad ad)
    {
        IAdsProvider provider = providers[ad.Name] as IAdsProvider;
        if (provider == null || !providers[ad.Name].IsProviderEnable)
            return false;
        HideBannerIfShowed();
        bool show = ad.AlwaysMoreGames ? provider.ShowMoreGames() : provider.ShowAd();
        if (show)
            ad.AdShowed();
        return show;
    }

    protected virtual bool TryShowMoreGames(Ad ad)
    {
        IAdsProvider provider = providers[ad.Name] as IAdsProvider;
        if (provider == null || !providers[ad.Name].IsProviderEnable)
            return false;
        HideBannerIfShowed();
        bool show = provider.ShowMoreGames();
        if (show)
            ad.AdShowed();
        return show;
    }

    /// <summary>An interstitial (or a provider's more games window) was closed.</summary>
    protected void EndOfAd()
    {
        adShowed.Unblock();
        moreGamesShowed = false;
        OnEndOfAd();
        bannersMechanism.BannerCanBeShowed();
    }

    /// <summary>An interstitial could not be shown.</summary>
    protected void AdFail()
    {
        adShowed.Unblock();
        OnAdFail();
        bannersMechanism.BannerCanBeShowed();
    }

    /// <summary>The more games window was closed.</summary>
    protected void EndOfMoreGames()
    {
        moreGamesShowed = false;
        OnEndOfAd();
        bannersMechanism.BannerCanBeShowed();
    }

    public virtual void ShowBanner(BannerPosition bannerPosition)
    {
        if (!blockAllAds && IsFunctionalityEnable(PMFunctionality.banners))
            bannersMechanism.ShowBanner(bannerPosition);
    }

    public virtual void ShowBannerWithVariant(string bannerVariant, BannerPosition bannerPosition)
    {
        if (!blockAllAds && IsFunctionalityEnable(PMFunctionality.banners))
            bannersMechanism.ShowBannerWithVariant(bannerVariant, bannerPosition);
    }

    public virtual void HideBanner()
    {
        bannersMechanism.HideBanner();
    }

    protected void HideBannerIfShowed()
    {
        bannersMechanism.HideBannerIfShowed();
    }

    /// <summary>Whether nothing covers the screen now, so that a banner may show.</summary>
    public bool IsShowingBannerPossible()
    {
        return !blockAllAds && !adShowed.IsBlocked && !moreGamesShowed && !freePoints.IsDisplayed && !gameCenterDisplayed;
    }

    public virtual bool ShowInteractiveAd()
    {
        if (blockAllAds || interactiveAdsManager == null)
            return false;
        return interactiveAdsManager.StartInteractiveAd();
    }

    /// <summary>The interactive ads have one sequence (remote INTERACTIVE_ADS_SEQUENCE), whatever the variant.</summary>
    public virtual void ShowInteractiveAdWithVariant(string variant)
    {
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} ShowInteractiveAdWithVariant " + variant);
        ShowInteractiveAd();
    }

    public virtual void HideInteractiveAd()
    {
        if (interactiveAdsManager != null)
            interactiveAdsManager.EndInteractiveAd();
    }

    public virtual void BlockAllAds()
    {
        blockAllAds = true;
        HideBanner();
    }

    public virtual void UnlockAllAds()
    {
        blockAllAds = false;
    }

    public virtual void BlockAdsAfterBuyingInapp()
    {
        PlayerPrefs.SetInt("PM_BLOCK_ADS_AFTER_INAPP", 1);
        BlockAllAds();
    }

    public virtual void SetInGameplay(bool inGameplay)
    {
        SetGameState(inGameplay ? PMGameState.gameplay : PMGameState.main_menu);
    }

    public virtual void SetGameState(PMGameState state)
    {
        gameState = state;
        bannersMechanism.GameStateWasChange();
    }

    public virtual PMGameState GetGameState()
    {
        return gameState;
    }
    #endregion

    #region Videos and offer walls
    public virtual bool IsAnyVideoAdAvaileable(string variant)
    {
        return freePoints.IsAnyVideoAdAvailable(variant);
    }

    public virtual void ShowVideoForCoin(string variant, bool ignoreBlockAllAds)
    {
        if ((blockAllAds && !ignoreBlockAllAds) || adShowed.IsBlocked || moreGamesShowed || freePoints.IsDisplayed || !IsFunctionalityEnable(PMFunctionality.videos))
        {
            OnFailWhileWathchingVideo();
            return;
        }
        HideBannerIfShowed();
        freePoints.ShowVideoForCoin(variant);
    }

    public virtual void ShowOfferWall(string variant)
    {
        if (!IsFunctionalityEnable(PMFunctionality.offer_walls))
        {
            OnFailWhileShowingOfferWall();
            return;
        }
        HideBannerIfShowed();
        freePoints.ShowOfferWall(variant);
    }

    public virtual void GetOfferWallPoints(string variant)
    {
        freePoints.GetOfferWallPoints(variant);
    }
    #endregion

    #region Remote config and review
    public virtual void RefreshConfig()
    {
        RefreshConfig(xmlUrl);
    }

    public virtual void RefreshConfig(string configUrl)
    {
        configLoads.Enqueue(true);
        xmlLoader.LoadXml(configUrl);
    }

    public virtual void RefreshConfig(Dictionary<string, string> config)
    {
        SetRemoteParameters(MelveTia.DictionaryExtensions.ToPMXmlValuesDictionary(config));
        OnRefreshConfigSuccess();
    }

    /// <summary>The version under review in the store is this one (remote PM_REVIEW_VERSION).</summary>
    public virtual bool IsInReview()
    {
        string reviewVersion = PluginManager.GetRemoteParameter("PM_REVIEW_VERSION");
        return reviewVersion != string.Empty && reviewVersion == actualVersion;
    }

    /// <summary>During a review a functionality runs only if remote PM_REVIEW_&lt;FUNCTIONALITY&gt; is TRUE.</summary>
    public virtual bool IsFunctionalityEnableInReview(PMFunctionality functionality)
    {
        return PluginManager.GetRemoteParameter("PM_REVIEW_" + functionality.ToString().ToUpper()).ToUpper() == "TRUE";
    }

    /// <summary>A functionality runs unless remote PM_&lt;FUNCTIONALITY&gt;_ON is FALSE (or, in review, as the review allows).</summary>
    public virtual bool IsFunctionalityEnable(PMFunctionality functionality)
    {
        if (IsInReview())
            return IsFunctionalityEnableInReview(functionality);
        return PluginManager.GetRemoteParameter("PM_" + functionality.ToString().ToUpper() + "_ON").ToUpper() != "FALSE";
    }
    #endregion

    #region Store
    public virtual void InitInapps(string[] keys)
    {
    }
    public virtual void BuyInapp(string key)
    {
    }
    public virtual void BuyInapp(string key, bool isConsumable)
    {
    }
    public virtual void ConsumeInapp(string key)
    {
    }
    public virtual bool IsInappBought(string key)
    {
        return PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash(key), 0) == 1;
    }
    public virtual void RestoreInapps()
    {
    }

    /// <summary>Bought, and not only unlocked for a test or a review.</summary>
    public virtual bool InappBoughtForRealMoney(string key)
    {
        return IsInappBought(key) && PlayerPrefs.GetInt("PM_UNLOCKED_" + FastHash.GenerateFastUniqueHash(key), 0) != 1;
    }

    public virtual bool IsInappLock(string key)
    {
        return !IsInappBought(key);
    }

    /// <summary>Marks the in-app as unlocked without a purchase (the store part gives it).</summary>
    public virtual void UnlockInapp(string key)
    {
        PlayerPrefs.SetInt("PM_UNLOCKED_" + FastHash.GenerateFastUniqueHash(key), 1);
    }

    public virtual void DisableInappUnlocking(string key)
    {
    }
    public virtual string GetInappPrice(string key, bool getFormattedPrice, out string priceSymbol)
    {
        priceSymbol = string.Empty;
        return string.Empty;
    }
    public virtual string GetInappPriceWithoutSpecialCharacters(string key)
    {
        return string.Empty;
    }
    public virtual void DisplayAppInStore(string appId)
    {
        Application.OpenURL(GetAppLink());
    }
    public virtual void DisplayAppInStore(string appId, string banner)
    {
        DisplayAppInStore(appId);
    }

    public virtual void DisplayAppReviewPage(string appId)
    {
        DisplayAppInStore(appId);
    }

    public virtual string GetAppLink()
    {
        return string.Empty;
    }
    public virtual void CheckThatAppsAreInstalled(string[] appIds)
    {
        OnCheckAppsInstalled(new string[0]);
    }
    public virtual bool AppIsInstalled(string appId)
    {
        return false;
    }
    public virtual bool IsWhatsAppAvailable()
    {
        return false;
    }
    public virtual void SendWhatsAppMessage(string message)
    {
    }
    #endregion

    #region Popups
    public virtual void ShowPopup(string title, string message, string[] buttons)
    {
    }
    public virtual void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
    {
    }
    public virtual void ShowUpdatePopup()
    {
    }
    protected virtual void PrepareUpdatePopup(string actualVersionOnAppstore)
    {
    }
    public virtual bool ShowMailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        return false;
    }
    public virtual bool ShowMailComposer(string toAddress, string subject, string text, string imageUrl)
    {
        return false;
    }
    public virtual bool ShowMailComposerWithAttachment(string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML)
    {
        return false;
    }
    public virtual bool ShowSMSComposer(string body)
    {
        return false;
    }
    public virtual bool ShowSMSComposer(string[] recipients, string body)
    {
        return false;
    }
    public virtual bool IsSMSAvailable()
    {
        return false;
    }
    public virtual bool IsEmailAvaileable()
    {
        return false;
    }

    public virtual bool ShowValvitixPrompt(bool now)
    {
        return ShowValvitixPrompt("DEFAULT", now);
    }

    public virtual bool ShowValvitixPrompt(string variant, bool now)
    {
        return valvitixPrompt != null && valvitixPrompt.ShowValvitixPrompt(now, variant);
    }
    #endregion

    #region Game services
    public virtual bool IsSocialGamingSignedIn()
    {
        return false;
    }
    public virtual void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
    {
    }
    public virtual void ShowLeaderboards(LeaderboardTimeScope timeScope)
    {
    }
    public virtual bool IsAchievementReached(string achievementId)
    {
        return false;
    }
    public virtual void ReportAchievement(string achevemenetId, float percent)
    {
    }
    public virtual void ReportAchievementStep(string achevemenetId, int step)
    {
    }
    public virtual void ResetAchievements()
    {
    }
    public virtual void ShowAchievements()
    {
    }
    public virtual void ReportScore(int score, string leaderboardId)
    {
    }
    public virtual void GetWorldRank(string leaderboard)
    {
        OnGetWorldRankFail();
    }
    public virtual void GetLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope)
    {
        OnGetBestRankFail();
    }
    public virtual string GetGameCenterPlayerName()
    {
        return string.Empty;
    }
    public virtual void GameCenterLogIn()
    {
        OnLoginInGCFail();
    }
    public virtual void GameCenterLogOut()
    {
    }
    public virtual bool GameCenterIsSignedIn()
    {
        return false;
    }
    public virtual void CheckCloudSaves()
    {
        OnCheckCloudFail();
    }
    public virtual void ShowSelectUI()
    {
        OnSelectCloudFail();
    }
    public virtual void SaveGame(string fileName, byte[] data)
    {
        OnSaveCloudFail();
    }
    public virtual void SaveGame(string fileName, byte[] data, byte[] texture)
    {
        OnSaveCloudFail();
    }
    public virtual void LoadGameData(string fileName)
    {
        OnLoadCloudFail();
    }
    #endregion

    #region Analytics
    public virtual void LogEvent(string eventName, Dictionary<string, string> parameters)
    {
    }
    public virtual void LogFiksuEvent(string eventName)
    {
    }
    public virtual void SendView(string appScreen)
    {
    }
    public virtual void SendEvent(string category, string action, string label)
    {
    }
    public virtual void SendEvent(string category, string action, string label, long value, string key, string val)
    {
    }
    public virtual void SendTiming(string category, long intervalInMilliseconds)
    {
    }
    public virtual void SetKey(string key, string value)
    {
    }
    public virtual void EnableAdvertisingIdCollection()
    {
    }
    public virtual void ClearKey(string key)
    {
    }
    public virtual void SetLogLevel(GPLogLevel logLevel)
    {
    }
    public virtual void SetDryRun(bool mode)
    {
    }
    public virtual void CreateTransaction(string transactionId, string affiliation, float revenue, float tax, float shipping, string currencyCode)
    {
    }
    public virtual void CreateItem(string transactionId, string name, string sku, string category, float price, int quantity, string currencyCode)
    {
    }
    #endregion

    #region Device
    public virtual bool IsOpenGL2Enabled()
    {
        return PlistAndAppVerReader.IsOpenGL2Enabled();
    }
    public virtual PMDeviceType GetDeviceType()
    {
        return PlistAndAppVerReader.GetDeviceType();
    }
    public virtual string GetDeviceTypeString()
    {
        return PlistAndAppVerReader.GetDeviceTypeString();
    }
    public virtual string GetDeviceLocalization()
    {
        return PlistAndAppVerReader.GetAppstoreLang();
    }
    public virtual string GetDeviceLanguage()
    {
        return PlistAndAppVerReader.GetDeviceLanguage();
    }
    #endregion

    #region Interactive icons
    public virtual void RegisterInteractiveIconPlace(int x, int y, int iconSize)
    {
        if (IsFunctionalityEnable(PMFunctionality.interactive_icons))
            interactiveIconsManager.RegisterIconPlace(x, y, iconSize);
    }

    public virtual void RegisterSceneInteractiveIcon(int iconID)
    {
        if (IsFunctionalityEnable(PMFunctionality.interactive_icons))
            interactiveIconsManager.RegisterSceneInteractiveIcon(iconID);
    }

    public virtual void UnregisterInteractiveIconPlace(int x, int y, float timeToHide)
    {
        interactiveIconsManager.UnregisterIconPlace(x, y, timeToHide);
    }
    public virtual void UnregisterSceneInteractiveIcon(int iconID, float timeToHide)
    {
        interactiveIconsManager.UnregisterSceneInteractiveIcon(iconID, timeToHide);
    }
    public virtual void UnregisterAllInteractiveIconPlaces(float timeToHide)
    {
        interactiveIconsManager.UnregisterAllIconPlaces(timeToHide);
    }
    public virtual void UnregisterAllInteractiveIcons(float timeToHide)
    {
        interactiveIconsManager.UnregisterAllInteractiveIcons(timeToHide);
    }
    public virtual int GetAvailableIconsCount()
    {
        return interactiveIconsManager.GetAvailableIconsCount();
    }
    public virtual void GetRewardForCode()
    {
        PMRewardForCode.GetRewardForCode();
    }
    #endregion

    #region Rate this app
    private RTAProvider rateThisApp;

    /// <summary>Until the player has rated the app (RTAProvider sets PM_CAN_SHOW_RATE_ME then), and not while it is open.</summary>
    public virtual bool CanShowRateThisApp()
    {
        return PlayerPrefs.GetInt("PM_CAN_SHOW_RATE_ME", 0) != 1 && !IsRateThisAppOpen();
    }

    public virtual void ShowRateThisApp()
    {
        if (IsRateThisAppOpen())
            return;
        if (rateThisApp == null)
        {
            if (providers.ContainsKey("RTA"))
            {
                rateThisApp = providers["RTA"] as RTAProvider;
            }
            else
            {
                GameObject go = new GameObject("RTAProvider", typeof(RTAProvider));
                rateThisApp = go.GetComponent<RTAProvider>();
                rateThisApp.Initialize(transform, null);
            }
            rateThisApp.RTAWasOpenEvent += OnRateThisAppWasOpen;
        }
        rateThisApp.ShowAd();
    }

    /// <summary>Closes the open dialog as the player's exit button does: not rated.</summary>
    public virtual void CloseRateThisApp()
    {
        if (IsRateThisAppOpen())
            FindObjectOfType<BRANODEX.RateThisApp.PMRTA>().ExitButtonPressed();
    }

    bool IsRateThisAppOpen()
    {
        BRANODEX.RateThisApp.PMRTA rta = FindObjectOfType<BRANODEX.RateThisApp.PMRTA>();
        return rta != null && rta.RTAParent.activeSelf;
    }

    /// <summary>The dialog's answers, whoever opened it (the game, or an ad sequence's RTA).</summary>
    void ConnectRateThisApp()
    {
        BRANODEX.RateThisApp.PMRTA.RateThisAppSuccessEvent += stars => OnRateThisAppSuccess();
        BRANODEX.RateThisApp.PMRTA.RateThisAppSuccessWithMailEvent += (stars, mail) => OnRateThisAppSuccess();
        BRANODEX.RateThisApp.PMRTA.RateThisAppFailEvent += OnRateThisAppFail;
    }
    #endregion

    #region Sharing and social
    public virtual void OpenSharePanel(string[] items)
    {
    }
    public virtual void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle)
    {
    }
    public virtual void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle, Action doneCallback)
    {
    }
    public virtual void OpenSharePanel(string[] items, string mailTitle)
    {
    }
    public virtual void OpenSharePanel(string[] items, Vector2 position)
    {
    }
    public virtual void OpenSharePanel(string[] items, string mailTitle, Vector2 position)
    {
    }
    public virtual void OpenShareWithGif(string[] items, string gifPath)
    {
        OpenSharePanel(items);
    }
    public virtual void OpenShareWithGif(string[] items, string gifPath, Vector2 position)
    {
        OpenSharePanel(items, position);
    }
    public virtual void FacebookLogin()
    {
        OnFacebookLoginFail();
    }
    public virtual void FacebookLike()
    {
        FacebookLike(PMFBSite.valtaro);
    }
    public virtual void FacebookLike(string fbPageUrl)
    {
        Application.OpenURL(fbPageUrl);
    }
    public virtual void FacebookLike(PMFBSite site)
    {
        FacebookLike(PluginManager.GetParameter("FB_PAGE_" + site.ToString().ToUpper()));
    }
    public virtual void FacebookInvite(string subject, string inviteMessage, string inviteLink)
    {
        OnFacebookInviteFail();
    }
    public virtual void FacebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers)
    {
        OnFacebookInviteFail();
    }
    public virtual void FacebookShare(string subject, string link, string picture, string shareMessage)
    {
        OnFacebookShareFail();
    }
    public virtual void FacebookShareWithTexture(string subject, string link, Texture2D pictureUrl, string shareMessage)
    {
        FacebookShare(subject, link, new Uri(SavePicture(pictureUrl, "facebook_share.png")).AbsoluteUri, shareMessage);
    }
    public virtual void FacebookShareForMacOS(string shareMessage, string shareLink)
    {
        FacebookShare(string.Empty, shareLink, string.Empty, shareMessage);
    }
    public virtual void FacebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectUrl)
    {
        FacebookShare(subject, link, picture, shareMessage);
    }
    public virtual void FacebookLogout()
    {
    }
    public virtual void FacebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
    {
    }
    public virtual void FacebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler)
    {
    }
    public virtual void FacebookGraphRequest(string path, Action<string, object> completionHandler)
    {
    }
    public virtual void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler)
    {
        OnFacebookAppRequestFail();
    }
    public virtual string FacebookUserId()
    {
        return string.Empty;
    }
    public virtual string FacebookAccessToken()
    {
        return string.Empty;
    }
    public virtual bool IsFacebookLoggedIn()
    {
        return false;
    }
    public virtual bool IsFacebookInitialized()
    {
        return false;
    }
    public virtual bool CanUserTweet()
    {
        return false;
    }
    public virtual void Tweet(string status)
    {
    }
    public virtual void Tweet(string status, string pathToImage)
    {
    }
    public virtual void Tweet(string status, string pathToImage, string link)
    {
    }
    public virtual void TweetWithTexture(string status, Texture2D texture, string link)
    {
        Tweet(status, SavePicture(texture, "tweet.png"), link);
    }
    public virtual void TweetWithUrlGraphic(string status, string url, string link)
    {
    }
    public virtual void TwitterFollow(string twitterUser)
    {
        Application.OpenURL("https://twitter.com/" + twitterUser);
    }
    public virtual void CheckTwitterFollow(string twitterUser)
    {
        OnTwitterCheckFollowFail(twitterUser);
    }
    public virtual void InstagramFollow(string instagramUser)
    {
        Application.OpenURL("https://instagram.com/" + instagramUser);
    }
    public virtual void YoutubeSubscribe(string youtubeUser)
    {
        Application.OpenURL("https://www.youtube.com/user/" + youtubeUser + "?sub_confirmation=1");
    }
    public virtual void SpotifyFollow(string spotifyArtist, bool isTrack)
    {
        Application.OpenURL("https://open.spotify.com/" + (isTrack ? "track/" : "artist/") + spotifyArtist);
    }
    public virtual void AppleMusicAdd(string appleMusicId, bool isAlbum)
    {
        Application.OpenURL("https://itunes.apple.com/" + (isAlbum ? "album/id" : "song/id") + appleMusicId);
    }

    /// <summary>Writes a picture as a PNG file in the app's data folder, for the providers that take a picture's file.</summary>
    protected string SavePicture(Texture2D picture, string fileName)
    {
        string path = PMUtils.PersistentDataPath + PMUtils.DirSeparator + fileName;
        System.IO.File.WriteAllBytes(path, picture.EncodeToPNG());
        return path;
    }

    public virtual void CopyToClipboard(string clipboard)
    {
        GUIUtility.systemCopyBuffer = clipboard;
    }
    public virtual string PasteFromClipboard()
    {
        return GUIUtility.systemCopyBuffer;
    }
    #endregion

    #region Notifications
    public virtual void RegisterPush()
    {
        PushNotificationsAndroid pushes = FindObjectOfType<PushNotificationsAndroid>();
        if (pushes != null)
            pushes.registerForPushNotifications();
    }

    public virtual void SetPushNotificationAlert(bool enable)
    {
    }

    public virtual void ScheduleNotificationForDailyBonus(string message, DateTime fireDate, PMCalendarUnit repeatInterval)
    {
        ScheduleGameNotification(message, fireDate);
    }

    public virtual void ScheduleGameNotification(string message, DateTime fireDate)
    {
        PushNotificationsAndroid pushes = FindObjectOfType<PushNotificationsAndroid>();
        if (pushes != null)
            pushes.scheduleLocalNotification(message, Mathf.Max(0, (int)(fireDate - DateTime.Now).TotalSeconds));
    }

    public virtual void ClearNotificationForDailyBonus()
    {
        ClearGameNotifications();
    }

    public virtual void ClearGameNotifications()
    {
        PushNotificationsAndroid pushes = FindObjectOfType<PushNotificationsAndroid>();
        if (pushes != null)
            pushes.clearLocalNotifications();
    }

    public virtual void ClearReceivedLocalNotifications()
    {
        pmPushes.Clear();
    }

    public virtual void ChangeNotificationText(string text)
    {
    }
    #endregion

    #region Screen recording
    public virtual void ShowVideoManager()
    {
    }
    public virtual void StartRecordingVideo()
    {
    }
    public virtual void StopRecordingVideo()
    {
    }
    public virtual void PlayLastRecordingVideo()
    {
    }
    public virtual void TakeThumbnail()
    {
        OnThumbnailLoadError();
    }
    public virtual void LoadThumbnailFromFile(string fileName)
    {
        OnThumbnailLoadError();
    }
    public virtual void VideoSharingModal()
    {
    }
    public virtual void PauseRecordingVideo()
    {
    }
    public virtual void ResumeRecordingVideo()
    {
    }
    public virtual bool IsRecordingVideoPaused()
    {
        return false;
    }
    public virtual bool IsDuringRecordingVideo()
    {
        return false;
    }
    public virtual bool IsRecordingSupported()
    {
        return false;
    }
    public virtual bool IsVideoManagerSupported()
    {
        return false;
    }
    public virtual void SetDisableCoreDevicesForVideoRecording(bool disabled)
    {
    }
    public virtual void SetLowMemoryDeviceForVideoRecording(bool state)
    {
    }
    #endregion

    #region Lifecycle
    /// <summary>Back from the background, the remote config is loaded again once xmlUpdateInterval_hours have passed since it was last loaded.</summary>
    public virtual void OnApplicationPause(bool pause)
    {
        if (PMLogger.DEBUG)
            PMLogger.Log("{PM} OnApplicationPause " + pause);
        if (!pause)
            gameCenterDisplayed = false;
        if (!pause && isPluginManagerReady && configLoads.Count == 0 && DateTime.Now >= PMUtils.PlayerPrefsGetDate("PM_CONFIG_LOADED_DATE", DateTime.MinValue).AddHours(xmlUpdateIntervalHours))
            RefreshConfig();
    }

    public virtual void BlockBackFromBackground()
    {
    }
    #endregion
}
