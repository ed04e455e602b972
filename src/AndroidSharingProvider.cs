using System;
using UnityEngine;

/// <summary>Android's share sheet (Stan's Assets AndroidSocialGate): the items are joined into one message.</summary>
public class AndroidSharingProvider : MonoBehaviour
{
	public event AdAction FalseBackFromBackgroundEvent;

	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}

	public void Initialize(Transform parent)
	{
		if (parent != null)
			transform.parent = parent;
	}

	public void OpenSharePanel(string[] items)
	{
		OpenSharePanel(items, string.Empty);
	}

	public void OpenSharePanel(string[] items, string mailTitle)
	{
		OpenSharePanel(string.Join(" ", items), null, mailTitle);
	}

	public void OpenSharePanel(string[] items, Vector2 position)
	{
		OpenSharePanel(items);
	}

	public void OpenSharePanel(string[] items, string mailTitle, Vector2 position)
	{
		OpenSharePanel(items, mailTitle);
	}

	public void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle)
	{
		OnFalseBackFromBackground();
		AndroidSocialGate.StartShareIntent(mailTitle, shareMsg, tex);
	}

	/// <summary>The callback runs when the game is back from the share sheet.</summary>
	public void OpenSharePanel(string shareMsg, Texture2D tex, string mailTitle, Action closeCallback)
	{
		OpenSharePanel(shareMsg, tex, mailTitle);
		pendingCallback = closeCallback;
	}

	private Action pendingCallback;

	void OnApplicationPause(bool pause)
	{
		if (!pause && pendingCallback != null)
		{
			Action callback = pendingCallback;
			pendingCallback = null;
			callback();
		}
	}
}
