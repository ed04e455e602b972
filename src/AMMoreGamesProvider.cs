using System.Collections.Generic;
using UnityEngine;
using BRANODEX.Utils;

/// <summary>
/// The maker's own "more games" window: the apps of the remote more-games list (MORE_GAMES_VARIANT_DEFAULT)
/// whose icons are loaded and which are not installed, each a button that opens its store page, and a
/// CLOSE button. Touches of the game are off while it is up.
/// </summary>
public class AMMoreGamesProvider : MonoBehaviour, IAdsProvider, ITouchesDisablingPossible
{
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction TouchesEnableEvent;
	public event AdAction TouchesDisableEvent;

	void OnAdFail()
	{
		if (AdFailEvent != null) AdFailEvent();
	}
	void OnEndOfAd()
	{
		if (EndOfAdEvent != null) EndOfAdEvent();
	}
	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}
	void OnTouchesEnable()
	{
		if (TouchesEnableEvent != null) TouchesEnableEvent();
	}
	void OnTouchesDisable()
	{
		if (TouchesDisableEvent != null) TouchesDisableEvent();
	}

	private bool isProviderEnable = true;
	private MoreGamesXmlValue moreGames;
	private List<MGApp> shownApps;

	public bool IsProviderEnable { get { return isProviderEnable; } set { isProviderEnable = value; } }
	public bool IsAdShowed { get { return moreGames != null; } }

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
			transform.parent = parent;
	}

	public bool ShowAd()
	{
		return ShowMoreGames();
	}

	public bool ShowMoreGames()
	{
		if (moreGames != null)
			return false;
		PMXmlValue value;
		if (!PluginManager.TryGetRemoteStructure("MORE_GAMES_VARIANT_DEFAULT", typeof(MoreGamesXmlValue), out value))
			return false;
		moreGames = value as MoreGamesXmlValue;
		OnTouchesDisable();
		moreGames.MoreGamesLoadedEvent += OnMoreGamesLoaded;
		moreGames.LoadResources();
		return true;
	}

	void OnMoreGamesLoaded(List<MGApp> apps)
	{
		moreGames.MoreGamesLoadedEvent -= OnMoreGamesLoaded;
		if (apps.Count == 0)
		{
			Close();
			OnAdFail();
			return;
		}
		shownApps = apps;
		string names = string.Empty;
		for (int i = 0; i != apps.Count; i++)
			names += (i == 0 ? string.Empty : ", ") + apps[i].Name;
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} More games: " + names, this);
	}

	void Close()
	{
		moreGames.MoreGamesLoadedEvent -= OnMoreGamesLoaded;
		moreGames.ReleaseResources();
		moreGames = null;
		shownApps = null;
		OnTouchesEnable();
	}

	void OnGUI()
	{
		if (shownApps == null)
			return;
		GUI.Box(PluginManager.MakeRect(0.1f, 0.1f, 0.8f, 0.8f), "MORE GAMES");
		for (int i = 0; i != shownApps.Count; i++)
		{
			if (GUI.Button(PluginManager.MakeRect(0.15f, 0.2f + i * 0.1f, 0.7f, 0.08f), shownApps[i].Name))
			{
				OnFalseBackFromBackground();
				PluginManager.DisplayAppInStore(shownApps[i].Appid);
				return;
			}
		}
		if (GUI.Button(PluginManager.MakeRect(0.35f, 0.8f, 0.3f, 0.08f), "CLOSE"))
		{
			Close();
			OnEndOfAd();
		}
	}
}
