// The game's shell and its screens, through the scene that host/GameScene.Game.cs builds: energy, rewarded videos
// (watched, or the failure path with no video ad), special events, sharing a run, texts and languages, graphics quality,
// settings and the small screens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using Levels;
using Monetyzation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameShellTests : GameTest, IDisposable
{
    readonly int memory = SystemInfo.systemMemorySize;

    public GameShellTests()
    {
        WaitForPluginManager();
        Engine.Frame();
    }

    public void Dispose()
    {
        AndroidJavaSide.Phone.Country = "US";
        Application.systemLanguage = SystemLanguage.English;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        SystemInfo.systemMemorySize = memory;
    }

    /// <summary>The player comes back: the app starts again on the same data.</summary>
    void Relaunch()
    {
        Program.Boot(DataPath);
    }

    /// <summary>The config that the server gives this start (set before the game reads it).</summary>
    static void ServeConfig(string key, string value)
    {
        PluginManager.PluginManagerIsReadyEvent += () => PluginManager.RefreshConfig(new Dictionary<string, string> { { key, value } });
    }

    /// <summary>An object of the game's scene, active or not.</summary>
    static GameObject Obj(string name)
    {
        return GameObject.Find("Game").GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    static T Find<T>(string name) { return Obj(name).GetComponent<T>(); }

    static string Shown(string name) { return Find<Text>(name).text; }

    static int Data(string key) { return UserDataManager.Instance.LoadInt(key, 0); }

    static LevelBase Intro { get { return Find<LevelBase>("Intro"); } }

    string Run(string commands) { return Host("click PlayButton\nclick TapToPlay\nwait 0.1\n" + commands); }

    [Fact]
    public void EnergyStartsFullIsSpentOnPlayAndItsReturnIsNotified()
    {
        List<int> changes = new List<int>();
        EnergyController.Instance.OnEnergyChangedEvent += changes.Add;
        Assert.Equal("15/15", Shown("EnergyText"));
        Assert.True(GameController.Instance.IsFirstLaunch);

        string printed = Host("click PlayButton\nwait 0.5\nshow");

        Assert.Equal(GameState.TAP_TO_PLAY, GameController.Instance.CurrentGameState);
        Assert.Equal(14, Data("energy"));
        Assert.Equal(new[] { 14 }, changes);
        Assert.Contains("EnergyText: \"14/15\"", printed);
        Assert.Contains("EnergyUsedText: \"-1\"", printed);
        Assert.Matches("RechargeCounterText: \"0[12]:[0-9]{2}\"", printed);
        Assert.Contains("scheduleLocalNotification(\"Cubes recharged. Let's dance again.\"", printed);
    }

    [Fact]
    public void EnergyComesBackOneByOneForTheTimeTheGameWasAway()
    {
        UserDataManager.Instance.Save("energy", 10);
        UserDataManager.Instance.Save("startCountingRechargeEnergy", DateTime.Now.AddSeconds(-250));
        Relaunch();
        int inited = -1;
        EnergyController.Instance.OnEnergyInitedEvent += energy => inited = energy;

        WaitForPluginManager();
        RunUntil(() => Data("energy") == 12);

        Assert.False(GameController.Instance.IsFirstLaunch);
        Assert.Equal(12, inited);
        string printed = Host("wait 0.5\nshow");
        Assert.Contains("EnergyText: \"12/15\"", printed);
        Assert.Contains("EnergyAddedText: \"+2\"", printed);
    }

    [Fact]
    public void ByAllTheEnergyComesBackWholeOnceItsTimeHasPassed()
    {
        UserDataManager.Instance.Save("energy", 0);
        UserDataManager.Instance.Save("RechargeTime", DateTime.Now.AddSeconds(-60));
        Relaunch();
        ServeConfig("DL_EnergyRechargeMethod", "byall");

        WaitForPluginManager();
        RunUntil(() => Data("energy") == 15);

        Assert.Equal(EnergyRechargeMethod.ByAll, EnergyController.Instance.EnergyRechargeMethod);
        Assert.Equal(1, Data("numberOfRecharges"));
        Assert.Contains("EnergyRefilledText: \"Energy refilled!\"", Host("wait 0.5\nshow"));
        Assert.DoesNotContain("EnergyRefilledText", Host("click EnergyRefilledOk\nwait 0.5\nshow"));

        // spent to the last cube, the time to refill starts at the end of the run
        for (int i = 0; i < 15; i++) EnergyController.Instance.ConsumeEnergy();
        Assert.False(EnergyController.Instance.ConsumeEnergy());
        string printed = Host("wait 0.5\nsend GameController SetGameState GAME_OVER");
        Assert.Equal(0, Data("energy"));
        Assert.InRange(EnergyController.Instance.SecondsToFullRecharge, 118, 120);
        Assert.Contains("scheduleLocalNotification(\"Cubes recharged. Let's dance again.\"", printed);
    }

    [Fact]
    public void InfinityModeSpendsNothingShowsItsTimeLeftAndLastsLongerOnTheWeekendOffer()
    {
        EnergyController energy = EnergyController.Instance;
        energy.InfinityMode = true;
        Assert.True(energy.ConsumeEnergy());
        Assert.Equal(15, Data("energy"));
        string printed = Host("wait 0.1\nshow");
        Assert.Contains("InfinityTimeText: \"23:59\"", printed);
        Assert.DoesNotContain("EnergyText", printed);

        energy.ExtendInfinityModeIfEnabled(60);
        Assert.Contains("InfinityTimeText: \"24:59\"", Host("wait 0.1\nshow"));
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "DL_InfinityWeekendMode", "true" } });
        energy.InfinityMode = true;
        Assert.Contains("InfinityTimeText: \"47:59\"", Host("wait 0.1\nshow"));

        energy.InfinityMode = false;
        printed = Host("wait 0.1\nshow");
        Assert.Contains("EnergyText: \"15/15\"", printed);
        Assert.DoesNotContain("InfinityTimeText", printed);
    }

    [Fact]
    public void AVideoWatchedGivesItsRewardAndWithoutAVideoAdItEndsInTheFailurePath()
    {
        string printed = Host("click EnergyVideoButton\nwait 1\nshow");
        Assert.Contains("\"Get HP interface\")", printed);
        Assert.Contains("VideoStatus: \"EnergyVideoButton: video watched\"", printed);
        Assert.Contains("EnergyAddedText: \"+15\"", printed);
        Assert.Equal(30, Data("energy"));
        Assert.Equal(1, Data("WideoWatchedCount_RECHARGE_ENERGY"));

        PluginManager.RefreshConfig(new Dictionary<string, string>());
        printed = Host("click EnergyVideoButton\nwait 1\nshow");
        Assert.Contains("LoadingContent: [image]", printed);
        printed = Host("wait 5\nshow");
        Assert.Contains("VideoStatus: \"EnergyVideoButton: no video\"", printed);
        Assert.DoesNotContain("LoadingContent", printed);
        Assert.False(AdsController.Instance.IsWatchingVideo);
        Assert.Equal(30, Data("energy"));
        Assert.Equal(1, Data("WideoWatchedCount_RECHARGE_ENERGY"));
    }

    [Fact]
    public void AVideoTypeWatchedItsMostTimesWaitsForItsTimeThenComesBack()
    {
        UserDataManager.Instance.Save("WideoWatchedCount_OPEN_LUCKYBOX", 10);
        UserDataManager.Instance.Save("LastVideoWatchedDay_OPEN_LUCKYBOX", DateTime.Now.AddHours(2));
        Relaunch();
        WaitForPluginManager();

        string printed = Host("wait 1\nshow");
        Assert.Matches("LuckyBoxVideoButtonTime: \"01:59:[0-9]{2}\"", printed);
        Assert.False(Find<Button>("LuckyBoxVideoButton").enabled);
        Assert.Equal(0f, Find<CanvasGroup>("LuckyBoxVideoButtonAvailable").alpha);
        Assert.Contains("EnergyVideoButtonReward: \"Get 15 cubes\"", printed);
        Assert.True(Find<Button>("EnergyVideoButton").enabled);

        UserDataManager.Instance.Save("LastVideoWatchedDay_OPEN_LUCKYBOX", DateTime.Now.AddSeconds(-1));
        Relaunch();
        WaitForPluginManager();
        printed = Host("wait 1\nshow");
        Assert.DoesNotContain("LuckyBoxVideoButtonTime", printed);
        Assert.Equal(0, Data("WideoWatchedCount_OPEN_LUCKYBOX"));
        Assert.True(Find<Button>("LuckyBoxVideoButton").enabled);
    }

    const string AtGameOver = "click PlayButton\nclick TapToPlay\nwait 0.1\nsend GameController SetGameState GAME_OVER\nwait 4\n";
    const string GiftOpened = "send SpecialGemsController Increase 60\nclick SpecialEventButton\nwait 4\nsend GameController SetLastGameState\nwait 1\nclick SpecialEventButton\nwait 3\n";

    [Theory]
    [InlineData("click CoinsButton\nclick CoinsVideoButton", "GET_FREE_COINS", 0, "coins", 75, "CoinsText: \"75\"")]
    [InlineData(AtGameOver + "click HeartsVideoButton", "HEARTS", 0, "hearts", 1, "HeartsText: \"1\"")]
    [InlineData(AtGameOver + "click RevivalVideoButton", "INSTANT_REVIVAL", 0, "instantRevivals", 1, "RevivalsText: \"1\"")]
    [InlineData("click LuckyBoxButton\nwait 1\nclick OpenBoxVideoButton", "OPEN_LUCKYBOX", 0, "UnlockedSettingsDataKey_Chaos", 1, "OpenedBox: [image]")]
    [InlineData("click LuckyBoxVideoButton", "OPEN_LUCKYBOX", 9, "UnlockedSettingsDataKey_Chaos", 1, "LuckyBoxWonVideos: \"10\"")]
    [InlineData(GiftOpened + "click GemsVideoButton", "GET_SPECIAL_GEMS", 0, "specialGems", 20, "GemsVideoButton: [image]")]
    public void EachVideoWatchedGivesItsRewardIsCountedAndAtItsTypesMostTimesWaitsItsTime(string commands, string type, int watched, string key, int value, string shown)
    {
        if (watched > 0)
        {
            UserDataManager.Instance.Save("WideoWatchedCount_" + type, watched);
            Relaunch();
            WaitForPluginManager();
        }
        string printed = Host(commands + "\nwait 1\nshow");
        Assert.Matches("VideoStatus: \"\\w+: video watched\"", printed);
        Assert.Contains(shown, printed);
        Assert.Equal(value, Data(key));
        Assert.Equal(watched + 1, Data("WideoWatchedCount_" + type));
        // a lucky box can be had by video 10 times and special gems once, then the button waits a day
        bool atMost = type == "GET_SPECIAL_GEMS" || watched + 1 == 10;
        Assert.Equal(atMost, System.Text.RegularExpressions.Regex.IsMatch(printed, "VideoButtonTime: \"23:59:[0-9]{2}\""));
        Assert.Equal(atMost, Host(commands.Substring(commands.LastIndexOf('\n') + 1) + "\nwait 1").Contains("takes no click"));
        Assert.Equal(watched + (atMost ? 1 : 2), Data("WideoWatchedCount_" + type));
    }

    [Fact]
    public void TheUnlockVideoUnlocksTheLevelInFocusForHalfAnHourAndGivesACubeWhenNoneIsLeft()
    {
        for (int i = 0; i < 15; i++) EnergyController.Instance.ConsumeEnergy();
        string printed = Host("wait 0.5\nclick UnlockLevelVideoButton\nwait 1\nshow");
        Assert.Contains("\"Level unlock interface\")", printed);
        Assert.Contains("VideoStatus: \"UnlockLevelVideoButton: video watched\"", printed);
        Assert.Contains("EnergyText: \"1/15\"", printed);
        TimeSpan unlocked = UserDataManager.Instance.LoadDateTime("LevelUnlockedTemporarily_Intro").Value - PluginManagerUtils.GetServerSideTime();
        Assert.InRange(unlocked.TotalMinutes, 29, 30);
        Assert.Equal(1, Data("WideoWatchedCount_UNLOCK_LEVEL"));
    }

    /// <summary>A run that has collected 5 special gems, then the commands.</summary>
    string RunWithGems(string commands)
    {
        Run("");
        Intro.SpecialGemsCollected = 5;
        return Host(commands);
    }

    [Fact]
    public void ALevelAfterTheFirstIsRefusedUntilItsVideoUnlocksItInFocus()
    {
        string printed = Host("send LineCustomizationController SetType Witch\nwait 0.1\nclick SeasonsButton\nwait 0.5\nclick PlayButton\nwait 0.5\nshow");
        Assert.Equal(GameState.LEVEL_PICK, GameController.Instance.CurrentGameState);
        Assert.Contains("EnergyText: \"15/15\"", printed);
        Assert.False(Intro.gameObject.activeSelf);
        Assert.True(Find<LevelBase>("Seasons").LevelSoundtrackObject.IsPlayingMenuMusic);

        Host("click UnlockLevelVideoButton\nwait 1\nclick PlayButton\nclick TapToPlay\nwait 0.5");
        Assert.True(Find<LevelBase>("Seasons").IsPlaying);
        Assert.Equal(14, Data("energy"));
        Assert.NotNull(UserDataManager.Instance.LoadDateTime("LevelUnlockedTemporarily_Seasons"));
        // the level in focus wears the skin worn, and so does the next one
        Assert.NotNull(Find<LevelBase>("Seasons").FirstHaracter().HeroObject.Head.GetComponentInChildren<WitchController>());

        Host("send GameController SetGameState GAME_OVER\nclick HomeButton\nsend LineCustomizationController SetType Jelly\nwait 0.1\nclick IntroButton\nwait 0.5\nclick PlayButton");
        Assert.Equal(GameState.TAP_TO_PLAY, GameController.Instance.CurrentGameState);
        Assert.False(Obj("Seasons").activeSelf);
        Assert.NotNull(Intro.FirstHaracter().HeroObject.Head.GetComponentInChildren<Jelly>());
    }

    [Fact]
    public void AtGameOverDuringAnEventTheGemsOfTheRunCanBeDoubledByVideo()
    {
        string printed = RunWithGems("send GameController SetGameState GAME_OVER\nwait 1\nshow");
        Assert.Contains("DoubleGemsCount: \"+5\"", printed);
        Assert.DoesNotContain("CoinsText", printed);

        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("[Dialog] No internet: Connect to the internet to watch a video. [Ok]", Host("click DoubleGemsVideoButton\npress Ok"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        printed = Host("click DoubleGemsVideoButton\nwait 6\nshow");
        Assert.Contains("\"Event cube\")", printed);
        Assert.Contains("setLabel(\"result=Successd to show the ad\")", printed);
        Assert.Contains("VideoStatus: \"DoubleGemsVideoButton: video watched\"", printed);
        Assert.Equal(5, Data("specialGems"));

        printed = Host("click HomeButton\n") + RunWithGems("send GameController SetGameState GAME_OVER\nwait 1\nclick DoubleGemsClose\nwait 1\nshow");
        Assert.DoesNotContain("DoubleGemsCount", printed);
        Assert.Contains("CoinsText", printed);
        Assert.Contains("setLabel(\"action=Close button clicked\")", printed);
        // Home closes the offer as its Back does, and the menu shows its counters
        Assert.Contains("CoinsText", Host("click HomeButton\n") + RunWithGems("send GameController SetGameState GAME_OVER\nwait 1\nclick HomeButton\nwait 1\nshow"));

        // when no event is on, nothing is offered
        PluginManager.RefreshConfig(new Dictionary<string, string>());
        Assert.DoesNotContain("DoubleGemsCount", Host("click HomeButton\n") + RunWithGems("send GameController SetGameState GAME_OVER\nwait 1\nshow"));
    }

    [Fact]
    public void ADiamondCollectedDuringAnEventIsASpecialGemOfTheRunAndEachRunStartsFromNone()
    {
        string printed = Run("wait 0.5\nsend GameController SetGameState GAME_OVER\nwait 1\nshow");
        Assert.Equal(1, Intro.SpecialGemsCollected);
        Assert.Contains("DoubleGemsCount: \"+1\"", printed);
        Host("click HomeButton\nclick PlayButton");
        Assert.Equal(0, Intro.SpecialGemsCollected);

        // when no event is on, a diamond is no special gem
        PluginManager.RefreshConfig(new Dictionary<string, string>());
        Host("click TapToPlay\nwait 0.5");
        Assert.False(Obj("Diamont").activeSelf);
        Assert.Equal(0, Intro.SpecialGemsCollected);
    }

    [Fact]
    public void TheSpecialGiftPanelFillsWithTheGemsHeldAndOpensTheGiftTheyReach()
    {
        SpecialGemsController.Instance.Increase(60);
        string printed = Host("click SpecialEventButton\nwait 1.5\nshow");
        Assert.Contains("GiftGems: \"60\"", printed);
        Assert.Contains("GiftFirstPopupText: \"Special event\"", printed);
        Assert.Contains("Gift2Price: \"150\"", printed);
        Assert.Contains("LinePreview: [picture 512x512]", printed);
        Assert.DoesNotContain("CoinsText", printed);
        Assert.True(Find<ParticlesController>("ProgressParticles").GetComponentInChildren<ParticleSystem>().isPlaying);

        printed = Host("click GiftInfoButton\nwait 3\nshow");
        Assert.Contains("GiftSecondPopupCloseLabel", printed);
        Assert.DoesNotContain("GiftFirstPopupText", printed);
        Assert.Equal(1, Data("openedSpecialGifts"));
        Assert.Equal(10, Data("specialGems"));
        Assert.Equal(50f / 300f, Find<Image>("GiftProgress").fillAmount, 3);
        Assert.False(Find<AudioSource>("BubbleFillSound").isPlaying);

        // shown again: the gift is open, the bar goes on towards the next one, a video offers more gems
        Host("send GameController SetLastGameState\nwait 1\nclick SpecialEventButton\nwait 2");
        Assert.True(Obj("Gift1Opened").activeSelf);
        Assert.False(Obj("Gift2Opened").activeSelf);
        Assert.False(Obj("GiftFirstPopup").activeSelf);
        Assert.Equal(0.2f, Find<Image>("GiftProgress").fillAmount, 3);
        Assert.True(Obj("GiftVideoContent").activeSelf);
        Assert.Contains("CoinsText", Host("click GiftCloseButton\nwait 1\nshow"));
        Assert.Equal(GameState.MENU, GameController.Instance.CurrentGameState);
    }

    [Fact]
    public void ARunWorthSharingOffersTheShareAndSharesThePictureWithTheGameLink()
    {
        Run("");
        Intro.PercentInfo.ActualPercent = 80;
        Intro.PercentInfo.ReachedHighScore = true;
        string printed = Host("send GameController SetGameState GAME_OVER\nwait 0.5\nshow");
        Assert.Contains("SharePicture: [picture 1080x1920]", printed);
        Assert.DoesNotContain("EndingButtonsText", printed);
        Assert.True(File.Exists(Path.Combine(DataPath, "screenshot.png")) && File.Exists(Path.Combine(DataPath, "facebookScreenshot.png")));
        Assert.True(Find<AnimContainer>("ShareButton").isAnim);
        Assert.False(Obj("EndingRewards").activeSelf);
        Host("wait 3");
        Assert.True(Obj("EndingRewards").activeSelf);

        printed = Host("click ShareButton\nwait 1.5\nshow");
        Assert.Contains("[Handheld] activity indicator shown", printed);
        Assert.Contains("[Sharing] IsCN(false)", printed);
        Assert.Contains("Can you beat 80% in #DancingLine? Come Play With Me!\nhttps://play.google.com/store/apps/details?id=com.example.dancingline\" + image 1080x1920", printed);
        Assert.Contains("SharePreviewPicture: [picture 1080x1920]", printed);
        Assert.False(Find<AnimContainer>("ShareButton").isAnim);

        printed = Host("resume\nwait 1\nshow");
        Assert.Contains("[Handheld] activity indicator hidden", printed);
        Assert.DoesNotContain("SharePreviewPicture", printed);
        Host("click HomeButton");
        Assert.Null(Find<RawImage>("SharePicture").texture);
    }

    [Fact]
    public void TheShareIsOfferedAfterARunOfHighscoreFromThePercentOnOrAtTheEndWithTheLevelsPicture()
    {
        Host("click SettingsGear\nclick SettingsBackButton");
        RunUntil(() => File.Exists(Path.Combine(DataPath, "Intro", "xmas_512.jpg")));

        foreach (var run in new[] { (50, false, ""), (30, true, ""), (100, false, "512x512") })
        {
            Run("");
            Intro.PercentInfo.ActualPercent = run.Item1;
            Intro.PercentInfo.ReachedHighScore = run.Item2;
            string printed = Host("send GameController SetGameState GAME_OVER\nwait 0.5\nshow");
            Assert.Equal(run.Item3 != "", printed.Contains("SharePicture: [picture " + run.Item3));
            Assert.Equal(run.Item3 == "", printed.Contains("EndingButtonsText"));
            Host("click HomeButton");
        }

        // a game over that does not end a run offers nothing and takes no picture
        File.Delete(Path.Combine(DataPath, "screenshot.png"));
        string shown = Host("click HomeButton\nsend GameController SetGameState GAME_OVER\nwait 0.5\nshow");
        Assert.Contains("EndingButtonsText", shown);
        Assert.False(File.Exists(Path.Combine(DataPath, "screenshot.png")));
    }

    [Fact]
    public void SharePicturesAreDownloadedOneAtATimeForTheLevelInFocus()
    {
        for (int i = 0; i < 4; i++)
        {
            Host("click SettingsGear\nclick SettingsBackButton");
            RunUntil(() => (PlayerPrefs.GetString("ShareDownloadedImages_Intro") + PlayerPrefs.GetString("ShareDownloadedSpecialImages_Intro")).Count(c => c == ',') >= Math.Min(i + 1, 3));
        }
        Assert.Equal(new[] { "day_512.jpg", "night_512.jpg", "xmas_512.jpg" }, Directory.GetFiles(Path.Combine(DataPath, "Intro")).Select(Path.GetFileName).OrderBy(f => f));
        Assert.Matches("^night_512.jpg-[^-]+-1,day_512.jpg-[^-]+-1,$", PlayerPrefs.GetString("ShareDownloadedImages_Intro"));
        Assert.Equal("xmas_512.jpg-12/31/2099 00:00:00-1,", PlayerPrefs.GetString("ShareDownloadedSpecialImages_Intro"));
        Assert.False(Directory.Exists(Path.Combine(DataPath, "Storm")));
        Assert.Equal(512, ShareImageDownloader.Instance.GetRandomTexture(Intro).width);

        // on a phone with little memory the small pictures are asked for; the server has none
        SystemInfo.systemMemorySize = 1024;
        Program.Boot(DataPath + "-small");
        WaitForPluginManager();
        Host("wait 0.5\nclick SettingsGear\nclick SettingsBackButton\nwait 1\nclick SettingsGear\nclick SettingsBackButton\nwait 1");
        Assert.Equal(0, PlayerPrefs.GetInt("ShareDefaultQuality"));
        Assert.False(Directory.Exists(Path.Combine(DataPath + "-small", "Intro")));
        Assert.Null(ShareImageDownloader.Instance.GetRandomTexture(Find<LevelBase>("Intro")));
    }

    [Fact]
    public void SharePicturesDownloadedAreKnownAtTheNextStartOnAPhoneWhoseDatesHoldDashes()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("nl-NL");
        try
        {
            Host("click SettingsGear\nclick SettingsBackButton");
            RunUntil(() => PlayerPrefs.GetString("ShareDownloadedImages_Intro") != "");
            Relaunch();
            WaitForPluginManager();
            Host("wait 1");
            Assert.Matches("^night_512.jpg-.+-1,$", PlayerPrefs.GetString("ShareDownloadedImages_Intro"));
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TextsComeInTheDevicesLanguageThenInTheOneChosenRightToLeftForArabic()
    {
        Application.systemLanguage = SystemLanguage.Polish;
        Relaunch();
        string printed = Host("wait 0.5\nclick SettingsGear\nwait 0.5\nshow");
        Assert.Contains("SettingsBackButtonLabel: \"Wstecz\"", printed);
        Assert.Contains("LikeUsButtonLabel: \"Polub nas\"", printed);

        printed = Host("click LanguageButton\nclick Arabic\nwait 0.5\nshow");
        Assert.Equal(GameState.SETTINGS, GameController.Instance.CurrentGameState);
        Assert.Equal("Arabic", PlayerPrefs.GetString("UsedLanguage"));
        Assert.Contains("SettingsBackButtonLabel: \"عوجر\"", printed);
        Assert.DoesNotContain("HealthyGamingNotice", printed);
        Assert.Contains("EnergyVideoButtonReward: \"تابعكم 15 ىلع لصحا\"", Host("click SettingsBackButton\nwait 0.5\nshow\nclick SettingsGear\nwait 0.5"));

        printed = Host("click LanguageButton\nclick ChineseSimplified\nwait 0.5\nshow");
        Assert.Contains("SettingsBackButtonLabel: \"返回\"", printed);
        Assert.Contains("HealthyGamingNotice", printed);
        Assert.Contains("[Sharing] IsCN(true)", Host("click SettingsBackButton\n") + Run("send GameController SetGameState GAME_OVER\nclick ShareButton\nwait 1.5"));
    }

    static TextTranslator Translated(string key, string tag, TextTranslator.WrapMode wrap, params string[] inserted)
    {
        GameObject go = new GameObject(key, typeof(RectTransform), typeof(Text));
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 100f);
        go.GetComponent<Text>().fontSize = 40;
        TextTranslator translator = go.AddComponent<TextTranslator>();
        translator.key = key;
        translator.tag = tag;
        translator.wrapMode = wrap;
        translator.textToInsert = inserted;
        return translator;
    }

    [Fact]
    public void ATranslatedTextTakesItsInsertsFormatAndBoxAndAGroupTakesOneSize()
    {
        const string longKey = "Your energy is empty, please allow us to notify you when its recharged.";
        TextTranslator cubes = Translated("Get X cubes", null, TextTranslator.WrapMode.WrapNotAllowed, "15");
        cubes.textToReplace = new[] { "X" };
        cubes.textFormatting = Translator.TextFormatting.ToUpper;
        TextTranslator unknown = Translated("Level %x of %x", null, TextTranslator.WrapMode.WrapNotAllowed, "2", "5");
        TextTranslator shrunk = Translated(longKey, "group", TextTranslator.WrapMode.WrapNotAllowed);
        TextTranslator ok = Translated("Ok", "group", TextTranslator.WrapMode.WrapNotAllowed);
        TextTranslator wrapped = Translated(longKey, null, TextTranslator.WrapMode.WrapAllowed);
        Engine.Frame();

        Assert.Equal("GET 15 CUBES", cubes.GetComponent<Text>().text);
        Assert.Equal("Level 2 of 5", unknown.GetComponent<Text>().text);
        Assert.Equal(11, shrunk.GetComponent<Text>().fontSize);
        Assert.Equal(11, ok.GetComponent<Text>().fontSize);
        Text lines = wrapped.GetComponent<Text>();
        Assert.Contains("\n", lines.text);
        Assert.All(lines.text.Split('\n'), line => Assert.True(line.Length * lines.fontSize * 0.5f <= 400f, line));

        // in Arabic the characters run from the right and the first words stay on the first row
        Translator.UseLanguage("Arabic");
        Assert.True(lines.text.Split('\n').Length > 1);
        Assert.Equal(Translator.GetString(longKey), string.Join(" ", lines.text.Split('\n').Select(row => new string(row.Reverse().ToArray()))));
        Translator.UseLanguage("Klingon");
        Assert.Equal("Arabic", Translator.usedLanguage);
    }

    [Fact]
    public void QualityIsFirstChosenFromThePhonesMemoryThenCycledAndKept()
    {
        SystemInfo.systemMemorySize = 1500;
        Program.Boot(DataPath + "-quality");
        List<int> levels = new List<int>();
        QualitySettingsButton.OnQualityLevelChanged += levels.Add;
        Host("wait 0.5\nclick SettingsGear\nwait 0.5");

        Assert.Equal(new[] { 3, 1 }, levels);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal("QUALITY: MEDIUM", Shown("QualityText"));
        Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled);
        Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.TiltShift>().enabled);

        Assert.Contains("QualityText: \"QUALITY: LOW\"", Host("click QualityButton\nshow"));
        Assert.Contains("QualityText: \"QUALITY: ULTRA\"", Host("click QualityButton\nshow"));
        Assert.Equal(3, UserDataManager.Instance.LoadInt(SystemInfo.deviceName + "savedQualitySettingsDataName", -1));

        SystemInfo.systemMemorySize = 1000;
        Program.Boot(DataPath + "-quality");
        Host("wait 0.5\nclick SettingsGear\nwait 0.5");
        Assert.Equal(3, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void TheSettingsButtonShowsAPendingConsentAndTheSettingsStackTheirButtons()
    {
        Cheetah.CMPSDKBindings.SettingCardPendingForTests = true;
        Host("click SettingsGear\nwait 0.5\nclick SettingsBackButton\nwait 1");
        Assert.True(Obj("RedDot").activeSelf);
        Assert.True(Obj("RedDot").transform.localScale.x > 1f);
        Host("click SettingsGear\nwait 0.5");
        Assert.False(Obj("RedDot").activeSelf);

        Assert.Equal(new[] { 0f, 200f, 400f }, new[] { "LanguageButton", "QualityButton", "LikeUsButton" }.Select(b => Find<RectTransform>(b).anchoredPosition.y));
        Assert.Equal(-200f, Find<RectTransform>("SettingsButtons").anchoredPosition.y);
        Obj("QualityButton").SetActive(false);
        Engine.Frame();
        Assert.Equal(200f, Find<RectTransform>("LikeUsButton").anchoredPosition.y);
        Assert.Equal(-100f, Find<RectTransform>("SettingsButtons").anchoredPosition.y);

        // no red dot once the ads are removed
        PlayerPrefs.SetInt("PM_BLOCK_ADS_AFTER_INAPP", 1);
        Host("click SettingsBackButton\nwait 1");
        Assert.False(Obj("RedDot").activeSelf);
    }

    [Fact]
    public void LikeUsOpensTheRegionsSocialPageOnceRewardedAndTheLinksComeFromTheConfig()
    {
        string printed = Host("click SettingsGear\nwait 0.5\nshow\nclick LikeUsButton\nwait 0.5\nshow");
        Assert.Contains("LikeUsRewardText: \"+100\"", printed);
        Assert.Contains("[Application] OpenURL https://facebook.example/dancingline", printed);
        Assert.Equal(100, Data("coins"));
        Assert.False(Obj("LikeUsReward").activeSelf);
        Host("click LikeUsButton");
        Assert.Equal(100, Data("coins"));

        AndroidJavaSide.Phone.Country = "CN";
        printed = Host("resume\nclick LikeUsButton");
        Assert.Contains("[Application] OpenURL https://weibo.example/dancingline", printed);
        Assert.Equal(200, Data("coins"));

        printed = Host("click PrivacyPolicyButton\nclick TermsOfServiceButton\nclick AdChoicesButton\nclick DataButton");
        Assert.Equal(new[] { "privacy", "terms", "ads", "data" }, printed.Split('\n').Where(l => l.StartsWith("[Application] OpenURL")).Select(l => l.Substring(l.LastIndexOf('/') + 1)));
    }

    [Fact]
    public void DataManagementIsOfferedInEuropeAndAsksBeforeItsChoice()
    {
        Host("click SettingsGear\nwait 0.5");
        Assert.False(Obj("DataManagementLabel").activeSelf);
        Assert.False(Find<Image>("DataManagementButton").enabled);
        Assert.False(Find<Button>("DataManagementTap").enabled);
        Assert.True(Find<LayoutElement>("DataManagementLayout").ignoreLayout);

        AndroidJavaSide.Phone.Country = "DE";
        Host("click SettingsBackButton\nwait 0.5\nclick SettingsGear\nwait 0.5\nclick DataManagementTap\nwait 0.5");
        Assert.Equal(GameState.DATA_MANAGEMENT, GameController.Instance.CurrentGameState);
        string printed = Host("click DontCollectButton\nwait 0.5\nshow\nclick QuestionYes\nwait 0.5\nshow");
        Assert.Contains("QuestionText: \"<b>Don’t collect my data</b>", printed);
        Assert.Contains("QuestionYesText: \"Confirm\"", printed);
        Assert.Contains("Clicked CONFIRM", printed);
        Assert.Equal(1, printed.Split(new[] { "QuestionText" }, StringSplitOptions.None).Length - 1);
        Host("click DataBackButton");
        Assert.Equal(GameState.SETTINGS, GameController.Instance.CurrentGameState);
    }

    [Fact]
    public void TheCoinsPanelReportsItsDisplayAndAScheduledVideoIsAnnouncedThenShownAtItsState()
    {
        string printed = Host("click CoinsButton\nwait 0.1\nclick CoinsPanelClose");
        Assert.Contains("setLabel(\"action=Display of the interface\")", printed);
        Assert.Contains("setLabel(\"action=Close button clicked\")", printed);

        AdsController.Instance.ScheduleWatchVideo(new AdsController.ScheduledVideoSetting { gameState = GameState.GAME_OVER, level = Intro }, WatchVideoRewardType.RECHARGE_ENERGY);
        Assert.Contains("ScheduledAdText: \"An ad video will play after this run.\"", Host("click SettingsGear\nwait 0.5\nclick SettingsBackButton\nwait 0.5\nshow"));
        Run("send GameController SetGameState GAME_OVER\nwait 0.5");
        Assert.False(AdsController.Instance.HaveVideoAdScheduledForState(GameState.GAME_OVER, Intro));
        Assert.DoesNotContain("ScheduledAdText", Host("click HomeButton\nwait 0.5\nshow"));
    }

    [Fact]
    public void AStateChangeCanBePreventedTheLastStateComesBackAndPausesAreTold()
    {
        GameController game = GameController.Instance;
        List<string> seen = new List<string>();
        game.OnGameStateChangedEvent += (state, args) => seen.Add(state.ToString());
        game.OnGameStateWillChange += (GameState current, GameState next, ref bool prevent) => prevent = current == GameState.SETTINGS && next == GameState.GAMEPLAY;
        List<bool> paused = new List<bool>();
        game.OnGamePaused += paused.Add;

        Host("click SettingsGear\nsend GameController SetGameState GAMEPLAY\nclick LanguageButton\nsend GameController SetLastGameState\npause\nresume");

        Assert.Equal(new[] { "SETTINGS", "SET_LANGUAGE", "SETTINGS" }, seen);
        Assert.Equal(new[] { true, false }, paused);
    }
}
