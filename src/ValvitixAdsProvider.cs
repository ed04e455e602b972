using UnityEngine;

/// <summary>
/// The maker's own interstitial: a Valvitix prompt for one of the maker's apps. The ad ends when a
/// button of the prompt is pressed.
/// </summary>
public class ValvitixAdsProvider : MonoBehaviour, IAdsProvider
{
	public event AdAction AdFailEvent;
	public event AdAction EndOfAdEvent;
	public event AdAction EndOfMoreGamesEvent;
	public event AdAction FalseBackFromBackgroundEvent;

	void OnEndOfAd()
	{
		if (EndOfAdEvent != null) EndOfAdEvent();
	}

	private bool isProviderEnable = true;
	private bool isAdShowed;

	public bool IsProviderEnable { get { return isProviderEnable; } set { isProviderEnable = value; } }
	public bool IsAdShowed { get { return isAdShowed; } }

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
			transform.parent = parent;
	}

	public bool ShowAd()
	{
		if (isAdShowed || !PluginManager.ShowValvitixPrompt(true))
			return false;
		isAdShowed = true;
		PluginManager.PopupButtonClickEvent += OnPromptClosed;
		return true;
	}

	void OnPromptClosed(string button)
	{
		PluginManager.PopupButtonClickEvent -= OnPromptClosed;
		isAdShowed = false;
		OnEndOfAd();
	}

	public bool ShowMoreGames()
	{
		return false;
	}
}
