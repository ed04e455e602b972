using System.Collections;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// Keeps which of the maker's registered apps are installed: the app info server lists their ids, one a
/// line, and each is checked on the device (PlayerPrefs PM_INSTALLED_APPS). RegisteredAppsUpdatedEvent
/// tells when that is done (at once when no server is set).
/// </summary>
public class PMIOSApplicationInfo : MonoBehaviour
{
	public static bool RegisteredAppsUpdated;
	public static event AdAction RegisteredAppsUpdatedEvent;

	private string serverUrl;

	public void Initialize(Transform parent, string serverUrl)
	{
		if (parent != null)
			transform.parent = parent;
		this.serverUrl = serverUrl;
		RegisteredAppsUpdated = false;
	}

	public void UpdateInstalledApps()
	{
		if (string.IsNullOrEmpty(serverUrl))
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("{PM} PMIOSApplicationInfo: no app info server", this);
			Updated();
			return;
		}
		StartCoroutine(DownloadAppsInfo());
	}

	IEnumerator DownloadAppsInfo()
	{
		WWW www = new WWW(serverUrl);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogWarning("{PM} PMIOSApplicationInfo can't get " + serverUrl + ": " + www.error);
		}
		else
		{
			string installed = string.Empty;
			string[] appIds = www.text.Split('\n');
			for (int i = 0; i != appIds.Length; i++)
			{
				string appId = appIds[i].Trim();
				if (appId.Length > 0 && PluginManager.AppIsInstalled(appId))
					installed += appId + ";";
			}
			PlayerPrefs.SetString("PM_INSTALLED_APPS", installed);
		}
		Updated();
	}

	void Updated()
	{
		RegisteredAppsUpdated = true;
		if (RegisteredAppsUpdatedEvent != null)
			RegisteredAppsUpdatedEvent();
	}
}
