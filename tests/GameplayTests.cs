// The levels, the hero and its line, the line's skins, the menu's preview, the level's helpers and effects, through
// the scene that host/GameScene.Gameplay.cs builds (the playable Intro level: going RIGHT, the Wall at 1.77 s).
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using LevelHelpers.Chinese;
using Levels;
using Levels.GameModes;
using Levels.Level_TheLine;
using LineCustomization;
using NormalSnake;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    const string Start = "click PlayButton\nclick TapToPlay\n";
    const string Tap = "tap 100 100\n";
    const string Menu = "send GameController SetGameState MENU\n";

    public GameplayTests()
    {
        WaitForPluginManager();
        Engine.Frame();
    }

    static GameObject Obj(string name)
    {
        return GameObject.Find("Game").GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    static T Find<T>(string name) { return Obj(name).GetComponent<T>(); }

    static LevelBase Intro { get { return Find<LevelBase>("Intro"); } }

    static GameCharacter Character { get { return Intro.FirstHaracter(); } }

    static Hero Hero { get { return Character.HeroObject; } }

    static LineCustomizationController Lines { get { return LineCustomizationController.Instance; } }

    static LineContainer[] LiveLines(string holder = "LiveHaracters") { return Obj(holder).GetComponentsInChildren<LineContainer>(true); }

    static float Length(LineContainer line) { return line.Box.transform.localScale.x; }

    static T Skin<T>() { return Hero.Head.GetComponentInChildren<T>(true); }

    void Relaunch()
    {
        Program.Boot(DataPath);
        WaitForPluginManager();
        Engine.Frame();
    }

    [Fact]
    public void ARunTurnsTheHeroOnEachTapLaysItsLinePausesWithTheAppAndReachesTheEndOfTheSong()
    {
        List<string> events = new List<string>();
        Intro.OnStart.AddListener(() => events.Add("start"));
        Intro.OnReseted.AddListener(() => events.Add("reset"));
        Intro.OnDiamontCollected.AddListener(() => events.Add("diamond"));
        Intro.OnStarCollected.AddListener(() => events.Add("star"));
        Intro.OnInputRecived.AddListener(time => events.Add("tap " + time.ToString("0.00")));
        LevelBase.LevelResetedEvent += level => events.Add("reseted " + level.name);
        LevelBase.LevelPausedEvent += level => events.Add("paused");
        LevelBase.LevelResumedEvent += level => events.Add("resumed");
        LevelBase.LevelReached100Event += level => events.Add("100%");

        Host(Start + "wait 0.78");
        Vector3 turn = Hero.transform.position;
        Assert.True(Intro.IsPlaying && Intro.LevelSoundtrackObject.Source.isPlaying);
        Assert.Equal(0.8f, Intro.CurrentTime, 2);
        Assert.Equal(8f, Mathf.Sqrt(turn.x * turn.x + turn.z * turn.z), 1);
        Assert.Equal(turn.x, turn.z, 3);
        Assert.Equal(9, Intro.PercentInfo.ActualPercent);

        Host(Tap + "wait 0.5");
        LineContainer[] lines = LiveLines();
        Assert.Equal(2, lines.Length);
        Assert.Equal(8f, Length(lines[0]), 1);
        Assert.True(Vector3.Distance(lines[0].transform.position + lines[0].transform.rotation * new Vector3(-Length(lines[0]), 0f, 0f), lines[1].transform.position) < 0.01f);
        Assert.Equal(Vector3.Distance(lines[1].transform.position, Hero.transform.position), Length(lines[1]), 0);
        Assert.True(Hero.transform.position.x < lines[1].transform.position.x && Hero.transform.position.z > lines[1].transform.position.z);
        Assert.Equal(98, Obj("LinePool").transform.childCount);

        Host("pause\nwait 1");
        Vector3 paused = Hero.transform.position;
        float time = Intro.CurrentTime;
        Assert.False(Intro.IsPlaying || Intro.LevelSoundtrackObject.Source.isPlaying);
        Host(Tap + "wait 1");
        Assert.Equal(paused, Hero.transform.position);
        Assert.Equal(time, Intro.CurrentTime);

        Host("resume\nwait 7");
        Assert.Equal(100, Intro.PercentInfo.ActualPercent);
        Assert.True(Intro.IsRunCompleted);
        Assert.Equal(GameState.GAME_OVER, GameController.Instance.CurrentGameState);
        Vector3 end = Hero.transform.position;
        Assert.Contains("LevelStatus: \"Level complete: 100%\"", Host("wait 1\nshow"));
        Assert.Equal(end, Hero.transform.position);

        Host("click HomeButton\nwait 0.1");
        Assert.Equal(new[] { "reset", "reseted Intro", "start", "diamond", "star", "tap 0.82", "paused", "resumed", "100%", "reset", "reseted Intro" }, events);
        Assert.Equal(new Vector3(0f, 0.45f, 0f), Hero.transform.position);
        Assert.True(Obj("Diamont").activeSelf && Obj("Star").activeSelf);
        Assert.Single(LiveLines());
        Assert.Equal(99, Obj("LinePool").transform.childCount);
        Assert.True(Intro.LevelSoundtrackObject.IsPlayingMenuMusic);
    }

    [Fact]
    public void TheHeroDiesOnWhatIsNotGroundAndTheRunEndsThere()
    {
        Assert.Contains("LevelStatus: \"Hero died at 21%\"", Host(Start + "wait 2\nshow"));
        Assert.Equal("Wall", Hero.KilledBy.name);
        Assert.True(Intro.IsRunCompleted && !Intro.IsPlaying && !Character.Started);
        Assert.Equal(GameState.GAME_OVER, GameController.Instance.CurrentGameState);
        Vector3 died = Hero.transform.position;
        float length = Length(LiveLines()[0]);
        Host(Tap + "wait 0.5");
        Assert.Equal(died, Hero.transform.position);
        Assert.Equal(length, Length(LiveLines()[0]));

        Host("click HomeButton\n" + Start + "wait 0.1");
        Assert.Null(Hero.KilledBy);
        Assert.True(Intro.IsPlaying);
    }

    [Fact]
    public void TheSkinWornLastIsWornAgainAtStartWhileItIsUnlocked()
    {
        Assert.Contains("CurrentLineText: \"Jelly\"", Host("send LineCustomizationController SetType Jelly\nwait 0.1\nshow"));
        Assert.NotNull(Skin<Jelly>());
        LineContainer segment = Obj("LinePool").GetComponentInChildren<LineContainer>();
        Assert.Equal("JellyLine", segment.Box.GetComponent<MeshFilter>().sharedMesh.name);
        Assert.Equal("JellyEnding", segment.Ending.GetComponent<MeshFilter>().sharedMesh.name);

        Relaunch();
        Assert.Equal(LineCustomizationNames.Line, Lines.CurrentSettings.Type);
        Assert.Null(Skin<Jelly>());
        Lines.Unlock(LineCustomizationNames.Jelly, UnlockLineSource.Inapp);
        Lines.SetType(LineCustomizationNames.Jelly);
        Relaunch();
        Assert.Equal(LineCustomizationNames.Jelly, Lines.CurrentSettings.Type);
        Assert.Contains("CurrentLineText: \"Jelly\"", Host("wait 0.1\nshow"));
    }

    [Fact]
    public void TheShopTellsPricesNamesAndTheLockedSkinsInTheirOrderFromTheRemoteSettings()
    {
        Assert.Equal(500, Lines.GetPrice(LineCustomizationNames.Headphones));
        Assert.Equal("500", Lines.GetPriceTitle(LineCustomizationNames.Headphones));
        Assert.Equal(-1, Lines.GetPrice(LineCustomizationNames.Jelly));
        Assert.Equal("0.99", Lines.GetPriceTitle(LineCustomizationNames.Jelly)); // its in-app's price in the store
        Assert.True(Lines.IsPremiumLine(LineCustomizationNames.Jelly) && !Lines.IsPremiumLine(LineCustomizationNames.Chaos));
        Assert.Equal(LineCustomizationNames.Jelly, Lines.GetLineParamsByInappID("DL_LineSkin2").Type);
        Assert.Equal(new[] { 15f, 5f, 20f }, new[] { Lines.LineUnlockMinutesFromVideo, Lines.PremiumLineUnlockMinutesFromVideo, Lines.PremiumLineUnlockMinutesFromLuckyBox });
        Assert.True(Lines.GetLineParams(LineCustomizationNames.Witch).AvailableViaVideo && !Lines.IsLineAvailableViaVideo(LineCustomizationNames.Chaos));
        Assert.False(Lines.GetLineParams(LineCustomizationNames.Slither).AvailableFromLuckyBox);
        Assert.Equal("Jelly", Lines.GetName(LineCustomizationNames.Jelly));
        Assert.Equal("", Lines.GetDescription(LineCustomizationNames.Jelly));

        Assert.Equal(new[] { LineCustomizationNames.Line }, Lines.UnlockedHeads.Select(s => s.Type));
        List<LineCustomizationNames> locked = Lines.LockedHeads.Select(s => s.Type).ToList();
        Assert.Equal(new[] { LineCustomizationNames.Chaos, LineCustomizationNames.Headphones }, locked.Take(2));
        Assert.Equal(new[] { LineCustomizationNames.Light, LineCustomizationNames.PaintBrush }, locked.Skip(7).Take(2));
        Assert.True(locked.Skip(9).Take(8).All(type => Lines.IsPremiumLine(type)));
        Assert.Equal(LineCustomizationNames.Slither, locked.Last());
    }

    [Fact]
    public void TheShopOffersItsSkinLockedItsVideoUnlocksItForAWhileAndItsInappOnlyPaidForGood()
    {
        string printed = Host("wait 0.1\nshow");
        Assert.Contains("ShopLineName: \"Jelly\"", printed);
        Assert.Contains("ShopLinePrice: \"" + Lines.GetPriceTitle(LineCustomizationNames.Jelly) + "\"", printed);
        Assert.Contains("ShopLineLock: \"locked\"", printed);
        Assert.DoesNotContain("ShopLineNew", printed);
        Lines.GetLineParams(LineCustomizationNames.Jelly).IsNew = true;
        Assert.Contains("ShopLineNew: [image]", Host("wait 0.1\nshow"));

        List<string> failed = new List<string>();
        PluginManager.PurchaseInappFailEvent += key => failed.Add(key);
        Host("click ShopBuyButton\nwait 1");
        Assert.Equal(new[] { "DL_LineSkin2" }, failed);
        Assert.False(Lines.IsUnlocked(LineCustomizationNames.Jelly));
        printed = Host("click ShopVideoButton\nwait 1\nshow");
        Assert.Matches("ShopLineLock: \"unlocked 0[45]:[0-9]{2}\"", printed);
        Assert.True(Lines.IsUnlockedTemporairly(LineCustomizationNames.Jelly));
        GoogleIAB.PayForTests = true;
        Assert.Contains("ShopLineLock: \"unlocked\"", Host("click ShopBuyButton\nwait 1\nshow"));
    }

    [Fact]
    public void WithoutRemoteSettingsTheGamesOwnPricesAndMinutesHold()
    {
        Program.Boot(DataPath);
        PluginManager.PluginManagerIsReadyEvent += () => PluginManager.RefreshConfig(new Dictionary<string, string> { { "DL_LinePrices", "" }, { "DL_LineUnlockMinutesFromVideo", "" }, { "DL_PremiumLineUnlockMinutesFromVideo", "" }, { "DL_PremiumLineUnlockMinutesFromLuckyBox", "" } });
        WaitForPluginManager();
        Engine.Frame();
        Assert.Equal(450, Lines.GetPrice(LineCustomizationNames.Headphones));
        Assert.Equal(new[] { 10f, -1f, 10f }, new[] { Lines.LineUnlockMinutesFromVideo, Lines.PremiumLineUnlockMinutesFromVideo, Lines.PremiumLineUnlockMinutesFromLuckyBox });
        Assert.Contains("Witch - 10mins", Printed(() => Lines.UnlockTemporairly(LineCustomizationNames.Witch, UnlockLineSource.Video)));
    }

    [Fact]
    public void SkinsUnlockForGoodOrForTheirMinutesByHowTheyCome()
    {
        Assert.Contains("Jelly - 5mins", Printed(() => Lines.UnlockTemporairly(LineCustomizationNames.Jelly, UnlockLineSource.Video)));
        Assert.Contains("Chaos - 15mins", Printed(() => Lines.UnlockTemporairly(LineCustomizationNames.Chaos, UnlockLineSource.Video)));
        Assert.True(Lines.IsUnlocked(LineCustomizationNames.Jelly) && Lines.IsUnlockedTemporairly(LineCustomizationNames.Jelly));
        Assert.True(Lines.UnlockedTemporairlyTimeLeft(LineCustomizationNames.Jelly).TotalSeconds > 0);

        Assert.Equal(UnlockLineType.Temporarily, Lines.UnlockType(LineCustomizationNames.Witch, UnlockLineSource.LuckyBox));
        Assert.Contains("Witch - 20mins", Printed(() => Lines.Unlock(LineCustomizationNames.Witch, UnlockLineSource.LuckyBox)));
        Assert.True(Lines.IsUnlockedTemporairly(LineCustomizationNames.Witch));
        Assert.Equal(UnlockLineType.Permanently, Lines.UnlockType(LineCustomizationNames.Robot, UnlockLineSource.LuckyBox));
        Assert.Equal(UnlockLineType.Permanently, Lines.UnlockType(LineCustomizationNames.Witch, UnlockLineSource.Inapp));
        Lines.Unlock(LineCustomizationNames.Robot, UnlockLineSource.LuckyBox);
        Lines.Unlock(LineCustomizationNames.Chaos, UnlockLineSource.Coins);
        Assert.True(Lines.IsUnlocked(LineCustomizationNames.Robot) && !Lines.IsUnlockedTemporairly(LineCustomizationNames.Robot));
        Assert.False(Lines.IsUnlockedTemporairly(LineCustomizationNames.Chaos));
        Assert.Equal(new[] { LineCustomizationNames.Line, LineCustomizationNames.Chaos }, Lines.UnlockedHeads.Take(2).Select(s => s.Type));
        Assert.Equal(3, Lines.UnlockedHeads.Count);
        Assert.Contains("unlocked_count", Printed(() => Lines.Unlock(LineCustomizationNames.Arrow, UnlockLineSource.SpecialGems)));

        Relaunch();
        Assert.True(new[] { LineCustomizationNames.Jelly, LineCustomizationNames.Witch, LineCustomizationNames.Robot, LineCustomizationNames.Arrow }.All(Lines.IsUnlocked));
    }

    [Fact]
    public void ASkinIsNewUntilSeenAndAnEventsSkinOnlyWhileItsEventIsOn()
    {
        Assert.True(Lines.Settings.All(s => !s.IsNew));
        LineCustomizationSettings robot = Lines.GetLineParams(LineCustomizationNames.Robot), jelly = Lines.GetLineParams(LineCustomizationNames.Jelly);
        robot.IsNew = jelly.IsNew = true;
        Assert.True(robot.IsNew);
        UserDataManager.Instance.Save("LineSettingsIsNewDataName_Jelly", false);
        Assert.True(jelly.IsNew);
        BRANODEX.CloudSave.LoadCompleteHandler();
        Assert.False(jelly.IsNew);

        Program.Boot(DataPath);
        PluginManager.PluginManagerIsReadyEvent += () => PluginManager.RefreshConfig(new Dictionary<string, string> { { "DL_SpecialEvent", "" }, { "DL_UnlockAllSkinsForTests", "true" }, { "DL_LineFromLuckyBox_Chaos", "false" } });
        WaitForPluginManager();
        Engine.Frame();
        Assert.False(Lines.GetLineParams(LineCustomizationNames.Robot).IsNew);
        Assert.True(Lines.Settings.All(s => Lines.IsUnlocked(s.Type)));
        Assert.False(Lines.GetLineParams(LineCustomizationNames.Chaos).AvailableFromLuckyBox);
    }

    [Fact]
    public void TheLevelsTapTimesComeFromItsAutoplayUpToTheEndOfTheMenuMusic()
    {
        Assert.Equal(new[] { 1.3f, 2.5f, 3.5f }, Lines.LevelClickTimes(LevelInAppName.Intro));
        Assert.Null(Lines.LevelClickTimes(LevelInAppName.Storm));
        Find<AutoPlayController>("AutoPlayController").TriggerMoments[0].time = 1.2f;
        Lines.CopyTimesFromAutoplays();
        Assert.Equal(new[] { 1.2f, 2.5f, 3.5f }, Lines.LevelClickTimes(LevelInAppName.Intro));
    }

    [Fact]
    public void TheMenusPreviewDrawsTheFocusedLevelsLineInTimeWithTheMenuMusic()
    {
        Hero hero = Find<LinePreviewCharacter>("LinePreviewCharacter").HeroObject;
        Host(Menu + "wait 1.2");
        Assert.Single(LiveLines("PreviewLines"));
        Host("wait 0.2");
        Assert.Equal(2, LiveLines("PreviewLines").Length);
        Vector3 turned = hero.transform.localPosition;
        Host("wait 1.1");
        Assert.Equal(3, LiveLines("PreviewLines").Length);
        Assert.True(hero.transform.localPosition.x < turned.x);

        Host("pause");
        Assert.True(hero.GetComponent<Rigidbody>().isKinematic);
        Host("resume\nwait 1.6");
        Assert.False(hero.GetComponent<Rigidbody>().isKinematic);
        Assert.Single(LiveLines("PreviewLines"));
        Assert.True(Intro.LevelSoundtrackObject.MenuMusicTime < 1f);

        Host(Start);
        Assert.Empty(LiveLines("PreviewLines"));
        Host(Menu + "wait 0.5");
        Assert.Single(LiveLines("PreviewLines"));
    }

    [Fact]
    public void AZoneTurnsTheHeroBackOnATapInsideItAndTheRegulatorSpeedsItUpForTheTapsDelay()
    {
        Assert.False(Hero.GetComponent<Rigidbody>().useGravity);
        Host(Start + "wait 1.2\n" + Tap);
        Assert.Equal(180f, Character.GetOffsetVecRot().eulerAngles.y, 1);
        Assert.Equal(-0.06f, Find<DirChangingZoneDelayShifting>("DelayZone").timeDelta, 2);
        Vector3 before = Hero.transform.position;
        Host("wait 0.1");
        Vector3 moved = Hero.transform.position - before;
        Assert.True(moved.x > 0f && moved.z < 0f);
        Assert.Equal(0.5f, moved.magnitude, 1);
        Host("wait 0.2");
        before = Hero.transform.position;
        Host("wait 0.5");
        Assert.Equal(1f, Vector3.Distance(before, Hero.transform.position) / 0.5f / 10f, 1);
        Assert.Equal(Hero.transform.position.x, Obj("Billboard").transform.position.x + Obj("Billboard").transform.forward.x * Vector3.Distance(Hero.transform.position, Obj("Billboard").transform.position), 1);

        Host(Menu + Start + "wait 0.5\n" + Tap + "wait 1");
        Assert.Equal(0f, Character.GetOffsetVecRot().eulerAngles.y);

        // the taps after the first correct the delay by the level's time between each two of them
        Host(Menu + Start + "wait 1.2\n" + Tap + Tap + "wait 0.2\n" + Tap);
        Assert.Equal(-0.06f + 0.24f, Find<DirChangingZoneDelayShifting>("DelayZone").timeDelta, 2);
    }

    [Fact]
    public void TheChineseLeavesFlyAlongTheirPathAndTheFillarRisesOnTapsInTime()
    {
        Vector3 leaf = Obj("Leaf0").transform.position;
        Host(Start + "wait 0.5\n" + Tap + "wait 1.5");
        BezierPath path = Find<FlyingLeaves>("FlyingLeaves").path;
        Assert.Equal(path.GetPositionByTime(Intro.CurrentTime, null), Obj("LeavesTarget").transform.position);
        Assert.True(Vector3.Distance(Obj("Leaf0").transform.position, Obj("LeavesTarget").transform.position) < Vector3.Distance(leaf, path.GetPositionByTime(0f, null)) + 10f);
        Assert.NotEqual(leaf, Obj("Leaf0").transform.position);

        Host(Tap + "wait 0.45\n" + Tap + "wait 2");
        Assert.Equal(new Vector3(-5f, 2f, 20f), Obj("DiamontFillar").transform.localPosition);
        Assert.Equal(180f, Obj("Cog1").transform.localEulerAngles.z, 1);
        Host(Menu + "wait 0.5");
        Vector3 target = Obj("LeavesTarget").transform.position;
        Host("wait 0.5");
        Assert.Equal(target, Obj("LeavesTarget").transform.position);
    }

    [Fact]
    public void TheSledgeCarriesTheHeroAlongItsPathWhileTheTapsComeInTime()
    {
        // its level put out of focus and back before it ever ran, the sledge stays where it stands
        Vector3 stands = Obj("SledgeContainer").transform.position;
        Host("click SeasonsButton\nclick IntroButton");
        Assert.Equal(stands, Obj("SledgeContainer").transform.position);
        Host(Start + "wait 0.5\n" + Tap + "wait 0.5\nsend Sledge Play\nwait 0.1");
        Assert.Equal("HeroPosition", Hero.transform.parent.name);
        Assert.False(Character.Started || Hero.GetComponent<Rigidbody>().useGravity);
        Host("wait 0.7\n" + Tap + "wait 1.96\n" + Tap + "wait 1");
        BezierPath path = Find<SledgeController>("Sledge").path;
        Assert.True(Vector3.Distance(path.GetPositionByTime(Intro.CurrentTime, null), Obj("SledgeContainer").transform.position) < 1f);
        Assert.Null(Hero.KilledBy);

        Host("send Sledge Finish\nwait 0.5");
        Assert.Equal("Character", Hero.transform.parent.name);
        Assert.True(Character.Started && Hero.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(5f, Length(LiveLines().Last()), 0);
    }

    [Fact]
    public void ALateTapSendsTheSledgeDownItsKillPathIntoTheRock()
    {
        Host(Start + "wait 0.5\n" + Tap + "wait 0.5\nsend Sledge Play\nwait 4");
        Assert.Equal("RockRight", Hero.KilledBy.name);
        Assert.Equal(GameState.GAME_OVER, GameController.Instance.CurrentGameState);
        Assert.Equal(Hero.transform, Find<BezierCamera>("SledgeCamera").camLookAtForceObject);
        Host("click HomeButton\nwait 0.1");
        Assert.Equal("Character", Hero.transform.parent.name);
        Assert.Null(Find<BezierCamera>("SledgeCamera").camLookAtForceObject);
    }

    [Fact]
    public void TheChristmasStarFollowsTheHeroAndTheSnowTheCamera()
    {
        Transform star = Obj("ChristmasStar").transform, snow = Obj("Snow").transform, camera = Camera.main.transform;
        Vector3 starStart = star.position, snowStart = snow.position;
        Host(Start + "wait 0.5\n" + Tap + "wait 2");
        Assert.True(Vector3.Distance(star.position, Hero.transform.position + new Vector3(0f, 2f, 0f)) < 5f);
        Vector3 offset = camera.position - snow.position;
        Host("wait 1");
        Assert.True(Vector3.Distance(offset, camera.position - snow.position) < 0.01f);
        Assert.True(Find<ParticleSystem>("SnowParticles").isPlaying);

        Host("wait 7");
        Assert.Equal("StarFinish", star.parent.name);
        Assert.Equal(Vector3.zero, star.localPosition);
        Host("click HomeButton\nwait 0.1");
        Assert.Equal(starStart, star.position);
        Assert.Equal(snowStart, snow.position);
        Assert.False(Find<ParticleSystem>("SnowParticles").isPlaying);
    }

    [Fact]
    public void TheWitchLeansIntoTurnsLaughsAtPickupsAndScreamsOnDeathWithHerBats()
    {
        Host("send LineCustomizationController SetType Witch\nwait 0.1");
        WitchController witch = Skin<WitchController>();
        BatController bat = Skin<BatController>();
        Host(Start + "wait 0.5");
        Assert.True(witch.WitchSource[0].isPlaying);
        Assert.Equal("Game", bat.transform.parent.parent.name);
        Assert.True(Vector3.Distance(bat.transform.position, bat.moveToTransform.position) < 1f);
        Host("wait 0.5\n" + Tap + "wait 0.05");
        Assert.True(witch.WitchSource[1].isPlaying);
        Assert.True(witch.dirRotHead.DiffAngle < -10f);
        Assert.InRange(witch.witch.localEulerAngles.x, 300f, 359f);
        Host(Tap + "wait 1.5");
        Assert.Equal("Wall", Hero.KilledBy.name);
        Assert.True(witch.KillSource.isPlaying && !witch.started);

        Host("click HomeButton\nwait 0.1");
        Assert.Equal(witch.transform, bat.transform.parent.parent);
        Assert.Equal(Vector3.zero, witch.witch.localEulerAngles);

        // she cheers when the level is complete
        Host(Start + "wait 0.78\n" + Tap + "wait 7.3");
        Assert.Equal(100, Intro.PercentInfo.ActualPercent);
        Assert.True(witch.WinSource.isPlaying);
    }

    [Fact]
    public void TheRobotMovesCheersAtDiamondsAndBreaksDownOnDeath()
    {
        Host("send LineCustomizationController SetType Robot\nwait 0.1");
        RoboController robot = Skin<RoboController>();
        Material face = robot.faceObj.GetComponent<SkinnedMeshRenderer>().material;
        Host(Start + "wait 0.2");
        Assert.Equal(1, robot.roboAnimations.GetInteger("animationType"));
        Assert.True(robot.roboAnimations.GetBool("inGameplay") && robot.tracksAnimation.GetBool("playAnim"));
        Host("wait 0.2");
        Assert.Equal(3, robot.roboAnimations.GetInteger("animationType"));
        Assert.Equal(new Vector2(0f, 0.75f), face.GetTextureOffset("_MainTex"));
        Host("wait 1.6");
        Assert.Equal(2, robot.roboAnimations.GetInteger("animationType"));
        Assert.Equal(new Vector2(0f, 0.5f), face.GetTextureOffset("_MainTex"));
        Assert.False(robot.tracksAnimation.GetBool("playAnim"));

        Host("click HomeButton\nwait 0.1");
        Assert.Equal(0, robot.roboAnimations.GetInteger("animationType"));
        Assert.False(robot.roboAnimations.GetBool("inGameplay"));
        Host(Start + "wait 0.1");
        Obj("Floor").SetActive(false);
        Host("wait 0.1");
        Assert.Equal(5, robot.roboAnimations.GetInteger("animationType"));
        Assert.True(robot.fan.activeSelf);
    }

    [Fact]
    public void TheJellySnakeAndFrankensteinSkinsFollowTheHeroAndFallApartOnDeath()
    {
        Host("send LineCustomizationController SetType Jelly\nwait 0.1");
        Transform joint = Skin<SpringJoint>().transform;
        Host(Start + "wait 0.1");
        Assert.Null(joint.parent);
        Host(Menu + "wait 0.1");
        Assert.NotNull(joint.parent);

        Host("send LineCustomizationController SetType Snake\nwait 0.1");
        NormalSnakeController snake = Skin<NormalSnakeController>();
        Transform tail = snake.TailParts.GetChild(3);
        Host(Start + "wait 1");
        Assert.Null(snake.TailParts.parent.parent);
        Assert.InRange(Vector3.Distance(tail.position, Hero.transform.position), 3f, 5f);
        Host("wait 1.5");
        Assert.InRange(Vector3.Distance(tail.position, Hero.transform.position), 0f, 2f);
        Host("click HomeButton\nwait 0.1");
        Assert.Equal(snake.transform, snake.TailParts.parent);
        Assert.Equal(Vector3.zero, tail.localPosition);

        Host("send LineCustomizationController SetType Mascot\nwait 0.1");
        FrankensteinHeroController frank = Skin<FrankensteinHeroController>();
        ScullController skull = Skin<ScullController>();
        Host(Start + "wait 1\n" + Tap + "wait 0.05");
        Assert.Equal(20f, frank.Seegway.localEulerAngles.x, 1);
        Assert.InRange(frank.seegwayStaer.localEulerAngles.z, 300f, 359f);
        Host(Tap + "wait 1.5");
        Assert.Null(skull.rArm.parent.parent);
        Assert.False(skull.rArm.GetComponent<Rigidbody>().isKinematic);
        Host("click HomeButton\nwait 0.1");
        Assert.Equal(skull.transform, skull.rArm.parent);
        Assert.Equal(Vector3.zero, frank.Seegway.localEulerAngles);
    }

    [Fact]
    public void TheLevelsEffectsComeAtTheirMomentsAndGoBackWithTheLevel()
    {
        Light light = Find<Light>("LevelLight");
        Host(Start + "wait 0.5\n" + Tap + "wait 0.6");
        Assert.True(light.intensity > 1f && light.intensity < 3f);
        Host("wait 1");
        Assert.Equal(3f, light.intensity);
        Assert.True(RenderSettings.fogStartDistance > 0f && RenderSettings.fogEndDistance < 300f);
        Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
        Host("wait 1");
        Assert.Equal(new[] { 5f, 50f }, new[] { RenderSettings.fogStartDistance, RenderSettings.fogEndDistance });
        Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
        Assert.Equal(Color.red, Camera.main.backgroundColor);
        Assert.Single(Obj("TailFade").GetComponentsInChildren<LineContainer>());
        Assert.Single(LiveLines());
        Host("wait 1");
        Assert.Equal(Color.blue, Camera.main.backgroundColor);
        Assert.Equal("BlueColorSet", EnvColorEffect.INSTANCE.CurrentColorSet.name);
        Assert.True(Obj("TailFade").GetComponentsInChildren<Renderer>().All(r => !r.enabled));

        Host(Menu + "wait 0.1");
        Assert.Empty(Obj("TailFade").GetComponentsInChildren<LineContainer>());
        Assert.Equal(99, Obj("LinePool").transform.childCount);
        Assert.Equal(1f, light.intensity);
        Host(Start + "wait 0.5\n" + Tap + "wait 0.6");
        Assert.True(light.intensity > 1f);
    }

    [Fact]
    public void TheSceneryEffectsFollowTheGamesStatesTheHeroAndTheSong()
    {
        Assert.True(Camera.main.orthographic);
        Assert.Equal(15f, Camera.main.orthographicSize);
        Assert.False(Obj("Hidden").activeSelf);
        Assert.Equal(new Vector3(0f, 25f, -25f), CameraFollower.Instance.offset);
        float torch = Find<Light>("Torch").intensity;
        Host("wait 0.2");
        Assert.InRange(Find<Light>("Torch").intensity, 6f, 8f);
        Assert.NotEqual(torch, Find<Light>("Torch").intensity);

        Host(Start + "wait 0.55");
        Assert.True(Obj("Speaker").transform.localScale.x > 1f);
        Material world = Find<ColorWorldMaterialsController>("ColorWorldMaterialsController").matList[0];
        Assert.True(Vector3.Distance(Hero.transform.position, (Vector3)world.GetVector("_PointPos")) < 0.5f);
        Assert.Equal(0.5f, world.GetVector("_PointPos").w);
        Find<ColorWorldMaterialsController>("ColorWorldMaterialsController").MaxColorPointDistance = 2.5f;
        Host(Tap + "wait 0.1");
        float grown = world.GetVector("_PointPos").w;
        Assert.True(grown > 0.5f);
        Host("wait 0.06");
        Assert.True(world.GetVector("_PointPos").w > grown); // it grows for the whole tween, however far it may grow
        Find<Animator>("Flag").SetBool("waving", true);

        Host("send GameController SetGameState GAME_OVER\nwait 1");
        Assert.True(Find<ParticleSystem>("Sparks").isPlaying);
        Host("click HomeButton\nwait 0.1");
        Assert.False(Find<ParticleSystem>("Sparks").isPlaying);
        Assert.False(Find<Animator>("Flag").GetBool("waving"));
    }
}
