// The PluginManager on the Android route: boot, configuration, game state and lifecycle, device info,
// and the test console, as the host's scene starts it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PluginManagerTests : GameTest
{
    [Fact]
    public void BootsOnTheAndroidRouteAndBecomesReady()
    {
        int ready = 0;
        PluginManager.PluginManagerIsReadyEvent += () => ready++;
        Assert.False(PluginManager.IsPluginManagerReady);

        string printed = Printed(WaitForPluginManager);

        Assert.Equal(1, ready);
        Transform stuff = GameObject.Find("PluginManagerStuff").transform;
        Assert.NotNull(stuff.Find("XmlLoader"));
        Assert.NotNull(stuff.Find("PluginManager/AndroidPluginManager").GetComponent<AndroidPluginManager>());
        Assert.NotNull(PMActivityTracker.instance);
        Assert.NotNull(PMAdTracker.instance);
        Assert.NotNull(PlatformPluginManager.freePoints);
        Assert.Contains("[Mediabrix] started (mediabrix-app, http://mobile.mediabrix.com/v2/manifest/)", printed);
    }

    [Fact]
    public void ServesLocalAndRemoteParameters()
    {
        WaitForPluginManager();

        Assert.Equal("com.example.dancingline", PluginManager.GetLocalParameter("appId"));
        Assert.Equal("appId", PluginManager.GetLocalParameterKey("com.example.dancingline"));
        Assert.Equal("FALSE", PluginManager.GetRemoteParameter("PM_AD_TRACKER_ON"));
        Assert.Equal(string.Empty, PluginManager.GetRemoteParameter("NO_SUCH_KEY"));
        Assert.Equal(string.Empty, PluginManager.GetRemoteParameter("MORE_GAMES_VARIANT_DEFAULT"));
        Assert.Equal("dancingline", PluginManager.GetParameter("unique_app_name"));
        PMXmlValue moreGames;
        Assert.True(PluginManager.TryGetRemoteStructure("MORE_GAMES_VARIANT_DEFAULT", typeof(MoreGamesXmlValue), out moreGames));
        Assert.Equal(PMXmlValueType.more_games, moreGames.Type);
        Assert.False(PluginManager.TryGetRemoteStructure("MORE_GAMES_VARIANT_DEFAULT", typeof(StandardXmlValue), out moreGames));
        Assert.True(File.Exists(Path.Combine(XmlLoader.GetXmlDirectoryPath(), "androidpluginmanager")));
    }

    [Fact]
    public void RefreshTakesTheSavedConfigWhenTheServerCantBeReached()
    {
        WaitForPluginManager();
        List<string> events = new List<string>();
        PluginManager.RefreshConfigSuccessEvent += () => events.Add("success");
        PluginManager.RefreshConfigFailEvent += () => events.Add("fail");
        PlatformPluginManager.ConfigurationWasChangedEvent += () => events.Add("changed");

        PluginManager.RefreshConfig(new Dictionary<string, string> { { "ENABLE_TEST_GESTURE", "false" } });
        Assert.Equal("false", PluginManager.GetRemoteParameter("ENABLE_TEST_GESTURE"));
        Assert.Equal(string.Empty, PluginManager.GetRemoteParameter("PM_AD_TRACKER_ON"));

        PluginManager.RefreshConfig("http://127.0.0.1:1/configs/androidpluginmanager");
        RunUntil(() => events.Count == 4);
        Assert.Equal("FALSE", PluginManager.GetRemoteParameter("PM_AD_TRACKER_ON"));

        PluginManager.RefreshConfig("http://127.0.0.1:1/configs/never_saved");
        RunUntil(() => events.Count == 5);
        Assert.Equal(new[] { "changed", "success", "changed", "success", "fail" }, events);
    }

    [Fact]
    public void EachRefreshGetsOneAnswerInTurn()
    {
        List<string> events = new List<string>();
        PluginManager.RefreshConfigSuccessEvent += () => events.Add("success");
        PluginManager.RefreshConfigFailEvent += () => events.Add("fail");
        PluginManager.RefreshConfig(PlatformPluginManager.xmlUrl + "_Test"); // while the first config loads
        WaitForPluginManager();
        Assert.Empty(events);
        RunUntil(() => events.Count == 1);
        Assert.Equal("TRUE", PluginManager.GetRemoteParameter("PM_TEST_CONFIG"));

        PluginManager.RefreshConfig();
        PluginManager.RefreshConfig(PlatformPluginManager.xmlUrl + "_Test");
        PluginManager.RefreshConfig("http://127.0.0.1:1/configs/never_saved");
        RunUntil(() => events.Count == 4);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "success", "success", "success", "fail" }, events);
        Assert.Equal("TRUE", PluginManager.GetRemoteParameter("PM_TEST_CONFIG"));
    }

    [Fact]
    public void BackFromTheBackgroundTheConfigIsLoadedAgainOnceItsHoursHavePassed()
    {
        WaitForPluginManager();
        int refreshed = 0;
        PluginManager.RefreshConfigSuccessEvent += () => refreshed++;
        Host("pause\nresume\nwait 0.5");
        Assert.Equal(0, refreshed);
        PMUtils.PlayerPrefsSetDate("PM_CONFIG_LOADED_DATE", DateTime.Now.AddHours(-2.5)); // the settings say 2 hours
        Host("pause\nresume\nwait 0.5\npause\nresume\nwait 0.5");
        Assert.Equal(1, refreshed);
    }

    [Fact]
    public void ReviewLimitsTheFunctionalities()
    {
        WaitForPluginManager();
        Assert.False(PluginManager.IsInReview());
        Assert.True(PluginManager.IsFunctionalityEnable(PMFunctionality.banners));

        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_REVIEW_VERSION", Application.version }, { "PM_REVIEW_BANNERS", "TRUE" } });

        Assert.True(PluginManager.IsInReview());
        Assert.True(PluginManager.IsFunctionalityEnable(PMFunctionality.banners));
        Assert.False(PluginManager.IsFunctionalityEnable(PMFunctionality.interestitials));
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_VIDEOS_ON", "FALSE" } });
        Assert.False(PluginManager.IsFunctionalityEnable(PMFunctionality.videos));
    }

    [Fact]
    public void EachKindIsShownOnlyWhenItsSwitchIsOn()
    {
        BootWithConfig(config => config.Replace("</pluginmanager>",
            "<standard key=\"PM_VIDEOS_ON\">FALSE</standard><standard key=\"PM_OFFER_WALLS_ON\">FALSE</standard><standard key=\"PM_MORE_GAMES_ON\">FALSE</standard><standard key=\"PM_GAME_CENTER_ON\">FALSE</standard></pluginmanager>"));
        Engine.Run(0.5f);

        string printed = Host("click ShowVideo\nwait 0.5\nshow\nclick OfferWall\nwait 0.5\nshow\nclick MoreGames\nwait 0.5\nclick CLOSE\nclick Leaderboards\nclick Achievements");
        Assert.Contains("AdsStatus: \"no video\"", printed);
        Assert.Contains("AdsStatus: \"no offer wall\"", printed);
        Assert.DoesNotContain("[Vungle] video shown", printed);
        Assert.DoesNotContain("[Tapjoy] offerwall_unit shown", printed);
        Assert.Contains("no active object or button named CLOSE", printed);
        Assert.DoesNotContain("[Social]", printed);
    }

    [Fact]
    public void GameStateAndComingBackFromTheBackground()
    {
        WaitForPluginManager();
        int back = 0, pause = 0;
        PluginManager.BackFromBackgroundEvent += () => back++;
        PluginManager.PluginManagerMakePauseEvent += () => pause++;

        PluginManager.SetInGameplay(true);
        Assert.Equal(PMGameState.gameplay, PluginManager.GetGameState());
        PluginManager.SetGameState(PMGameState.store);
        Assert.Equal(PMGameState.store, PluginManager.GetGameState());

        Host("pause\nresume");
        Assert.Equal(1, back);
        PluginManager.DisplayAppInStore("com.example.linerunner");
        Host("pause\nresume\npause\nresume");
        Assert.Equal(2, back);
        PluginManager.TriggerBackFromBackground();
        Assert.Equal(3, back);
        // an interstitial closed no longer holds the coming back
        PluginManager.ShowAdWithVariant("MM");
        Host("wait 6\npause\nresume");
        Assert.Equal(4, back);

        Host("send AndroidPauseCollector CollectPause");
        Assert.Equal(1, pause);
        PMUtils.LoadScene(0); // the test console's Reload: the collector stays with the manager
        Host("send AndroidPauseCollector CollectPause");
        Assert.Equal(2, pause);

        // the game tells when a run starts and ends
        PluginManager.SetGameState(PMGameState.main_menu);
        Assert.Contains("PMStatus: \"gameplay, pause made by the PluginManager\"", Host("click PlayButton\nclick TapToPlay\nshow"));
        Host("send GameController SetGameState GAME_OVER");
        Assert.Equal(PMGameState.main_menu, PluginManager.GetGameState());
    }

    [Fact]
    public void DeviceInfoComesFromThePhone()
    {
        WaitForPluginManager();
        Assert.Equal("US", PluginManager.GetDeviceLocalization());
        Assert.Equal("en", PluginManager.GetDeviceLanguage());
        Assert.Equal(0, PluginManager.ChineseLanguageType());
        AndroidJavaSide.Phone.Country = "HK";
        Assert.Equal(1, PluginManager.ChineseLanguageType());
        AndroidJavaSide.Phone.Country = "US";
        Assert.Equal(SystemInfo.deviceModel, PluginManager.GetDeviceTypeString());
        Assert.Equal(PMDeviceType.Unknown, PluginManager.GetDeviceType());
        Assert.False(PluginManager.IsGoodDevice());
    }

    [Fact]
    public void CornerTapsOpenTheTestConsoleAndItsButtonsWork()
    {
        WaitForPluginManager();
        PlayerPrefs.SetInt("SOMETHING", 1);

        string printed = Host("tap 100 100\ntap 1000 100\ntap 1000 1800\ntap 100 1800\ntap 1000 100");
        Assert.Contains("OPEN PM CONSOLE", printed);

        printed = Host("click Load Test Config\nwait 1");
        Assert.Contains("_Test", printed);
        RunUntil(() => PluginManager.GetRemoteParameter("PM_TEST_CONFIG") == "TRUE");
        Assert.Contains("REFRESH SUCCESS", Host("press REFRESH SUCCESS"));

        Host("click Clear");
        Assert.False(PlayerPrefs.HasKey("SOMETHING"));
        Assert.False(Directory.Exists(XmlLoader.GetXmlDirectoryPath()));

        Assert.Contains("CLOSE PM CONSOLE", Host("click Exit"));
        Assert.Contains("no active object or button named Exit", Host("click Exit"));
    }
}
