using System.Globalization;
using UnityEngine;

/// <summary>
/// What the app asks the device about itself and the phone: its version, installed apps, the phone's
/// country, language and OS. On Android it asks the native side through AndroidUtilitiesManager.
/// </summary>
public static class PlistAndAppVerReader
{
	static bool IsAndroid { get { return Application.platform == RuntimePlatform.Android; } }

	public static string GetAppVersion()
	{
		return IsAndroid ? AndroidUtilitiesManager.Instance.GetAppVersion() : Application.version;
	}

	public static bool HasAppInstalledById(string appId)
	{
		return IsAndroid && !string.IsNullOrEmpty(appId) && AndroidUtilitiesManager.Instance.HasApp(appId);
	}

	public static bool HasAppInstalled(string productName)
	{
		return HasAppInstalledById(productName);
	}

	public static bool IsOpenGL2Enabled()
	{
		return true;
	}

	public static PMDeviceType GetDeviceType()
	{
		return PMDeviceType.Unknown;
	}

	public static string GetDeviceTypeString()
	{
		return SystemInfo.deviceModel;
	}

	public static string GetAppstoreLang()
	{
		return IsAndroid ? AndroidUtilitiesManager.Instance.getISOCountry() : RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	public static string GetDeviceLanguage()
	{
		return IsAndroid ? AndroidUtilitiesManager.Instance.getISOLanguage() : CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
	}

	public static string GetAdvertisingId()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static string GetIdForVendor()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static bool CanShowAppstoreInWindow()
	{
		return false;
	}

	public static float GetOSVersion()
	{
		return IsAndroid ? AndroidUtilitiesManager.Instance.GetOSVersion() : 0f;
	}
}
