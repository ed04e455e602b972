// The PluginManager's platform services on the Android route, through the services screen of
// host/GameScene.Services.cs and the plain SDK stand-ins: purchases, store, dialogs, game services, social,
// sharing, analytics, notifications, cloud save, rate this app, clipboard and follows.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServicesTests : GameTest
{
    readonly List<string> events = new List<string>();

    public ServicesTests()
    {
        WaitForPluginManager();
        UnityEngine.Engine.Run(0.1f);
    }

    /// <summary>Runs host commands; the services screen's status then tells the answer.</summary>
    void Answers(string commands, string status)
    {
        Host(commands);
        Assert.Equal(status, Status);
    }

    static string Status { get { return GameObject.Find("ServicesStatus").GetComponent<Text>().text; } }

    static AndroidPluginManager Platform { get { return UnityEngine.Object.FindObjectOfType<AndroidPluginManager>(); } }

    void Reboot()
    {
        PlayerPrefs.Save();
        Program.Boot(DataPath);
        WaitForPluginManager();
    }

    [Fact]
    public void PurchasesFailUnpaidAndGoThroughOnlyWhenATestPays()
    {
        PluginManager.PurchaseInappSucesfullEvent += key => events.Add("bought " + key);
        PluginManager.PurchaseInappFailEvent += key => events.Add("failed " + key);
        PluginManager.RestoreInappsSuccessfullEvent += () => events.Add("restored");
        Answers("click InitInapps\nwait 0.1", "inapps ready");
        Assert.Equal("$1.99", PluginManager.GetInappFormattedPrice("no_ads")); // the store's catalogue
        Assert.Equal("1.99", PluginManager.GetInappPrice("no_ads"));
        Assert.Equal("1.99 USD", PluginManager.GetInappPriceWithoutSpecialCharacters("no_ads"));
        Assert.Equal("0", PluginManager.GetInappPriceWithoutSpecialCharacters("no_such_inapp"));

        Assert.Contains("purchaseProduct com.example.dancingline.noads: not paid", Host("click BuyNoAds\nwait 0.1"));
        Assert.False(PluginManager.IsInappBought("no_ads"));
        Assert.True(PluginManager.IsInappLock("no_ads"));

        GoogleIAB.PayForTests = true;
        Host("click BuyNoAds\nwait 0.1\nclick BuyCoins\nwait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt(FastHash.GenerateFastUniqueHash("no_ads")));
        Assert.True(PluginManager.InappBoughtForRealMoney("no_ads"));
        Assert.False(PluginManager.IsInappLock("no_ads"));
        Assert.False(PluginManager.IsInappBought("coins_pack")); // a consumable is used up at once

        PlayerPrefs.DeleteAll(); // a new install of the app
        Host("click RestoreInapps\nwait 0.1");
        Assert.True(PluginManager.IsInappBought("no_ads"));
        PluginManager.ConsumeInapp("no_ads");
        RunUntil(() => !PluginManager.IsInappBought("no_ads"));
        Assert.Equal(new[] { "failed no_ads", "bought no_ads", "bought coins_pack", "restored" }, events);
    }

    [Fact]
    public void AnUnlockedInappIsNotBoughtForRealMoneyAndBoughtAdsRemovalLasts()
    {
        PluginManager.PurchaseInappSucesfullEvent += key => events.Add("bought " + key);
        PluginManager.UnlockInapp("no_such_inapp");
        Host("click UnlockNoAds\nclick UnlockNoAds");
        Assert.Equal(new[] { "bought no_ads" }, events);
        Assert.True(PluginManager.IsInappBought("no_ads"));
        Assert.False(PluginManager.InappBoughtForRealMoney("no_ads"));
        Assert.False(PluginManager.IsInappBought("no_such_inapp"));

        Assert.True(Platform.IsShowingBannerPossible());
        Host("click RemoveAds");
        Reboot();
        Assert.False(Platform.IsShowingBannerPossible());
    }

    [Fact]
    public void BuyingWaitsUntilTheAdIsOver()
    {
        PluginManager.PurchaseInappFailEvent += key => events.Add("failed " + key);
        string config = Path.Combine(DataPath, "ads.xml");
        File.WriteAllText(config, "<pluginmanager><sequence key=\"PM_ADS_SEQUENCE_DEFAULT\">;Empty;</sequence></pluginmanager>");
        PluginManager.RefreshConfig("file://" + config);
        RunUntil(() => PluginManager.GetRemoteParameter("PM_ADS_SEQUENCE_DEFAULT") != string.Empty);

        PluginManager.ShowAdIfPossible(false);
        Assert.DoesNotContain("purchaseProduct", Host("click BuyNoAds\nwait 0.1"));
        Engine.Run(1f);
        Assert.Contains("purchaseProduct", Host("click BuyNoAds\nwait 0.1"));
        Assert.Equal(new[] { "failed no_ads" }, events);
    }

    [Fact]
    public void TheStoreOpensAndTellsWhenThePlayerIsBack()
    {
        PluginManager.BackFromBackgroundEvent += () => events.Add("back");
        PluginManager.StoreFailToOpenEvent += () => events.Add("fail");
        Assert.Contains("OpenURL market://details?id=com.example.linerunner", Host("click OpenStore"));
        Assert.Equal("store open: com.example.linerunner", Status);
        Answers("pause\nresume", "store closed: com.example.linerunner");

        // the form with a banner blocks the coming back itself: once, as the other form
        Host("click OpenStoreBanner\npause\nresume\npause\nresume");
        Assert.Contains("OpenURL market://details?id=com.example.dancingline", Host("click ReviewApp\npause\nresume\npause\nresume"));
        PluginManager.DisplayAppInStore("");
        Assert.Equal(new[] { "back", "back", "fail" }, events);
        Assert.Equal("market://details?id=com.example.dancingline", PluginManager.GetAppLink());
    }

    [Fact]
    public void InstalledAppsComeFromThePhone()
    {
        AndroidJavaSide.Phone.InstalledPackages.Add("com.example.rollingsky");
        Answers("click CheckInstalledApps", Status); // two frames later
        Answers("wait 0.1", "installed: com.example.rollingsky");
        Assert.True(PluginManager.AppIsInstalled("com.example.rollingsky"));

        Assert.DoesNotContain("ShareWithWhatsApp", Host("click WhatsApp"));
        Assert.Equal("WhatsApp is not installed", Status);
        AndroidJavaSide.Phone.InstalledPackages.Add("com.whatsapp");
        Assert.True(PluginManager.IsWhatsAppAvailable());
        Assert.Contains("ShareWithWhatsApp(\"Play Dancing Line with me!\")", Host("click WhatsApp"));
    }

    [Fact]
    public void PopupsAndPromptsAnswerWhatThePlayerPressedAndTyped()
    {
        Answers("click Popup\npress OK", "popup: OK");
        Answers("click PopupTwoButtons\npress No", "popup: No");
        Answers("click Prompt\ntype ABC\npress OK", "prompt: ABC");
        Answers("click PromptTwoFields\ntype Ann\ntype ann@example.com\npress OK", "prompt: Ann, ann@example.com");
        Answers("click Prompt\npress NO", "prompt cancelled");

        // no leaderboard over an open dialog; once answered, it may show
        Assert.DoesNotContain("[Social]", Host("click Popup\nclick Leaderboards"));
        Assert.Contains("[Social] localUser.Authenticate()", Host("press OK\nclick Leaderboards"));
        Assert.DoesNotContain("[Dialog]", Printed(() => PluginManager.ShowPopup("Three", "buttons", new[] { "A", "B", "C" })));
        Assert.Contains("[Social]", Host("click Leaderboards"));

        // nor while a purchase waits for the store's answer
        PluginManager.BuyInapp("no_ads");
        Assert.DoesNotContain("[Social]", Printed(() => PluginManager.ShowLeaderboards(LeaderboardTimeScope.week)));
        Assert.Contains("[Social]", Host("wait 0.1\nclick Leaderboards"));
    }

    [Fact]
    public void OnATvPopupsGoThroughTheMakersPluginAndCanBeCancelled()
    {
        AndroidJavaSide.Phone.IsAndroidTV = true;
        try
        {
            Reboot();
            Assert.Contains("Utils.instance().ShowPopup(\"Dancing Line\", \"Continue the level?\", \"Yes\", \"No\")", Host("click PopupTwoButtons"));
            Answers("press Yes\nwait 0.1", "popup: Yes");
            Answers("click Popup\nsend AndroidUtilitiesManager onPopupCanceled", "popup cancelled");
        }
        finally
        {
            AndroidJavaSide.Phone.IsAndroidTV = false;
        }
    }

    [Fact]
    public void TheUpdatePopupShowsOnceAndUpdateNowOpensTheStore()
    {
        Platform.UpdatePopupFinnishedEvent += () => events.Add("finished");
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "UPDATE_POPUP_ON", "FALSE" } });
        Host("click UpdatePopup");
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "UPDATE_POPUP_ON", "TRUE" } });
        Assert.Contains("What's new in", Host("click UpdatePopup"));
        Assert.Contains("OpenURL market://details?id=com.example.dancingline", Host("press Update Now\nwait 0.1"));
        Assert.DoesNotContain("[Dialog]", Host("click UpdatePopup"));
        Assert.Equal(new[] { "finished", "finished", "finished" }, events);
    }

    [Fact]
    public void MailAndSmsComposersAreThere()
    {
        Assert.Contains("[Etcetera] email composer to support@example.com, subject \"Dancing Line\": \"Hello\"", Host("click Mail"));
        Assert.Equal("mail True True", Status);
        Assert.Contains("attachment /sdcard/score.png", Host("click MailWithAttachment"));
        Assert.Contains("<img src='" + GameScene.Server("/icons/linerunner.png") + "'", Host("click MailWithImage"));
        Assert.Contains("[Etcetera] SMS composer to +100000000", Host("click Sms"));
        Assert.Equal("sms True True", Status);
    }

    [Fact]
    public void GameServicesNeedAPlayGamesAccount()
    {
        Assert.Contains("[Social] localUser.Authenticate()", Host("click GamesLogIn"));
        Assert.Equal("games: sign-in failed", Status);
        Assert.Equal(0, PlayerPrefs.GetInt("GPGS_ENABLED", -1));
        Answers("click GamesPlayer", "signed in False as \"\"");
        Assert.Contains("[Social] ReportScore(120, \"CgkIexampleEAIQAQ\")", Host("click ReportScore"));
        Answers("click WorldRank", "no world rank");
        Answers("click BestScore", "no best score");
        Assert.Contains("[Social] ReportProgress(\"CgkIexampleEAIQAg\", 100)", Host("click ReportAchievement"));
        Assert.Contains("[PlayGames] IncrementAchievement(\"CgkIexampleEAIQAg\", 3)", Host("click AchievementStep"));
        Answers("click AchievementReached", "reached False");
        Answers("click CloudSaves", "no cloud saves");
        Answers("click SaveGame", "game not saved");
        Answers("click LoadGame", "game not loaded");
        Answers("click GamesLogOut", "games: signed out");

        // Play Games' saved games refuse while nobody is signed in, and keep a signed-in player's bytes
        GooglePlayGames.PlayGamesPlatform.SignedInForTests = true;
        Answers("click SaveGame\nwait 0.1", "game saved");
        Answers("click LoadGame\nwait 0.1", "game loaded, 3 bytes");
        Answers("click CloudSaves", "1 cloud save(s)");
        Answers("click SelectSave\npress progress", "selected progress");
        Assert.Contains("[PlayGames] SignOut()", Host("click GamesLogOut"));
        Answers("click LoadGame\nwait 0.1", "game not loaded");

        // a player who signed in once is signed in again at the next start
        PlayerPrefs.SetInt("GPGS_ENABLED", 1);
        Assert.Contains("[Social] localUser.Authenticate()", Printed(Reboot));
        Assert.Equal(0, PlayerPrefs.GetInt("GPGS_ENABLED"));
    }

    [Fact]
    public void FacebookAnswersAsOnAPhoneWithoutAnAccount()
    {
        Assert.True(PluginManager.IsFacebookInitialized());
        Answers("click FacebookLogin\nwait 0.1", "facebook: login failed");
        Answers("click FacebookInvite\nwait 0.1", "facebook: invite failed");
        Answers("click FacebookShare\nwait 0.1", "facebook: share failed");
        Assert.Contains("ShareLink(https://example.com/dancingline, \"Dancing Line\", \"I scored 120!\", file://" + DataPath, Host("click FacebookShareTexture\nwait 0.1"));
        PluginManager.FacebookAppRequestFailEvent += () => events.Add("request failed");
        Answers("click FacebookAppRequest\nwait 0.1", "app request: ");
        Answers("click FacebookGraph\nwait 0.1", "graph: An access token is required to request this resource.");
        Assert.Contains("[Facebook] LogOut()", Host("click FacebookLogout\nclick FacebookUser"));
        Assert.Equal("initialized True, logged in False, user \"\", token \"\"", Status);
        Assert.Equal(new[] { "request failed" }, events);

        string printed = Host("click FacebookLike\nclick FacebookLikePage\nclick FacebookLikeSite");
        Assert.Equal(2, printed.Split("OpenURL https://www.facebook.com/valtaro").Length - 1);
        Assert.Contains("OpenURL https://www.facebook.com/dancingline", printed);
    }

    [Fact]
    public void AnAppLinkTheAppWasOpenedWithReachesTheGame()
    {
        Program.Boot(DataPath); // the app starts from the link
        FB.OpenedFromAppLink = "https://fb.me/dl?app_data=level5";
        RunUntil(() => Status == "deep link https://fb.me/dl?app_data=level5");
    }

    [Fact]
    public void TwitterNeedsASignedInUser()
    {
        Answers("click CanTweet", "can tweet False");
        Assert.Contains("[Twitter] AuthenticateUser(): no account, fails", Host("click Tweet\nwait 0.1"));
        Assert.Contains("[Twitter] AuthenticateUser()", Host("click TweetTexture\nwait 0.1"));
        Assert.True(File.Exists(Path.Combine(DataPath, "tweet.png"))); // the picture that the tweet would share
        Assert.Contains("[Twitter] AuthenticateUser()", Host("click TweetUrlGraphic\nwait 0.1"));
        Assert.Contains("OpenURL https://twitter.com/dancingline", Host("click TwitterFollow"));
        Answers("click CheckTwitterFollow", "can't tell whether you follow dancingline");
    }

    [Fact]
    public void SharingOpensTheShareSheet()
    {
        string sheet = "[AndroidNative] share sheet ";
        Assert.Contains(sheet + "\"\": \"I scored 120 in Dancing Line! https://example.com/dancingline\"", Host("click Share"));
        Assert.Contains(sheet + "\"My score\": \"I scored 120 in Dancing Line!", Host("click ShareTitled"));
        Assert.Contains(sheet + "\"My score\"", Host("click ShareAt"));
        Assert.Contains(sheet + "\"My score\": \"I scored 120!\" + image 64x64", Host("click ShareImage"));
        Assert.Contains(sheet + "\"\"", Host("click ShareGif"));
        Host("click ShareImageCallback");
        Assert.NotEqual("back from sharing", Status);
        Answers("pause\nresume", "back from sharing");
    }

    [Fact]
    public void AnalyticsGoToTheirSdksAndEachTrackingCanBeSwitchedOff()
    {
        Assert.Contains("newTracker(\"UA-00000000-1\").setScreenName(\"Shop\")", Host("click SendView"));
        Assert.Contains("HitBuilders$EventBuilder(\"Level\", \"Finished\")", Host("click SendEvent"));
        Assert.Contains("setValue(42000)", Host("click SendTiming"));
        Assert.Contains("set(\"&cd1\", null)", Host("click SetKey\nclick ClearKey"));
        Assert.Contains("setSku(\"com.example.dancingline.noads\")", Host("click Transaction"));
        Assert.Contains("setLabel(\"level=1\")", Host("click LogEvent"));

        PluginManager.RefreshConfig(new Dictionary<string, string> { { "DISABLE_TJ_TRACKING", "TRUE" } });
        Assert.Contains("setLabel(\"level=1\")", Host("click LogEvent"));
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "DISABLE_GA_TRACKING", "TRUE" } });
        Assert.DoesNotContain("EventBuilder", Host("click LogEvent"));

        // AppsFlyer: an event a user makes once is sent once; the first start is remembered
        string printed = Host("click AppsFlyerPurchase\nclick AppsFlyerPurchase");
        Assert.Equal(2, printed.Split("[AppsFlyer] event af_purchase ").Length - 1);
        Assert.Equal(1, printed.Split("[AppsFlyer] event PM_AF_paying_user").Length - 1);
        Assert.Contains("[AppsFlyer] event PM_AF_af_level_5achieved {af_level: 5, af_score: 120}", Host("click AppsFlyerLevel"));
        Assert.True(PlayerPrefs.HasKey("PM_FirstStartDate"));

        Answers("click TrackAd", "tracked a interstital request of MG");

        Assert.DoesNotContain("user_return_day", Printed(Reboot)); // back within a day: no return
        PMUtils.PlayerPrefsSetDate("PM_FirstStartDate", DateTime.Now.AddDays(-2));
        Assert.Contains("[AppsFlyer] event PM_AF_user_return_day_2_3", Printed(Reboot));
    }

    [Fact]
    public void PushesRegisterArriveAndLocalNotificationsAreScheduled()
    {
        Assert.Contains("PushwooshProxy.instance().registerForPushNotifications()", Host("click RegisterPush"));
        Answers("send PushNotificationsAndroid onRegisteredForPushNotifications TOKEN123", "push token TOKEN123");
        Assert.Equal(1, PlayerPrefs.GetInt("PM_AT_FIRST_START"));

        Assert.Contains("scheduleLocalNotification(\"Your daily bonus is waiting!\", ", Host("click ScheduleDailyBonus"));
        Assert.Contains("scheduleLocalNotification(\"Come back and dance!\", ", Host("click ScheduleNotification"));
        Assert.Contains("clearLocalNotifications()", Host("click ClearDailyBonus"));
        Assert.Contains("clearLocalNotifications()", Host("click ClearNotifications"));

        Answers("send PushNotificationsAndroid onPushNotificationsReceived {\"title\":\"Hi\",\"foreground\":true}", "push \"Hi\" (foreground)");
        Answers("send PushNotificationsAndroid onPushNotificationsReceived {\"title\":\"Gift\",\"userdata\":{\"coins\":5}}", "push \"Gift\" {\"coins\":5} (background)");
        Assert.Equal("Hi", PluginManager.PMPushes[0].text);
        Answers("click Pushes", "2 push(es) received");
        Answers("click ClearReceivedPushes\nclick Pushes", "0 push(es) received");
    }

    [Fact]
    public void CloudSaveKeepsItsValuesApartAndAcrossStarts()
    {
        PlayerPrefs.SetInt("games_played", 7);
        Answers("click CloudSave\nclick CloudSave", "cloud save True, games played 2");
        BRANODEX.CloudSave.SetString("name", "Ann");
        BRANODEX.CloudSave.SetFloat("volume", 0.5f);
        Reboot();
        Assert.Equal("Ann", BRANODEX.CloudSave.GetString("name"));
        Assert.Equal(0.5f, BRANODEX.CloudSave.GetFloat("volume"));
        Assert.Equal(string.Empty, BRANODEX.CloudSave.GetString("missing"));

        BRANODEX.CloudSave.ResetValues();
        Assert.Equal(0, BRANODEX.CloudSave.GetInt("games_played"));
        Assert.Equal("x", BRANODEX.CloudSave.GetString("name", "x"));
        Assert.Equal(7, PlayerPrefs.GetInt("games_played"));
    }

    [Fact]
    public void RateThisAppWithManyStarsOpensTheStoreOnce()
    {
        Assert.True(PluginManager.CanShowRateThisApp());
        Assert.Contains("RateTitle: \"Do you like the game? Rate it!\"", Host("click RateThisApp\nshow"));
        Assert.Equal("rate this app open", Status);
        Assert.False(PluginManager.CanShowRateThisApp());
        Assert.Contains("OpenURL market://details?id=com.example.dancingline", Host("click Star5"));
        Assert.Equal("rated", Status);
        Assert.False(PluginManager.CanShowRateThisApp());
        Assert.DoesNotContain("RateTitle", Host("show"));
    }

    [Fact]
    public void RateThisAppWithFewStarsAsksForAMailAndBackOrCloseSaysNotRated()
    {
        Answers("click RateThisApp\nkey Escape", "not rated");
        Answers("click RateThisApp\nclick CloseRateThisApp", "not rated");
        Assert.True(PluginManager.CanShowRateThisApp());

        BRANODEX.RateThisApp.PMRTA.RateThisAppSuccessWithMailEvent += (stars, mail) => events.Add(stars + " " + mail);
        string printed = Host("click RateThisApp\nclick Star2\nshow");
        Assert.DoesNotContain("OpenURL", printed);
        Assert.Contains("MailTitle", printed);
        GameObject.Find("MailMessage").GetComponent<InputField>().text = "More levels";
        Answers("click SendMailButton", "rated");
        Assert.Equal(new[] { "2 More levels" }, events);
        Assert.False(PluginManager.CanShowRateThisApp());
    }

    [Fact]
    public void ClipboardFollowsAndNoScreenRecording()
    {
        Answers("click Copy\nclick Paste", "clipboard \"DANCE-2024\"");
        GUIUtility.systemCopyBuffer = "copied in another app"; // the phone's clipboard
        Answers("click Paste", "clipboard \"copied in another app\"");
        string printed = Host("click Instagram\nclick Youtube\nclick Spotify\nclick AppleMusic");
        Assert.Contains("OpenURL https://instagram.com/dancingline", printed);
        Assert.Contains("OpenURL https://www.youtube.com/user/dancingline?sub_confirmation=1", printed);
        Assert.Contains("OpenURL https://open.spotify.com/artist/4dancingline", printed);
        Assert.Contains("OpenURL https://itunes.apple.com/album/id1234567", printed);
        Answers("click Recording", "recording False, video manager False");
    }
}
