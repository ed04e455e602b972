/*
 * Declares action delegate types and the single contract a platform plugin manager must fulfil for
 * ads, leaderboards, purchases, cloud saves, sharing, notifications and analytics. Most requests
 * return void, so their results reach callers only through the events declared first. A caller
 * should subscribe before issuing a request, or a response raised in between goes unheard. A few
 * calls return a bool or string directly, and GetInappPrice also hands back a symbol through an
 * out parameter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public delegate void PMAction ();
public delegate void PMActionInt (int value);
public delegate void PMActionString (string value);
public delegate void PMActionStrings (string[] value);
/// <summary>
/// The generic PMAction overloads share their name with the non-generic PMAction by arity, so
/// PMAction, PMAction&lt;T&gt; and PMAction&lt;T, K&gt; are three distinct types.
/// </summary>
public delegate void PMAction <T> (T t);
public delegate void PMAction <T, K> (T t, K k);


public interface IPlatformPluginManager {

	//general
   
    Dictionary <string, PMXmlValue> RemoteParameters {get;}
	/// <summary>
	/// Like RemoteParameters, PMPushes and LocalParameters declare only getters, so this interface
	/// gives callers no way to assign new collections.
	/// </summary>
	List <PMPush> PMPushes { get; }
    Dictionary<string, string> LocalParameters {get;}
    bool IsPluginManagerReady { get; }
	event AdActionString StartWithShortcutItemEvent;
	event AdActionStrings CheckAppsInstalledEvent;
	event AdAction DisableAllTouchesEvent;
	event AdAction EnableAllTouchesEvent;

	//ads event
	event AdAction EndOfAdEvent;
	event AdAction AdFailEvent;

	//leaderboars and achievements
	event AdActionDoubleString GetWorldRankWithLeaderboardKeyEvent;
	/// <summary>
	/// Rank lookups report through these events, each with a parameterless fail event. GetWorldRank
	/// and GetLeaderboardBestScore return void, so events are the declared path for their results.
	/// </summary>
	event AdActionDoubleString GetBestRankWithLeaderboardEvent;
	event AdActionString GetWorldRankSucesfullEvent;
	event AdAction GetWorldRankFailEvent;
	event AdAction LoginInGCSuccessfullEvent;
	event AdAction LoginInGCFailEvent;
	event AdAction LoggedOutGCEvent;
	event AdActionString GetBestRankSuccessEvent;
	event AdAction GetBestRankFailEvent;

	//icloud
	event AdActionInt CheckCloudSuccessEvent;
	event AdAction CheckCloudFailEvent;
	/// <summary>
	/// LoadCloudSuccessEvent is the only event here carrying a byte[], the same type of data that
	/// SaveGame takes.
	/// </summary>
	event AdAction <byte[]> LoadCloudSuccessEvent;
	event AdAction LoadCloudFailEvent;

	event AdAction SaveCloudSuccessEvent;
	event AdAction SaveCloudFailEvent;

	event AdActionString SelectCloudSuccessEvent;
	event AdAction SelectCloudFailEvent;

	//backgounr
	event AdAction BackFromBackgroundEvent;

	//advertising plugin
	event AdAction PluginManagerMakePauseEvent;
	event AdAction PluginManagerIsReadyEvent;

	//inapps
	event AdActionString StoreFailToOpenEvent;
	/// <summary>
	/// Store and purchase events carry a string. Restore and init events carry nothing, so their
	/// handlers learn the outcome only from which event fires.
	/// </summary>
	event AdActionString StoreIsOpenEvent;
	event AdActionString StoreWasClosedEvent;
	event AdActionString PurchaseSucesfullEvent;
	event AdActionString PurchaseFailEvent;
	event AdAction RestoreInappsSuccessfullEvent;
	event AdAction RestoreInappsFailEvent;
	event AdAction InitInappsSuccessfullEvent;
	event AdAction InitInappsFailEvent;

	//popups
	event AdActionString PopupButtonClickEvent;
	event AdAction PopupCancelledEvent;
  	/// <summary>
  	/// Prompt results split by field count into a one-string event and a double-string event, with
  	/// a shared cancel event.
  	/// </summary>
  	event AdActionString PromptWithOneFieldFinishedEvent;
  	event AdActionDoubleString PromptWithTwoFieldFinishedEvent;
  	event AdAction PromptCancelledEvent;
	event AdAction UpdatePopupFinnishedEvent;

	//advertising plugin callbacks
	event AdActionString InterstitialDisplayedEvent;
	event AdActionString InterstitialClickedEvent; 
	event AdActionString VideoDisplayedEvent; 
	event AdActionString VideoClickedEvent; 
	/// <summary>
	/// These four events use PMActionString rather than the AdAction types of their neighbours. C#
	/// never converts between distinct delegate types, so a delegate instance of another type
	/// cannot be added here even with a matching signature, though a method group can.
	/// </summary>
	event PMActionString InterstitialRequestedEvent;
	event PMActionString VideoRequestedEvent;
	event PMActionString InterstitialAvailableEvent;
	event PMActionString VideoAvailableEvent;
	event AdActionInt VideoWatchedWithSuccessEvent;
    event AdAction FailWhileWathchingVideoEvent;
    event AdAction VideoWatchingCancelledEvent; 

	//offer-wall
	event AdAction FailWhileShowingOfferWallEvent;
	event AdActionInt EarnPointsByOfferWallEvent;
	event AdAction<int, string> GetOfferWallPointsEvent;
	event AdActionInt GetAllOfferWallPointsEvent;
	event AdAction FailToGetOfferWallPointsEvent;

	//record screen methods
	event AdActionString ThumbnailReadyAtFilePathEvent;
	event AdAction ThumbnailLoadErrorEvent;
	event AdAction<Texture2D> ThumbnailLoadSuccessEvent;

	event AdAction StartRecordingVideoEvent;
	event AdAction StopRecordingVideoEvent;
	event AdActionInt UploadVideoDidStartEvent;
	/// <summary>
	/// UploadVideoDidProgressEvent pairs the int that start and completion also carry with a float.
	/// </summary>
	event AdAction<int, float> UploadVideoDidProgressEvent;
	event AdActionInt UploadVideoDidCompleteEvent;
	event AdAction VideoManagerWasClosedEvent;

	//local and push notifications
	event AdAction LaunchAfterLocalNotificationEvent;
    event AdAction LaunchAfterRemoteNotificationEvent;
    /// <summary>
    /// This variant passes a non-generic IDictionary, so keys and values arrive as object and need
    /// casting or type checks before use.
    /// </summary>
    event AdAction <IDictionary> LaunchAfterRemoteNotificationWithParamsEvent;

	//remote config
	event AdAction RefreshConfigSuccessEvent;
	event AdAction RefreshConfigFailEvent;

	//rate this app
	event AdAction RateThisAppSuccessEvent;
	event AdAction RateThisAppFailEvent;
	event AdAction RateThisAppWasOpenEvent;

	//interactive Icon
	event AdAction<int, int> InteractiveIconWasShownEvent;
	event AdAction<int, int> InteractiveIconWasHiddenEvent;
   
    //twitter
	event AdActionString TwitterFollowFailEvent;
	event AdActionString TwitterFollowSuccessEvent;
	event AdActionString TwitterCheckFollowFailEvent;
	event AdAction<string, bool>TwitterCheckFollowSuccessEvent;

    //facebook
    event AdAction FacebookIsInitializedEvent;
    /// <summary>
    /// Login completion has two events with different payloads: PMFacebookInfo (id and name
    /// strings) and the Facebook SDK's ILoginResult. Subscribe to whichever payload the handler
    /// needs.
    /// </summary>
    event AdAction <PMFacebookInfo>FacebookLoginCompletedEvent;
    event AdAction <Facebook.Unity.ILoginResult> FacebookLoginCompletedWithResultEvent;
    event AdAction FacebookLoginFailEvent;
    event AdAction FacebookInviteCompletedEvent;
    event AdAction FacebookInviteFailEvent;
    event AdAction FacebookShareCompletedEvent;
    event AdAction FacebookShareFailEvent;
    event AdAction FacebookAppRequestCompletedEvent;
    event AdAction FacebookAppRequestFailEvent;
    event AdActionString FacebookDeepLinkingEvent;
    event AdAction LaunchAfterFBNotificationEvent;

    //push notiication
    event AdActionDoubleString ReceivePushEvent;
    /// <summary>
    /// ReceivePushWithParamsEvent carries three strings, the same shape as the
    /// PushNotificationsParams delegate.
    /// </summary>
    event AdActionTripleString ReceivePushWithParamsEvent;

    //reward for code
    event AdActionString FailToGetRewardEvent;
    /// <summary>
    /// GetRewardSuccessEvent carries a string and an int; failure carries only a string.
    /// </summary>
    event AdAction<string,int> GetRewardSuccessEvent;

    void RegisterPush ();
    //general
    void Initialize ();
    void IsInitialized ();

    //adding
    void ShowAdIfPossible (bool rateIsAppAvailable);
    /// <summary>
    /// ShowAdWithVariant, IsAdCached, CacheAdWithVariant and ShowCachedAdWithVariant all take a
    /// variant string, the key shared across caching, checking and showing.
    /// </summary>
    void ShowAdWithVariant (string adVariant, bool alwaysShow);
    bool IsAdCached (string adVariant);
    void CacheAdWithVariant (string adVariant);
    void ShowCachedAdWithVariant (string adVariant);
    void ShowBanner (BannerPosition bannerPosition);
    void ShowBannerWithVariant (string bannerVariant, BannerPosition bannerPosition);
    void HideBanner ();
    bool ShowInteractiveAd ();
    void ShowInteractiveAdWithVariant (string variant);
    void HideInteractiveAd ();
    void BlockAllAds ();
    void UnlockAllAds ();

	//leaderboards and achievements
	void ShowLeaderboard (string leaderboardId, LeaderboardTimeScope timeScope);
	void ShowLeaderboards (LeaderboardTimeScope timeScope);
	bool IsAchievementReached (string achievementId);
	/// <summary>
	/// Achievement progress is reported either as a float percent or as an int step.
	/// </summary>
	void ReportAchievement (string achevemenetId, float percent);
	void ReportAchievementStep (string achevemenetId, int step);
	void ResetAchievements ();
	void ShowAchievements ();
	void ReportScore (int score, string leaderboardId);
	void GetWorldRank (string leaderboard);
	/// <summary>
	/// Takes a LeaderboardTimeScope of all (0), today (1) or week (2).
	/// </summary>
	void GetLeaderboardBestScore (string leaderboardId, LeaderboardTimeScope timeScope);

	//gamecenter
	string GetGameCenterPlayerName ();
	void GameCenterLogIn ();
	void GameCenterLogOut ();
	bool displayGameCenterIcon { get; }
	bool GameCenterIsSignedIn ();

	//inapps
	void InitInapps (string[] keys);
	void BuyInapp (string key);
	/// <summary>
	/// The two-argument overload adds isConsumable; with one argument that choice is left to the
	/// implementation.
	/// </summary>
	void BuyInapp (string key, bool isConsumable);
    void ConsumeInapp (string key);    
    bool IsInappBought (string key);
	bool InappBoughtForRealMoney (string key);
	bool IsInappLock (string key);
	void RestoreInapps ();

	//promotions
	void DisplayAppInStore (string appId);
	void DisplayAppInStore (string appId, string banner);
	void DisplayAppReviewPage (string appId);
	void ShowMoreGames ();

	//popups
	void ShowPopup (string title, string message, string[] buttons);
	void ShowPrompt (string title, string message, string[] placeHolders, bool autocomplete);
	void ShowUpdatePopup ();
	bool ShowMailComposer (string toAddress, string subject, string text, bool isHTML);
	/// <summary>
	/// The two overloads differ only in the fourth argument, a bool isHTML or a string imageUrl. A
	/// null fourth argument binds to the imageUrl overload because null cannot convert to bool.
	/// </summary>
	bool ShowMailComposer (string toAddress, string subject, string text, string imageUrl);
	bool ShowMailComposerWithAttachment (string filePathToAttachment, string attachmentMimeType, string attachmentFilename, string toAddress, string subject, string body, bool isHTML);
	bool ShowSMSComposer (string body);
	bool ShowSMSComposer (string[] recipients, string body);
	bool IsSMSAvailable ();
	bool IsEmailAvaileable ();
	/// <summary>
	/// priceSymbol is an out parameter, so every implementation must assign it on each return path,
	/// and callers always receive it along with the returned price string.
	/// </summary>
	string GetInappPrice (string key, bool getFormattedPrice, out string priceSymbol);

    //other
    string GetInappPriceWithoutSpecialCharacters (string key);
    string GetAppLink ();
    bool ShowValvitixPrompt (bool now);
    /// <summary>
    /// ShowValvitixPrompt optionally takes a variant string before the now flag; both overloads
    /// return a bool.
    /// </summary>
    bool ShowValvitixPrompt (string variant, bool now);

	//remote config
	void RefreshConfig ();
	void RefreshConfig (string configUrl);
	/// <summary>
	/// Three overloads refresh with no argument, from a config URL string, or from a ready
	/// dictionary of string pairs. All return void, so the refresh success and fail events are the
	/// declared outlet.
	/// </summary>
	void RefreshConfig (Dictionary<string, string> config);

    //unlock inapps
    bool IsInReview();
	void UnlockInapp (string key);
	void DisableInappUnlocking (string key);

	//record screen methods
	void ShowVideoManager ();
	void StartRecordingVideo ();
	void StopRecordingVideo ();
	void PlayLastRecordingVideo ();
	void TakeThumbnail ();
	void LoadThumbnailFromFile (string fileName);
	void VideoSharingModal ();
	void PauseRecordingVideo ();
	void ResumeRecordingVideo ();
	bool IsRecordingVideoPaused ();
	bool IsDuringRecordingVideo ();
	bool IsRecordingSupported ();
	bool IsVideoManagerSupported ();
	void SetDisableCoreDevicesForVideoRecording (bool disabled);
	void SetLowMemoryDeviceForVideoRecording (bool state);

    //ads contex
    void CheckThatAppsAreInstalled(string[] appIds);
    bool AppIsInstalled(string appId);



	//videos adding
	bool IsAnyVideoAdAvaileable (string variant);
	void ShowVideoForCoin (string variant, bool ignoreBlockAllAds);
	void ShowOfferWall (string variant);
	void GetOfferWallPoints (string variant);

	//analytics
	void LogEvent (string eventName, Dictionary <string, string> parameters);
	void LogFiksuEvent (string eventName);

	//required context for managet external providers
	bool IsOpenGL2Enabled ();
	PMDeviceType GetDeviceType ();
	string GetDeviceTypeString ();
	/// <summary>
	/// Interactive icons are registered either by screen position and size or by scene icon id.
	/// They are unregistered the same two ways with a float timeToHide, and the All variants take
	/// only that delay.
	/// </summary>
	void RegisterInteractiveIconPlace (int x, int y, int iconSize);
	void RegisterSceneInteractiveIcon (int iconID);
	void UnregisterInteractiveIconPlace (int x, int y, float timeToHide);
	void UnregisterSceneInteractiveIcon (int iconID, float timeToHide);
	void UnregisterAllInteractiveIconPlaces (float timeToHide);
	void UnregisterAllInteractiveIcons (float timeToHide);

	//rate this app
	bool CanShowRateThisApp ();
	void ShowRateThisApp ();
	void CloseRateThisApp ();

	/// <summary>
	/// Both checks take a PMFunctionality, giving separate answers for the review case and the
	/// normal case.
	/// </summary>
	bool IsFunctionalityEnableInReview(PMFunctionality functionality);
	bool IsFunctionalityEnable (PMFunctionality functionality);
	void OpenSharePanel (string[] items);
	void OpenSharePanel (string shareMsg, Texture2D tex, string mailTitle);
	/// <summary>
	/// OpenSharePanel takes either a string array, optionally with a mail title and/or a Vector2
	/// position, or a message with a Texture2D and mail title, optionally followed by a
	/// System.Action done callback.
	/// </summary>
	void OpenSharePanel (string shareMsg, Texture2D tex, string mailTitle, System.Action doneCallback);
	void OpenSharePanel (string[] items, string mailTitle);
	void OpenSharePanel (string[] items, Vector2 position);
	void OpenSharePanel (string[] items, string mailTitle, Vector2 position);
	void OpenShareWithGif (string[] items, string gifPath);
	void OpenShareWithGif (string[] items, string gifPath, Vector2 position);
	void ChangeNotificationText (string text);

    //facebook
    void FacebookLogin ();
    void FacebookLike ();
    void FacebookLike (string fbPageUrl);
    void FacebookLike (PMFBSite site);
    void FacebookInvite (string subject, string inviteMessage, string inviteLink);
    void FacebookInvite (string subject, string inviteMessage, string inviteLink, List <string> toFBUsers);
    void FacebookShare (string subject, string link, string picture, string shareMessage);
	void FacebookShareWithTexture (string subject, string link, Texture2D pictureUrl, string shareMessage);
    void FacebookShareForMacOS(string shareMessage, string shareLink);
    void FacebookShareForMacOS(string subject, string link, string picture, string shareMessage, string redirectUrl);
    void FacebookLogout();
    /// <summary>
    /// FacebookGraphRequest narrows from path, method and parameter dictionary down to path alone.
    /// Every form reports through an Action&lt;string, object&gt; completion handler instead of a
    /// return value.
    /// </summary>
    void FacebookGraphRequest(string path, HTTPMethod httpMethod, Dictionary<string, object> parameters, System.Action <string, object> completionHandler);
    void FacebookGraphRequest(string path, HTTPMethod httpMethod, System.Action <string, object> completionHandler);
    void FacebookGraphRequest(string path, System.Action <string, object> completionHandler);
    void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, System.Action<string, object> completionHandler);
	string FacebookUserId ();
	string FacebookAccessToken ();
	bool IsFacebookLoggedIn ();
	bool IsFacebookInitialized ();

    //twitter
    bool CanUserTweet ();
    void Tweet (string status);
    void Tweet (string status, string pathToImage);
    /// <summary>
    /// Tweet overloads add an image path and then a link. TweetWithTexture and TweetWithUrlGraphic
    /// take the image as a Texture2D or a URL instead.
    /// </summary>
    void Tweet (string status, string pathToImage, string link);
    void TweetWithTexture (string status, Texture2D texture, string link);
    void TweetWithUrlGraphic (string status, string url, string link);
    void TwitterFollow (string twitterUser);
	void CheckTwitterFollow (string twitterUser);

    //clipboard
    void CopyToClipboard (string clipboard);
    string PasteFromClipboard ();

    //social
    void InstagramFollow (string instagramUser);
    void YoutubeSubscribe (string youtubeUser);
    void SpotifyFollow (string spotifyArtist, bool isTrack);
    void AppleMusicAdd (string appleMusicId, bool isAlbum);

    //push
    void SetPushNotificationAlert(bool enable);
 
    //whats app
    bool IsWhatsAppAvailable();
    void SendWhatsAppMessage(string message);

	//core data
	void CheckCloudSaves ();
	void ShowSelectUI ();
	void SaveGame (string fileName, byte[] data);
	/// <summary>
	/// SaveGame takes the data bytes and optionally a texture byte array. LoadGameData returns
	/// void, so loaded bytes can come back only through an event such as LoadCloudSuccessEvent.
	/// </summary>
	void SaveGame (string fileName, byte[] data, byte[] texture);
	void LoadGameData (string fileName);

    //analytics
    void SendView(string appScreen);
    void SendEvent(string category, string action, string label);
    /// <summary>
    /// The longer SendEvent adds a long value and one extra key/value string pair.
    /// </summary>
    void SendEvent(string category, string action, string label, long value, string key, string val);
    /// <summary>
    /// The interval is a long count of milliseconds.
    /// </summary>
    void SendTiming(string category, long intervalInMilliseconds);
    void SetKey(string key, string value);
    void EnableAdvertisingIdCollection();
    void ClearKey(string key);
    void SetLogLevel(GPLogLevel logLevel);
    void SetDryRun(bool mode);
	void CreateTransaction (string transactionId, string affiliation, float revenue, float tax, float shipping, string currencyCode);
	/// <summary>
	/// CreateTransaction and CreateItem both take a transactionId and a currencyCode; their amounts
	/// are floats.
	/// </summary>
	void CreateItem (string transactionId, string name, string sku, string category, float price, int quantity, string currencyCode);

	void SetInGameplay (bool inGameplay);
	void BlockAdsAfterBuyingInapp ();

	//local notifications (the new ones)
    void ScheduleNotificationForDailyBonus(string message, System.DateTime fireDate, PMCalendarUnit repeatInterval);
    void ScheduleGameNotification (string message, System.DateTime fireDate);
    void ClearNotificationForDailyBonus ();
    void ClearGameNotifications ();
    void ClearReceivedLocalNotifications();

    void GetRewardForCode ();
    int GetAvailableIconsCount ();
    string GetDeviceLocalization ();
    string GetDeviceLanguage ();

	void BlockBackFromBackground();

	void SetGameState (PMGameState state);
	/// <summary>
	/// The pair exchanges a PMGameState: gameplay, main_menu, store or loading.
	/// </summary>
	PMGameState GetGameState ();

}
