using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using BRANODEX.Utils;

/// <summary>
/// Google Play Games (through Unity's Social API, and the plugin's own calls where the Social API has none):
/// sign-in, leaderboards, achievements and saved games.
/// A player who signed in once is signed in again at the next start (PlayerPrefs GPGS_ENABLED).
/// </summary>
public class AndroidGameCenterProvider : MonoBehaviour
{
	public event AdAction LoginInGCSuccessfullEvent;
	public event AdAction LoginInGCFailEvent;
	public event AdAction SignOutEvent;
	public event AdAction GetWorldRankFailEvent;
	public event AdActionString GetWorldRankSucesfullEvent;
	public event AdActionDoubleString GetWorldRankWithLeaderboardKeyEvent;
	public event AdAction GetBestRankFailEvent;
	public event AdActionString GetBestRankSuccessEvent;
	public event AdActionDoubleString GetBestRankWithLeaderboardEvent;
	public event AdAction FalseBackFromBackgroundEvent;
	public event AdActionInt CheckCloudSuccessEvent;
	public event AdAction CheckCloudFailEvent;
	public event AdAction<byte[]> LoadCloudSuccessEvent;
	public event AdAction LoadCloudFailEvent;
	public event AdAction SaveCloudSuccessEvent;
	public event AdAction SaveCloudFailEvent;
	public event AdActionString SelectCloudSuccessEvent;
	public event AdAction SelectCloudFailEvent;

	void OnLoginInGCSuccessfull()
	{
		if (LoginInGCSuccessfullEvent != null) LoginInGCSuccessfullEvent();
	}
	void OnLoginInGCFail()
	{
		if (LoginInGCFailEvent != null) LoginInGCFailEvent();
	}
	void OnSignOut()
	{
		if (SignOutEvent != null) SignOutEvent();
	}
	void OnGetWorldRankFail()
	{
		if (GetWorldRankFailEvent != null) GetWorldRankFailEvent();
	}
	void OnGetBestRankFail()
	{
		if (GetBestRankFailEvent != null) GetBestRankFailEvent();
	}
	void OnFalseBackFromBackground()
	{
		if (FalseBackFromBackgroundEvent != null) FalseBackFromBackgroundEvent();
	}
	void OnCheckCloudFail()
	{
		if (CheckCloudFailEvent != null) CheckCloudFailEvent();
	}
	void OnLoadCloudFail()
	{
		if (LoadCloudFailEvent != null) LoadCloudFailEvent();
	}
	void OnSaveCloudFail()
	{
		if (SaveCloudFailEvent != null) SaveCloudFailEvent();
	}
	void OnSelectCloudFail()
	{
		if (SelectCloudFailEvent != null) SelectCloudFailEvent();
	}

	void OnCheckCloudSuccess(int saves)
	{
		if (CheckCloudSuccessEvent != null) CheckCloudSuccessEvent(saves);
	}

	void OnLoadCloudSuccess(byte[] data)
	{
		if (LoadCloudSuccessEvent != null) LoadCloudSuccessEvent(data);
	}

	void OnSaveCloudSuccess()
	{
		if (SaveCloudSuccessEvent != null) SaveCloudSuccessEvent();
	}

	void OnSelectCloudSuccess(string fileName)
	{
		if (SelectCloudSuccessEvent != null) SelectCloudSuccessEvent(fileName);
	}

	void OnGetWorldRankSucesfull(string rank, string leaderboard)
	{
		if (GetWorldRankSucesfullEvent != null) GetWorldRankSucesfullEvent(rank);
		if (GetWorldRankWithLeaderboardKeyEvent != null) GetWorldRankWithLeaderboardKeyEvent(rank, leaderboard);
	}

	void OnGetBestRankSuccess(string score, string leaderboard)
	{
		if (GetBestRankSuccessEvent != null) GetBestRankSuccessEvent(score);
		if (GetBestRankWithLeaderboardEvent != null) GetBestRankWithLeaderboardEvent(score, leaderboard);
	}

	private Dictionary<string, bool> achievements = new Dictionary<string, bool>();

	public void Initialize(Transform parent)
	{
		if (parent != null)
			transform.parent = parent;
	}

	string Id(string key)
	{
		string id = PluginManager.GetLocalParameter(key);
		return id == string.Empty ? key : id;
	}

	public void LogIn()
	{
		OnFalseBackFromBackground();
		Social.localUser.Authenticate(success =>
		{
			PlayerPrefs.SetInt("GPGS_ENABLED", success ? 1 : 0);
			if (!success)
			{
				OnLoginInGCFail();
				return;
			}
			Social.LoadAchievements(loaded =>
			{
				for (int i = 0; i != loaded.Length; i++)
					achievements[loaded[i].id] = loaded[i].completed;
			});
			OnLoginInGCSuccessfull();
		});
	}

	public void LogOut()
	{
		PlayGamesPlatform.Instance.SignOut();
		PlayerPrefs.SetInt("GPGS_ENABLED", 0);
		OnSignOut();
	}

	public bool IsSignedIn()
	{
		return Social.localUser.authenticated;
	}

	public string GetGameCenterPlayerName()
	{
		return IsSignedIn() ? Social.localUser.userName : string.Empty;
	}

	public void ShowLeaderboard(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		if (!IsSignedIn())
		{
			LogIn();
			return;
		}
		OnFalseBackFromBackground();
		PlayGamesPlatform.Instance.ShowLeaderboardUI(Id(leaderboardId));
	}

	public void ShowLeaderboards(LeaderboardTimeScope timeScope)
	{
		if (!IsSignedIn())
		{
			LogIn();
			return;
		}
		OnFalseBackFromBackground();
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievements()
	{
		if (!IsSignedIn())
		{
			LogIn();
			return;
		}
		OnFalseBackFromBackground();
		Social.ShowAchievementsUI();
	}

	public bool IsAchievementReached(string achievementId)
	{
		bool reached;
		return achievements.TryGetValue(Id(achievementId), out reached) && reached;
	}

	public void ReportAchievement(string achievementId, float percent)
	{
		string id = Id(achievementId);
		Social.ReportProgress(id, percent, success =>
		{
			if (success && percent >= 100f)
				achievements[id] = true;
		});
	}

	/// <summary>Adds steps to an incremental achievement.</summary>
	public void ReportAchievementStep(string achievementId, int step)
	{
		PlayGamesPlatform.Instance.IncrementAchievement(Id(achievementId), step, success =>
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("{PM} ReportAchievementStep " + achievementId + " +" + step + ": " + success, this);
		});
	}

	public void ResetAchievements()
	{
		if (PMLogger.DEBUG)
			PMLogger.Log("{PM} Google Play Games can't reset achievements from the game", this);
	}

	public void ReportScore(int score, string leaderboardId)
	{
		Social.ReportScore(score, Id(leaderboardId), success =>
		{
			if (PMLogger.DEBUG)
				PMLogger.Log("{PM} ReportScore " + score + " to " + leaderboardId + ": " + success, this);
		});
	}

	public void GetWorldRank(string leaderboard)
	{
		if (!IsSignedIn())
		{
			OnGetWorldRankFail();
			return;
		}
		Social.LoadScores(Id(leaderboard), scores =>
		{
			IScore own = OwnScore(scores);
			if (own == null) OnGetWorldRankFail();
			else OnGetWorldRankSucesfull(own.rank.ToString(), leaderboard);
		});
	}

	public void GetLeaderboardBestScore(string leaderboardId, LeaderboardTimeScope timeScope)
	{
		if (!IsSignedIn())
		{
			OnGetBestRankFail();
			return;
		}
		Social.LoadScores(Id(leaderboardId), scores =>
		{
			IScore own = OwnScore(scores);
			if (own == null) OnGetBestRankFail();
			else OnGetBestRankSuccess(own.value.ToString(), leaderboardId);
		});
	}

	IScore OwnScore(IScore[] scores)
	{
		for (int i = 0; i != scores.Length; i++)
		{
			if (scores[i].userID == Social.localUser.id)
				return scores[i];
		}
		return null;
	}

	/// <summary>Saved games (Play Games' saved games) need a signed-in Play Games player.</summary>
	public void CheckCloudSaves()
	{
		PlayGamesPlatform.Instance.SavedGame.FetchAllSavedGames(DataSource.ReadCacheOrNetwork, (status, games) =>
		{
			if (status == SavedGameRequestStatus.Success) OnCheckCloudSuccess(games.Count);
			else OnCheckCloudFail();
		});
	}

	public void ShowSelectUI()
	{
		PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI("Saved games", 10, false, false, (status, game) =>
		{
			if (status == SelectUIStatus.SavedGameSelected) OnSelectCloudSuccess(game.Filename);
			else OnSelectCloudFail();
		});
	}

	public void SaveGame(string fileName, byte[] data)
	{
		SaveGame(fileName, data, null);
	}

	/// <summary>The texture's bytes (a PNG) become the save's cover image.</summary>
	public void SaveGame(string fileName, byte[] data, byte[] texture)
	{
		OpenSave(fileName, OnSaveCloudFail, game => PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().WithUpdatedPngCoverImage(texture).Build(), data, (status, saved) =>
		{
			if (status == SavedGameRequestStatus.Success) OnSaveCloudSuccess();
			else OnSaveCloudFail();
		}));
	}

	public void LoadGameData(string fileName)
	{
		OpenSave(fileName, OnLoadCloudFail, game => PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, (status, data) =>
		{
			if (status == SavedGameRequestStatus.Success) OnLoadCloudSuccess(data);
			else OnLoadCloudFail();
		}));
	}

	void OpenSave(string fileName, AdAction failed, System.Action<ISavedGameMetadata> opened)
	{
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(fileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
		{
			if (status == SavedGameRequestStatus.Success) opened(game);
			else failed();
		});
	}
}
