using System;
using System.Globalization;
using BRANODEX.Utils;
using UnityEngine;

/// <summary>
/// The game's access to the PluginManager: the game's remote settings with their defaults, the server's time,
/// the player's region and network, and the small native bits the game shows (activity indicator, warning popup).
/// </summary>
public static class PluginManagerUtils
{
    /// <summary>
    /// Game settings named in code; the config key is the name with the game's "DL_" prefix.
    /// </summary>
    public enum ConfigKeyNames
    {
        ShowShareAnimPercent,
        ShowShareAnimOnlyForHighscore
    }

    private const string ConfigKeyPrefix = "DL_";
    private const string FacebookAppId = "com.facebook.katana";
    private const string ChinaCountryCode = "CN";

    // the countries where the European data rules (GDPR) apply: the EU, the rest of the EEA and the UK
    private static readonly string[] europeanCountryCodes = {
        "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU",
        "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "IS", "LI", "NO", "GB"
    };

    private static Action screenshotWarningClosed;

    /// <summary>
    /// Seconds that the server's clock is ahead of the device's. Nothing in the game asks a server for its time,
    /// so the two are taken as the same.
    /// </summary>
    public static double ServerTimeStampSecods
    {
        get { return 0; }
    }

    public static DateTime GetServerSideTime()
    {
        return DateTime.Now.AddSeconds(ServerTimeStampSecods);
    }

    /// <summary>
    /// Runs the action now if the PluginManager is ready (its config is in), else once it becomes ready.
    /// </summary>
    public static void CallWhenReady(PMAction action)
    {
        if (PluginManager.IsPluginManagerReady)
        {
            action();
            return;
        }
        PMAction once = null;
        once = () => {
            PluginManager.PluginManagerIsReadyEvent -= once;
            action();
        };
        PluginManager.PluginManagerIsReadyEvent += once;
    }

    public static string GetKeyValue(string key, string defaultValue)
    {
        string value = PluginManager.GetParameter(key);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    public static int GetKeyValue(string key, int defaultValue)
    {
        int value;
        return int.TryParse(GetKeyValue(key, string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static float GetKeyValue(string key, float defaultValue)
    {
        float value;
        return float.TryParse(GetKeyValue(key, string.Empty), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public static bool GetKeyValue(string key, bool defaultValue)
    {
        bool value;
        return bool.TryParse(GetKeyValue(key, string.Empty), out value) ? value : defaultValue;
    }

    public static int GetKeyValue(ConfigKeyNames key, int defaultValue)
    {
        return GetKeyValue(ConfigKeyPrefix + key, defaultValue);
    }

    public static bool GetKeyValue(ConfigKeyNames key, bool defaultValue)
    {
        return GetKeyValue(ConfigKeyPrefix + key, defaultValue);
    }

    public static string GetInAppPrice(string inappId)
    {
        return PluginManager.GetInappPrice(inappId);
    }

    /// <summary>
    /// Every skin of the line unlocked, switched on from the config for the testers' builds.
    /// </summary>
    public static bool CanUnlockAllSkinsForTests
    {
        get { return GetKeyValue("DL_UnlockAllSkinsForTests", false); }
    }

    /// <summary>
    /// The weekend offer of infinity mode, switched on from the config.
    /// </summary>
    public static bool InfinityWeekendMode
    {
        get { return GetKeyValue("DL_InfinityWeekendMode", false); }
    }

    public static bool IsChineseRegion
    {
        get { return PluginManager.GetDeviceLocalization() == ChinaCountryCode; }
    }

    public static bool IsEuropeanRegion
    {
        get { return Array.IndexOf(europeanCountryCodes, PluginManager.GetDeviceLocalization()) != -1; }
    }

    public static bool IsConnectedToNetwork
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public static bool IsInternet
    {
        get { return IsConnectedToNetwork; }
    }

    public static bool IsFacebookAvailable
    {
        get { return PluginManager.AppIsInstalled(FacebookAppId); }
    }

    /// <summary>
    /// The maker's config server: the one server that the game always talks to.
    /// </summary>
    public static string ServerToCheckInternetConnection
    {
        get { return PluginManager.GetLocalParameter("xmlUrl"); }
    }

    public static void ShowIndicator()
    {
        Handheld.StartActivityIndicator();
    }

    public static void HideIndicator()
    {
        Handheld.StopActivityIndicator();
    }

    public static void ShowScreenshotWarningPopup(Action onClose)
    {
        if (PMLogger.DEBUG) PMLogger.Log("Screenshot warning popup");
        screenshotWarningClosed = onClose;
        PluginManager.PopupButtonClickEvent -= ScreenshotWarningButtonClicked;
        PluginManager.PopupButtonClickEvent += ScreenshotWarningButtonClicked;
        PluginManager.ShowPopup(Translator.GetString("Screenshot"), Translator.GetString("The screenshot could not be saved."), Translator.GetString("Ok"));
    }

    private static void ScreenshotWarningButtonClicked(string button)
    {
        PluginManager.PopupButtonClickEvent -= ScreenshotWarningButtonClicked;
        if (screenshotWarningClosed != null)
        {
            Action onClose = screenshotWarningClosed;
            screenshotWarningClosed = null;
            onClose();
        }
    }
}
