// The game's services screen: one button a PluginManager service (purchases, store, dialogs, game services,
// Facebook, Twitter, sharing, analytics, notifications, cloud save, rate this app, clipboard and follows), as the
// game's settings and shop screens call them. The buttons carry no text (`show` leaves them out); the label
// ServicesStatus tells the answer of the last call or event. Click a button by its name, e.g. `click BuyNoAds`;
// a native dialog is answered with `press`/`type`, a native callback with `send`.
//   purchases   InitInapps BuyNoAds BuyCoins ConsumeCoins RestoreInapps UnlockNoAds RemoveAds InappInfo
//   store       OpenStore OpenStoreBanner ReviewApp AppLink CheckInstalledApps WhatsApp
//   dialogs     Popup PopupTwoButtons Prompt PromptTwoFields UpdatePopup Mail MailWithImage MailWithAttachment Sms
//   games       GamesLogIn GamesLogOut GamesPlayer Leaderboard Leaderboards ReportScore WorldRank BestScore
//               Achievements ReportAchievement AchievementStep AchievementReached ResetAchievements
//               CloudSaves SelectSave SaveGame LoadGame
//   facebook    FacebookLogin FacebookLike FacebookLikePage FacebookLikeSite FacebookInvite FacebookShare
//               FacebookShareTexture FacebookLogout FacebookGraph FacebookAppRequest FacebookUser
//   twitter     CanTweet Tweet TweetImage TweetTexture TweetUrlGraphic TwitterFollow CheckTwitterFollow
//   sharing     Share ShareTitled ShareAt ShareImage ShareImageCallback ShareGif
//   analytics   SendView SendEvent SendTiming SetKey ClearKey Transaction LogEvent LogFiksuEvent
//               AppsFlyerPurchase AppsFlyerLevel TrackAd
//   pushes      RegisterPush ScheduleDailyBonus ScheduleNotification ClearDailyBonus ClearNotifications
//               ClearReceivedPushes Pushes
//   others      CloudSave RateThisApp CloseRateThisApp Copy Paste Instagram Youtube Spotify AppleMusic Recording
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    static Text servicesStatus;

    static partial void BuildServices()
    {
        Transform panel = new GameObject("ServicesPanel").transform;
        servicesStatus = new GameObject("ServicesStatus", typeof(Text)).GetComponent<Text>();
        servicesStatus.transform.SetParent(panel);
        ListenToServices();

        // purchases: the shop's in-apps (their store ids are local parameters)
        Service(panel, "InitInapps", () => PluginManager.InitInapps(new[] { "no_ads", "coins_pack" }));
        Service(panel, "BuyNoAds", () => PluginManager.BuyInapp("no_ads"));
        Service(panel, "BuyCoins", () => PluginManager.BuyInapp("coins_pack", true));
        Service(panel, "ConsumeCoins", () => PluginManager.ConsumeInapp("coins_pack"));
        Service(panel, "RestoreInapps", PluginManager.RestoreInapps);
        Service(panel, "UnlockNoAds", () => PluginManager.UnlockInapp("no_ads"));
        Service(panel, "RemoveAds", PluginManager.BlockAdsAfterBuyingInapp);
        Service(panel, "InappInfo", () => Status("no_ads bought " + PluginManager.IsInappBought("no_ads") + ", for real money " + PluginManager.InappBoughtForRealMoney("no_ads")
            + ", locked " + PluginManager.IsInappLock("no_ads") + ", price " + PluginManager.GetInappPrice("no_ads") + " / " + PluginManager.GetInappFormattedPrice("no_ads")
            + " / " + PluginManager.GetInappPriceWithoutSpecialCharacters("no_ads")));

        // the store and the other apps
        Service(panel, "OpenStore", () => PluginManager.DisplayAppInStore("com.example.linerunner"));
        Service(panel, "OpenStoreBanner", () => PluginManager.DisplayAppInStore("com.example.linerunner", "menu"));
        Service(panel, "ReviewApp", () => PluginManager.DisplayAppReviewPage(PluginManager.GetLocalParameter("appId")));
        Service(panel, "AppLink", () => Status(PluginManager.GetAppLink()));
        Service(panel, "CheckInstalledApps", () => PluginManager.CheckThatAppsAreInstalled(new[] { "com.example.linerunner", "com.example.rollingsky" }));
        Service(panel, "WhatsApp", () =>
        {
            if (PluginManager.IsWhatsAppAvailable()) PluginManager.SendWhatsAppMessage("Play Dancing Line with me!");
            else Status("WhatsApp is not installed");
        });

        // native dialogs and composers
        Service(panel, "Popup", () => PluginManager.ShowPopup("Dancing Line", "You reached level 5!", "OK"));
        Service(panel, "PopupTwoButtons", () => PluginManager.ShowPopup("Dancing Line", "Continue the level?", new[] { "Yes", "No" }));
        Service(panel, "Prompt", () => PluginManager.ShowPrompt("Reward code", "Type your code", "code", false));
        Service(panel, "PromptTwoFields", () => PluginManager.ShowPrompt("Sign up", "Your name and mail", "name", "mail", false));
        Service(panel, "UpdatePopup", PluginManager.ShowUpdatePopup);
        Service(panel, "Mail", () => Status("mail " + PluginManager.IsEmailAvaileable() + " " + PluginManager.ShowMailComposer("support@example.com", "Dancing Line", "Hello", false)));
        Service(panel, "MailWithImage", () => PluginManager.ShowMailComposer("support@example.com", "My score", "Look!", Server("/icons/linerunner.png")));
        Service(panel, "MailWithAttachment", () => PluginManager.ShowMailComposerWithAttachment("/sdcard/", "image/png", "score.png", "support@example.com", "My score", "Look!", false));
        Service(panel, "Sms", () => Status("sms " + PluginManager.IsSMSAvailable() + " " + PluginManager.ShowSMSComposer(new[] { "+100000000" }, "Play Dancing Line!")));

        // Google Play Games (ids are local parameters)
        Service(panel, "GamesLogIn", PluginManager.GameCenterLogIn);
        Service(panel, "GamesLogOut", PluginManager.GameCenterLogOut);
        Service(panel, "GamesPlayer", () => Status("signed in " + PluginManager.GameCenterIsSignedIn() + " as \"" + PluginManager.GetGameCenterPlayerName() + "\""));
        Service(panel, "Leaderboard", () => PluginManager.ShowLeaderboard("leaderboard_best", LeaderboardTimeScope.all));
        Service(panel, "Leaderboards", () => PluginManager.ShowLeaderboards(LeaderboardTimeScope.week));
        Service(panel, "ReportScore", () => PluginManager.ReportScore(120, "leaderboard_best"));
        Service(panel, "WorldRank", () => PluginManager.GetWorldRank("leaderboard_best"));
        Service(panel, "BestScore", () => PluginManager.GetLeaderboardBestScore("leaderboard_best", LeaderboardTimeScope.all));
        Service(panel, "Achievements", PluginManager.ShowAchievements);
        Service(panel, "ReportAchievement", () => PluginManager.ReportAchievement("achievement_first_line", 100f));
        Service(panel, "AchievementStep", () => PluginManager.ReportAchievementStep("achievement_first_line", 3));
        Service(panel, "AchievementReached", () => Status("reached " + PluginManager.IsAchievementReached("achievement_first_line")));
        Service(panel, "ResetAchievements", PluginManager.ResetAchievements);
        Service(panel, "CloudSaves", PluginManager.CheckCloudSaves);
        Service(panel, "SelectSave", PluginManager.ShowSelectUI);
        Service(panel, "SaveGame", () => PluginManager.SaveGame("progress", new byte[] { 1, 2, 3 }));
        Service(panel, "LoadGame", () => PluginManager.LoadGameData("progress"));

        // Facebook
        Service(panel, "FacebookLogin", PluginManager.FacebookLogin);
        Service(panel, "FacebookLike", PluginManager.FacebookLike);
        Service(panel, "FacebookLikePage", () => PluginManager.FacebookLike("https://www.facebook.com/dancingline"));
        Service(panel, "FacebookLikeSite", () => PluginManager.FacebookLike(PMFBSite.valtaro));
        Service(panel, "FacebookInvite", () => PluginManager.FacebookInvite("Dancing Line", "Play with me!", "https://example.com/dancingline"));
        Service(panel, "FacebookShare", () => PluginManager.FacebookShare("Dancing Line", "https://example.com/dancingline", Server("/icons/linerunner.png"), "I scored 120!"));
        Service(panel, "FacebookShareTexture", () => PluginManager.FacebookShareWithTexture("Dancing Line", "https://example.com/dancingline", new Texture2D(64, 64), "I scored 120!"));
        Service(panel, "FacebookLogout", PluginManager.FacebookLogout);
        Service(panel, "FacebookGraph", () => PluginManager.FacebookGraphRequest("me/friends", (error, result) => Status("graph: " + error)));
        Service(panel, "FacebookAppRequest", () => PluginManager.FacebookAppRequest("Send me a life!", null, "life", "Lives", null, 5, (error, result) => Status("app request: " + error)));
        Service(panel, "FacebookUser", () => Status("initialized " + PluginManager.IsFacebookInitialized() + ", logged in " + PluginManager.IsFacebookLoggedIn()
            + ", user \"" + PluginManager.FacebookUserId() + "\", token \"" + PluginManager.FacebookAccessToken() + "\""));

        // Twitter
        Service(panel, "CanTweet", () => Status("can tweet " + PluginManager.CanUserTweet()));
        Service(panel, "Tweet", () => PluginManager.Tweet("I scored 120 in Dancing Line!"));
        Service(panel, "TweetImage", () => PluginManager.Tweet("I scored 120!", "/sdcard/score.png", "https://example.com/dancingline"));
        Service(panel, "TweetTexture", () => PluginManager.TweetWithTexture("I scored 120!", new Texture2D(64, 64), "https://example.com/dancingline"));
        Service(panel, "TweetUrlGraphic", () => PluginManager.TweetWithUrlGraphic("I scored 120!", Server("/icons/linerunner.png"), "https://example.com/dancingline"));
        Service(panel, "TwitterFollow", () => PluginManager.TwitterFollow("dancingline"));
        Service(panel, "CheckTwitterFollow", () => PluginManager.CheckTwitterFollow("dancingline"));

        // sharing
        string[] share = { "I scored 120 in Dancing Line!", "https://example.com/dancingline" };
        Service(panel, "Share", () => PluginManager.OpenSharePanel(share));
        Service(panel, "ShareTitled", () => PluginManager.OpenSharePanel(share, "My score"));
        Service(panel, "ShareAt", () => PluginManager.OpenSharePanel(share, "My score", new Vector2(540f, 960f)));
        Service(panel, "ShareImage", () => PluginManager.OpenSharePanel("I scored 120!", new Texture2D(64, 64), "My score"));
        Service(panel, "ShareImageCallback", () => PluginManager.OpenSharePanel("I scored 120!", new Texture2D(64, 64), "My score", () => Status("back from sharing")));
        Service(panel, "ShareGif", () => PluginManager.OpenShareWithGif(share, "/sdcard/replay.gif"));

        // analytics
        Service(panel, "SendView", () => PluginManager.SendView("Shop"));
        Service(panel, "SendEvent", () => PluginManager.SendEvent("Level", "Finished", "level_1"));
        Service(panel, "SendTiming", () => PluginManager.SendTiming("Level", 42000));
        Service(panel, "SetKey", () => PluginManager.SetKey("&cd1", "premium"));
        Service(panel, "ClearKey", () => PluginManager.ClearKey("&cd1"));
        Service(panel, "Transaction", () =>
        {
            PluginManager.CreateTransaction("T-1", "Shop", 0.99f, 0f, 0f, "USD");
            PluginManager.CreateItem("T-1", "No ads", "com.example.dancingline.noads", "inapp", 0.99f, 1, "USD");
        });
        Service(panel, "LogEvent", () => PluginManager.LogEvent("level_finished", new Dictionary<string, string> { { "level", "1" } }));
        Service(panel, "LogFiksuEvent", () => PluginManager.LogFiksuEvent("level_finished"));
        Service(panel, "AppsFlyerPurchase", () => AppsFlyerProvider.TrackPurchaseEvent("no_ads", 0.99f, 1, "USD"));
        Service(panel, "AppsFlyerLevel", () => AppsFlyerProvider.TrackLevelAchieved(5, "120"));
        Service(panel, "TrackAd", () => PMAdTracker.instance.TrackRequest("MG", PMAdType.interstital, "com.example.linerunner"));

        // notifications
        Service(panel, "RegisterPush", PluginManager.RegisterPush);
        Service(panel, "ScheduleDailyBonus", () => PluginManager.ScheduleNotificationForDailyBonus("Your daily bonus is waiting!", DateTime.Now.AddDays(1), PMCalendarUnit.Day));
        Service(panel, "ScheduleNotification", () => PluginManager.ScheduleGameNotification("Come back and dance!", DateTime.Now.AddHours(8)));
        Service(panel, "ClearDailyBonus", PluginManager.ClearNotificationForDailyBonus);
        Service(panel, "ClearNotifications", PluginManager.ClearGameNotifications);
        Service(panel, "ClearReceivedPushes", PluginManager.ClearReceivedLocalNotifications);
        Service(panel, "Pushes", () => Status(PluginManager.PMPushes.Count + " push(es) received"));

        // the rest
        Service(panel, "CloudSave", () =>
        {
            BRANODEX.CloudSave.SetInt("games_played", BRANODEX.CloudSave.GetInt("games_played") + 1);
            BRANODEX.CloudSave.Synchronize();
            Status("cloud save " + BRANODEX.CloudSave.isAvailable + ", games played " + BRANODEX.CloudSave.GetInt("games_played"));
        });
        Service(panel, "RateThisApp", () =>
        {
            if (PluginManager.CanShowRateThisApp()) PluginManager.ShowRateThisApp();
            else Status("rate this app can't show");
        });
        Service(panel, "CloseRateThisApp", PluginManager.CloseRateThisApp);
        Service(panel, "Copy", () => PluginManager.CopyToClipboard("DANCE-2024"));
        Service(panel, "Paste", () => Status("clipboard \"" + PluginManager.PasteFromClipboard() + "\""));
        Service(panel, "Instagram", () => PluginManager.InstagramFollow("dancingline"));
        Service(panel, "Youtube", () => PluginManager.YoutubeSubscribe("dancingline"));
        Service(panel, "Spotify", () => PluginManager.SpotifyFollow("4dancingline", false));
        Service(panel, "AppleMusic", () => PluginManager.AppleMusicAdd("1234567", true));
        Service(panel, "Recording", () => Status("recording " + PluginManager.IsRecordingSupported() + ", video manager " + PluginManager.IsVideoManagerSupported()));
    }

    static void Service(Transform panel, string name, Action call)
    {
        GameObject button = new GameObject(name, typeof(Button));
        button.transform.SetParent(panel);
        button.GetComponent<Button>().onClick.AddListener(() => call());
    }

    static void Status(string text)
    {
        servicesStatus.text = text;
    }

    // What the services answer later, shown on the status label.
    static void ListenToServices()
    {
        PluginManager.InitInappsSuccessfullEvent += () => Status("inapps ready");
        PluginManager.InitInappsFailEvent += () => Status("inapps failed");
        PluginManager.PurchaseInappSucesfullEvent += key => Status("bought " + key);
        PluginManager.PurchaseInappFailEvent += key => Status("purchase of " + key + " failed");
        PluginManager.RestoreInappsSuccessfullEvent += () => Status("inapps restored");
        PluginManager.RestoreInappsFailEvent += () => Status("restore failed");
        PluginManager.StoreIsOpenEvent += app => Status("store open: " + app);
        PluginManager.StoreWasClosedEvent += app => Status("store closed: " + app);
        PluginManager.StoreFailToOpenEvent += () => Status("store failed to open");
        PluginManager.CheckAppsInstalledEvent += apps => Status("installed: " + string.Join(", ", apps));
        PluginManager.PopupButtonClickEvent += button => Status("popup: " + button);
        PluginManager.PopupCancelledEvent += () => Status("popup cancelled");
        PluginManager.PromptWithOneFieldFinishedEvent += text => Status("prompt: " + text);
        PluginManager.PromptWithTwoFieldFinishedEvent += (one, two) => Status("prompt: " + one + ", " + two);
        PluginManager.PromptCancelledEvent += () => Status("prompt cancelled");
        PluginManager.LoginInGCSuccessfullEvent += () => Status("games: signed in");
        PluginManager.LoginInGCFailEvent += () => Status("games: sign-in failed");
        PluginManager.LoggedOutGC += () => Status("games: signed out");
        PluginManager.GetWorldRankSucesfullEvent += rank => Status("world rank " + rank);
        PluginManager.GetWorldRankFailEvent += () => Status("no world rank");
        PluginManager.GetBestRankSuccessEvent += score => Status("best score " + score);
        PluginManager.GetBestRankFailEvent += () => Status("no best score");
        PluginManager.CheckCloudSuccessEvent += saves => Status(saves + " cloud save(s)");
        PluginManager.CheckCloudFailEvent += () => Status("no cloud saves");
        PluginManager.SelectCloudSuccessEvent += save => Status("selected " + save);
        PluginManager.SelectCloudFailEvent += () => Status("no save selected");
        PluginManager.SaveCloudSuccessEvent += () => Status("game saved");
        PluginManager.SaveCloudFailEvent += () => Status("game not saved");
        PluginManager.LoadCloudSuccessEvent += data => Status("game loaded, " + data.Length + " bytes");
        PluginManager.LoadCloudFailEvent += () => Status("game not loaded");
        PluginManager.FacebookLoginCompletedEvent += info => Status("facebook: logged in as " + info.name);
        PluginManager.FacebookLoginFailEvent += () => Status("facebook: login failed");
        PluginManager.FacebookInviteCompletedEvent += () => Status("facebook: invited");
        PluginManager.FacebookInviteFailEvent += () => Status("facebook: invite failed");
        PluginManager.FacebookShareCompletedEvent += () => Status("facebook: shared");
        PluginManager.FacebookShareFailEvent += () => Status("facebook: share failed");
        PluginManager.FacebookAppRequestCompletedEvent += () => Status("facebook: request sent");
        PluginManager.FacebookAppRequestFailEvent += () => Status("facebook: request failed");
        PluginManager.FacebookDeepLinkingEvent += url => Status("deep link " + url);
        PluginManager.TwitterCheckFollowFailEvent += user => Status("can't tell whether you follow " + user);
        PluginManager.TwitterCheckFollowSuccessEvent += (user, follows) => Status("following " + user + ": " + follows);
        PushNotificationsAndroid.OnRegisteredForPushNotificationsEvent += token => Status("push token " + token);
        PluginManager.ReceivePushEvent += (text, when) => Status("push \"" + text + "\" (" + when + ")");
        PluginManager.ReceivePushWithParamsEvent += (text, data, when) => Status("push \"" + text + "\" " + data + " (" + when + ")");
        PMAdTracker.RequestWasTrackedEvent += (provider, type) => Status("tracked a " + type + " request of " + provider);
        PluginManager.RateThisAppWasOpenEvent += () => Status("rate this app open");
        PluginManager.RateThisAppSuccessEvent += () => Status("rated");
        PluginManager.RateThisAppFailEvent += () => Status("not rated");
    }
}
