using System;
using System.Collections.Generic;
using BRANODEX.Utils;
using Levels;
using UnityEngine;

/// <summary>
/// The game's rewarded videos, shown by the PluginManager: the video sequence asked for is the one named after
/// the game's state ("default" stands in when the config has none), a reward video is shown even when the player
/// has had the ads removed, and its end comes back as OnVideoSuccess or OnVideoFailed. A video can also be
/// scheduled for later: it is shown when the game comes to the given state on the given level.
/// </summary>
public class AdsController : MonoBehaviour
{
    public class ScheduledVideoSetting
    {
        public GameState gameState;
        public LevelBase level;
    }

    private class ScheduledVideo
    {
        public ScheduledVideoSetting setting;
        public WatchVideoRewardType rewardType;
    }

    private const string AdsBlockedAfterInappPrefsName = "PM_BLOCK_ADS_AFTER_INAPP";

    private static AdsController instance;

    public static AdsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AdsController>();
            }
            return instance;
        }
    }

    /// <summary>Seconds that a player waits for a video to load before it is asked for anyway.</summary>
    public float CommercialVideoRequestTimeLimit = 5f;

    /// <summary>Whether video buttons say so when no video can be had; if not, they stay clickable.</summary>
    public bool CanShowNotAvailableLabels = true;

    public event Action OnVideoSuccess;
    public event Action OnVideoFailed;

    private readonly List<ScheduledVideo> scheduledVideos = new List<ScheduledVideo>();
    private Action noInternetNotificationClosed;

    public bool IsWatchingVideo { get; private set; }

    private string VideoVariant
    {
        get { return GameController.Instance.CurrentGameState.ToString(); }
    }

    public bool IsCommercialVideoAvailable
    {
        get { return PluginManager.IsAnyVideoAdAvaileable(VideoVariant); }
    }

    public bool IsVideoAvailableForCurrentState
    {
        get { return PluginManagerUtils.IsConnectedToNetwork && IsCommercialVideoAvailable; }
    }

    /// <summary>The player has had the ads removed: for a while (store offer) or for good (PluginManager after an in-app).</summary>
    public bool AreAdsBlocked
    {
        get { return StoreController.TempCubesAndRemoveAds || PlayerPrefs.GetInt(AdsBlockedAfterInappPrefsName, 0) == 1; }
    }

    private void Awake()
    {
        PluginManager.VideoWatchedWithSuccessEvent += VideoWatchedWithSuccess;
        PluginManager.FailWhileWathchingVideoEvent += VideoNotWatched;
        PluginManager.VideoWatchingCancelledEvent += VideoNotWatched;
    }

    private void Start()
    {
        GameController.Instance.OnGameStateChangedEvent += GameStateChanged;
    }

    private void OnDestroy()
    {
        PluginManager.VideoWatchedWithSuccessEvent -= VideoWatchedWithSuccess;
        PluginManager.FailWhileWathchingVideoEvent -= VideoNotWatched;
        PluginManager.VideoWatchingCancelledEvent -= VideoNotWatched;
        if (GameController.Instance != null)
        {
            GameController.Instance.OnGameStateChangedEvent -= GameStateChanged;
        }
    }

    public void WatchVideo(WatchVideoRewardType rewardType)
    {
        if (PMLogger.DEBUG) PMLogger.Log("AdsController: video for " + rewardType + " (" + VideoVariant + ")");
        IsWatchingVideo = true;
        PluginManager.ShowVideoForCoin(VideoVariant, true);
    }

    public void ScheduleWatchVideo(ScheduledVideoSetting setting, WatchVideoRewardType rewardType)
    {
        scheduledVideos.Add(new ScheduledVideo { setting = setting, rewardType = rewardType });
    }

    public bool HaveVideoAdScheduledForState(GameState state, LevelBase level)
    {
        return scheduledVideos.Exists(v => v.setting.gameState == state && (v.setting.level == null || v.setting.level == level));
    }

    public void ShowNoInternetNotification(Action onClose)
    {
        noInternetNotificationClosed = onClose;
        PluginManager.PopupButtonClickEvent -= NoInternetNotificationClosed;
        PluginManager.PopupButtonClickEvent += NoInternetNotificationClosed;
        PluginManager.ShowPopup(Translator.GetString("No internet"), Translator.GetString("Connect to the internet to watch a video."), Translator.GetString("Ok"));
    }

    private void NoInternetNotificationClosed(string button)
    {
        PluginManager.PopupButtonClickEvent -= NoInternetNotificationClosed;
        if (noInternetNotificationClosed != null)
        {
            noInternetNotificationClosed();
        }
    }

    private void GameStateChanged(GameState state, object[] args)
    {
        ScheduledVideo video = scheduledVideos.Find(v => v.setting.gameState == state && (v.setting.level == null || v.setting.level == LevelsButtonsController.Instance.CurrentFocusedLevel));
        if (video != null)
        {
            scheduledVideos.Remove(video);
            WatchVideo(video.rewardType);
        }
    }

    private void VideoWatchedWithSuccess(int points)
    {
        if (!IsWatchingVideo)
        {
            return;
        }
        IsWatchingVideo = false;
        if (OnVideoSuccess != null)
        {
            OnVideoSuccess();
        }
    }

    private void VideoNotWatched()
    {
        if (!IsWatchingVideo)
        {
            return;
        }
        IsWatchingVideo = false;
        if (OnVideoFailed != null)
        {
            OnVideoFailed();
        }
    }
}
