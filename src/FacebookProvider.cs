using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using BRANODEX.Utils;

/// <summary>
/// Facebook through the Facebook SDK for Unity: login, invites and app requests, sharing, graph requests.
/// Each call that leaves the game for Facebook's window first tells that the app goes to the background.
/// </summary>
public class FacebookProvider : MonoBehaviour
{
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdAction FacebookIsInitializedEvent;
	public event AdAction FacebookInviteFailEvent;
	public event AdAction FacebookInviteCompletedEvent;
	public event AdAction<PMFacebookInfo> FacebookLoginCompletedEvent;
	public event AdAction<ILoginResult> FacebookLoginCompletedWithResultEvent;
	public event AdAction FacebookLoginFailEvent;
	public event AdAction FacebookShareCompletedEvent;
	public event AdAction FacebookShareFailEvent;
	public event AdAction FacebookAppRequestCompletedEvent;
	public event AdAction FacebookAppRequestFailEvent;

	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}
	void OnFacebookIsInitialized()
	{
		if (FacebookIsInitializedEvent != null) FacebookIsInitializedEvent();
	}
	void OnFacebookInviteFail()
	{
		if (FacebookInviteFailEvent != null) FacebookInviteFailEvent();
	}
	void OnFacebookInviteCompleted()
	{
		if (FacebookInviteCompletedEvent != null) FacebookInviteCompletedEvent();
	}
	void OnFacebookLoginFail()
	{
		if (FacebookLoginFailEvent != null) FacebookLoginFailEvent();
	}
	void OnFacebookShareCompleted()
	{
		if (FacebookShareCompletedEvent != null) FacebookShareCompletedEvent();
	}
	void OnFacebookShareFail()
	{
		if (FacebookShareFailEvent != null) FacebookShareFailEvent();
	}
	void OnFacebookAppRequestCompleted()
	{
		if (FacebookAppRequestCompletedEvent != null) FacebookAppRequestCompletedEvent();
	}
	void OnFacebookAppRequestFail()
	{
		if (FacebookAppRequestFailEvent != null) FacebookAppRequestFailEvent();
	}

	void OnFacebookLoginCompleted(ILoginResult result)
	{
		PMFacebookInfo info = new PMFacebookInfo();
		info.id = result.AccessToken != null ? result.AccessToken.UserId : string.Empty;
		if (result.ResultDictionary != null && result.ResultDictionary.ContainsKey("name"))
			info.name = result.ResultDictionary["name"] + string.Empty;
		if (FacebookLoginCompletedEvent != null) FacebookLoginCompletedEvent(info);
		if (FacebookLoginCompletedWithResultEvent != null) FacebookLoginCompletedWithResultEvent(result);
	}

	private static readonly string[] readPermissions = { "public_profile", "user_friends" };

	public void Initialize(Transform parent, string[] ids)
	{
		if (parent != null)
			transform.parent = parent;
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} Facebook init, app " + (ids != null && ids.Length > 0 ? ids[0] : string.Empty), this);
		FB.Init(OnFacebookIsInitialized);
	}

	public bool IsFacebookInitialized()
	{
		return FB.IsInitialized;
	}
	public bool IsFacebookLoggedIn()
	{
		return FB.IsLoggedIn;
	}
	public string FacebookUserId()
	{
		return FB.IsLoggedIn && AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.UserId : string.Empty;
	}
	public string FacebookAccessToken()
	{
		return FB.IsLoggedIn && AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : string.Empty;
	}

	public void FacebookLogin()
	{
		OnFalseBackFromBackground();
		FB.LogInWithReadPermissions(readPermissions, result =>
		{
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn) OnFacebookLoginFail();
			else OnFacebookLoginCompleted(result);
		});
	}

	public void FacebookLogout()
	{
		FB.LogOut();
	}

	public void FacebookInvite(string subject, string inviteMessage, string inviteLink)
	{
		FacebookInvite(subject, inviteMessage, inviteLink, null);
	}

	public void FacebookInvite(string subject, string inviteMessage, string inviteLink, List<string> toFBUsers)
	{
		OnFalseBackFromBackground();
		FB.AppRequest(inviteMessage, toFBUsers, null, null, null, inviteLink, subject, result =>
		{
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) OnFacebookInviteFail();
			else OnFacebookInviteCompleted();
		});
	}

	public void FacebookShare(string subject, string link, string picture, string shareMessage)
	{
		OnFalseBackFromBackground();
		FB.ShareLink(string.IsNullOrEmpty(link) ? null : new Uri(link), subject, shareMessage, string.IsNullOrEmpty(picture) ? null : new Uri(picture), result =>
		{
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) OnFacebookShareFail();
			else OnFacebookShareCompleted();
		});
	}

	public void FacebookAppRequest(string message, string[] to, string data, string title, string[] excludeIds, int maxRecipents, Action<string, object> completionHandler)
	{
		OnFalseBackFromBackground();
		FB.AppRequest(message, to, null, excludeIds, maxRecipents > 0 ? (int?)maxRecipents : null, data, title, result =>
		{
			if (result.Cancelled || !string.IsNullOrEmpty(result.Error)) OnFacebookAppRequestFail();
			else OnFacebookAppRequestCompleted();
			if (completionHandler != null)
				completionHandler(result.Error, result.ResultDictionary);
		});
	}

	public void FacebookGraphRequest(string path, HTTPMethod httpMethod, Action<string, object> completionHandler, Dictionary<string, object> parameters = null)
	{
		Dictionary<string, string> formData = null;
		if (parameters != null)
		{
			formData = new Dictionary<string, string>();
			foreach (KeyValuePair<string, object> parameter in parameters)
				formData.Add(parameter.Key, parameter.Value + string.Empty);
		}
		FB.API(path, HttpMethod.GET, result =>
		{
			if (completionHandler != null)
				completionHandler(result.Error, result.ResultDictionary);
		}, formData);
	}
}
