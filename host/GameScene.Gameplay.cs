// The levels that are played (Intro, the focused one, with all its parts; Seasons, a short one of 4 s on the Intro's
// course; only the focused level is loaded), the hero and its line, the skins of the line, the shop and the menu's
// preview. What a user does:
//   click PlayButton, click TapToPlay   the run starts (the level's clock, its song, the hero going RIGHT);
//   tap 100 100                         the hero turns (any tap that hits no menu); a run ends when the hero runs into
//                                       the Wall (tap before 1.7 s) or at 100% (8 s); pause / resume pause the run;
//   send LineCustomizationController SetType Jelly   wears a skin (Line, Jelly, Witch, Snake, Robot, Mascot, ...);
//   send Sledge Play / Finish, send ChristmasStar Play ...   the level's parts that a level's own triggers start;
//   ShopVideoButton (unlocks the shop's skin, Jelly, for a while), ShopBuyButton (buys its in-app).
// On the way (level time, going RIGHT): a Diamont at 0.35 s, a Star at 0.7 s, the reversing zone (DirZone, with the
// tap-measuring DelayZone; perfect tap at 1.3 s) from 1 s to 1.6 s, the Wall at 1.77 s. At level times: the light
// (1 s), the fog (1.5 s), a camera quake (2 s), colour sets (2.5 s, 3.5 s), the tail blinking out (3 s), the
// DiamontFillar's taps (2 s, 2.5 s). The labels CurrentLineText (the skin worn), SkinStatus (what its head heard),
// LevelStatus (the run), PreviewStatus (the menu's preview) and the shop's ShopLine* are shown.
using System.Collections.Generic;
using AssemblyCSharp;
using Levels;
using Levels.GameModes;
using Levels.Level_TheLine;
using LevelHelpers.Chinese;
using LevelsHelpers.Chinese;
using LineCustomization;
using NormalSnake;
using SpecialEvents;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameScene
{
    static int backgroundLayer;
    static Text skinStatus;

    static partial void BuildGameplay(Transform game)
    {
        backgroundLayer = LayerMask.NameToLayer("BACKGROUND");
        LevelBase[] levels = game.GetComponentInChildren<LevelsController>(true).Levels;
        LevelBase level = levels[0];

        CameraHolder holder = game.GetComponentInChildren<CameraHolder>(true);
        holder.MainCamera.transform.SetParent(holder.transform, false);
        holder.MainCamera.transform.localPosition = Vector3.zero;
        holder.MainCamera.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
        holder.gameObject.AddComponent<CameraFollower>().offset = new Vector3(0f, 20f, -20f);
        holder.gameObject.AddComponent<SetCameraProjection>();
        Component<Effects.DustEffects>(game).groundHit = Component<ParticleSystem>(game);

        Transform ui = game.Find("GameCanvas");
        skinStatus = Value("SkinStatus", ui, "");
        Text status = Value("LevelStatus", ui, "");
        foreach (LevelBase played in levels)
        {
            GameCharacter character = BuildLevel(played, played == level ? 8 : 4);
            played.OnStart.AddListener(() => status.text = played.name + " run started");
            played.OnReseted.AddListener(() => status.text = played.name + " ready");
            played.OnDiamontCollected.AddListener(() => status.text = "Diamond collected");
            played.OnStarCollected.AddListener(() => status.text = "Star collected");
            character.HeroObject.OnHeroDied.AddListener(() => status.text = "Hero died at " + played.PercentInfo.ActualPercent + "%");
            played.gameObject.SetActive(played == level);
        }
        BuildLevelHelpers(level, level.FirstHaracter().HeroObject);
        BuildEffects(level, game);
        BuildSkins(game);
        BuildPreview(game, Value("PreviewStatus", ui, ""));
        BuildShop(ui, game.GetComponentInChildren<LineCustomizationController>(true));
        LevelBase.LevelReached100Event += reached => status.text = "Level complete: 100%";
        LevelBase.LevelPausedEvent += paused => status.text = "Paused";
        LevelBase.LevelResumedEvent += resumed => status.text = "Resumed";
    }

    /// <summary>The level's run: its song, the character with its line pool, the hero, the ground and what lies on the way.</summary>
    static GameCharacter BuildLevel(LevelBase level, int seconds)
    {
        Transform t = level.transform;
        LevelSoundtrack song = Obj("Soundtrack", t, typeof(LevelSoundtrack), typeof(AudioSource)).GetComponent<LevelSoundtrack>();
        song.Source = song.GetComponent<AudioSource>();
        song.Source.clip = AudioClip.Create(level.name, seconds * 44100, 1, 44100, false);
        song.MenuEndTime = seconds / 2f;
        level.LevelSoundtrackObject = song;

        GameCharacter character = level.GetComponentInChildren<GameCharacter>(true);
        character.startDirection = GameCharacter.DIRECTION.RIGHT;
        character.LinePool = Pool("LinePool", character.transform, 100);
        character.LiveLines = Obj("LiveHaracters", character.transform);
        Hero hero = character.HeroObject;
        hero.transform.localPosition = new Vector3(0f, 0.45f, 0f);
        hero.Head = Obj("Head", hero.transform).transform;
        hero.gameObject.AddComponent<BoxCollider>();
        hero.gameObject.layer = LayerMask.NameToLayer("HARACTER");

        Box("Floor", t, new Vector3(0f, -0.5f, 0f), new Vector3(400f, 1f, 400f), false).layer = backgroundLayer;
        Box("Wall", t, new Vector3(14f, 0.5f, 14f), new Vector3(2f, 2f, 2f), false);
        Box("Diamont", t, new Vector3(3.5f, 0.5f, 3.5f), Vector3.one, true).tag = "Diamont";
        Box("Star", t, new Vector3(6f, 0.5f, 6f), Vector3.one, true).tag = "Star";

        AutoPlayController autoPlay = Component<AutoPlayController>(t);
        foreach (float time in new[] { 1.3f, 2.5f, 3.5f, 5f }) autoPlay.TriggerMoments.Add(new AutoPlayController.TriggerMoment { time = time });
        return character;
    }

    /// <summary>The level's helpers: the reversing zone, the speed regulator, a billboard, the Chinese leaves and
    /// diamond filler, the Christmas sledge, star and snow.</summary>
    static void BuildLevelHelpers(LevelBase level, Hero hero)
    {
        Transform t = level.transform;
        Component<SpeedRegulator>(t).maxSpeedDelta = 0.5f;
        Component<TurnGravityOff>(t);
        Obj("Billboard", t, typeof(LookAtPlayer)).GetComponent<LookAtPlayer>().hero = true;
        DirChangingZoneDelayShifting delay = Box("DelayZone", t, new Vector3(9f, 0.5f, 9f), new Vector3(3f, 3f, 3f), true).AddComponent<DirChangingZoneDelayShifting>();
        delay.perfectTapTime = 1.3f;
        Box("DirZone", t, new Vector3(9.5f, 0.5f, 9.5f), new Vector3(3f, 3f, 3f), true).AddComponent<DirChangingZone>().twinScript = delay;

        FlyingLeaves leaves = Obj("FlyingLeaves", t, typeof(FlyingLeaves)).GetComponent<FlyingLeaves>();
        leaves.target = Obj("LeavesTarget", leaves.transform).transform;
        leaves.path = Path("LeavesPath", leaves.transform, new Vector3(0f, 3f, 0f), new Vector3(5f, 4f, 10f), new Vector3(0f, 5f, 20f), new Vector3(-5f, 4f, 30f));
        for (int i = 0; i < 3; i++)
        {
            FlyingLeaf leaf = Obj("Leaf" + i, leaves.transform, typeof(FlyingLeaf)).GetComponent<FlyingLeaf>();
            leaf.speed = 4f;
            leaf.MinDist = 3f;
            leaf.stopDist = 0.5f;
            leaf.rotSPeedVec = new Vector3(0f, 90f, 0f);
            leaf.rotSPeed = 1f;
        }

        GameObject fillar = Obj("DiamontFillar", t);
        fillar.transform.localPosition = new Vector3(-5f, 0f, 20f);
        DiamontFillar filler = fillar.AddComponent<DiamontFillar>();
        filler.TapTimes = new[] { 2f, 2.5f };
        filler.tapOffset = 0.25f;
        filler.cog1 = Obj("Cog1", fillar.transform).transform;
        filler.cog2 = Obj("Cog2", fillar.transform).transform;

        SledgeController sledge = Obj("Sledge", t, typeof(SledgeController)).GetComponent<SledgeController>();
        sledge.transform.localPosition = new Vector3(-40f, 0f, -20f);
        sledge.sledgeContainer = Obj("SledgeContainer", sledge.transform).transform;
        sledge.sledgeContainer.localPosition = new Vector3(0f, 0.45f, 0f);
        sledge.HeroPosition = Obj("HeroPosition", sledge.sledgeContainer).transform;
        sledge.path = Path("SledgePath", sledge.transform, new Vector3(0f, 0.45f, 0f), new Vector3(0f, 0.45f, 10f), new Vector3(5f, 0.45f, 20f), new Vector3(0f, 0.45f, 30f), new Vector3(-5f, 0.45f, 40f));
        sledge.killPathContainer = Obj("KillPaths", sledge.transform).transform;
        sledge.killPathLeft = Path("KillPathLeft", sledge.killPathContainer, Vector3.zero, new Vector3(-3f, 0f, 3f), new Vector3(-6f, 0f, 6f));
        sledge.killPathRight = Path("KillPathRight", sledge.killPathContainer, Vector3.zero, new Vector3(3f, 0f, 3f), new Vector3(6f, 0f, 6f));
        foreach (BezierPath kill in new[] { sledge.killPathLeft, sledge.killPathRight })
            for (int i = 0; i < kill.points.Count; i++) kill.points[i].pointTime = i * 0.5f;
        Box("RockLeft", sledge.killPathContainer, new Vector3(-6f, 0f, 6f), Vector3.one, false);
        Box("RockRight", sledge.killPathContainer, new Vector3(6f, 0f, 6f), Vector3.one, false);
        sledge.MinTapPointIndex = 1;
        sledge.MaxTapPointIndex = 3;
        sledge.lookAtRotSpeed = 5f;
        sledge.sledgeSpeed = 10f;
        sledge.bezierCamera = Obj("SledgeCamera", sledge.transform, typeof(BezierCamera)).GetComponent<BezierCamera>();
        sledge.bezierCamera.lookAt = sledge.sledgeContainer;

        ChristamsStar star = Obj("ChristmasStar", t, typeof(ChristamsStar)).GetComponent<ChristamsStar>();
        star.FinishTransform = Obj("StarFinish", t).transform;
        star.FinishTransform.localPosition = new Vector3(0f, 10f, 60f);
        star.Speed = 3f;
        star.HeroHeadOffset = new Vector3(0f, 2f, 0f);
        ChristmassSnow snow = Obj("Snow", t, typeof(ChristmassSnow)).GetComponent<ChristmassSnow>();
        snow.snowParticles = Obj("SnowParticles", snow.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        Wire(level.OnStart, star, "InitPlay");
        Wire(level.OnStart, star, "Play");
        Wire(level.OnReseted, star, "Reset");
        Wire(level.OnStart, snow, "Play");
        Wire(level.OnReseted, snow, "Reset");
        Wire(hero.OnHeroDied, star, "Stop");
        Wire(hero.OnHeroDied, snow, "Stop");
        LevelBase.LevelReached100Event += reached => star.Finish();
    }

    /// <summary>The level's effects at moments of its clock and on the game's states.</summary>
    static void BuildEffects(LevelBase level, Transform game)
    {
        Transform t = level.transform;
        LightAnimator light = Obj("LevelLight", t, typeof(Light), typeof(LightAnimator)).GetComponent<LightAnimator>();
        light.intensity = new Vector2(1f, 3f);
        light.TriggerTime = 1f;
        FogTrigg fog = Component<FogTrigg>(t);
        fog.startDist = 5f;
        fog.endDist = 50f;
        fog.duration = 1f;
        fog.TriggerTime = 1.5f;
        cameraShakes quake = Component<cameraShakes>(t);
        quake.power = 0.5f;
        quake.duration = 0.5f;
        quake.TriggerTime = 2f;
        DisappearingAnim tail = Obj("TailFade", t, typeof(DisappearingAnim)).GetComponent<DisappearingAnim>();
        tail.TriggerTime = 3f;
        tail.OffOnBlinkDurations = new[] { new Vector2(0.1f, 0.1f), new Vector2(0.1f, 0.1f) };

        RapidColorChanging colors = Component<RapidColorChanging>(t);
        ColorSetEditor red = Obj("RedColorSet", colors.transform, typeof(ColorSetEditor)).GetComponent<ColorSetEditor>();
        red.BackgroundColor = Color.red;
        ColorSetEditor blue = Obj("BlueColorSet", colors.transform, typeof(ColorSetEditor)).GetComponent<ColorSetEditor>();
        blue.BackgroundColor = Color.blue;
        Set(colors, "TransitionDuration", 0.5f);
        Set(colors, "TriggerTimes", new List<float> { 2.5f, 3.5f });
        Set(colors, "ColorSets", new List<ColorSetEditor> { red, blue });

        RotateParticles particles = Component<RotateParticles>(t);
        particles.showOnStates = new List<GameState> { GameState.GAME_OVER };
        particles.particlesParent = Obj("Sparks", particles.transform, typeof(ParticleSystem)).transform;
        particles.rotateSpeed = 1f;
        Obj("Torch", t, typeof(Light), typeof(LightFlickering));
        SpeakerMembran speaker = Obj("Speaker", t, typeof(SpeakerMembran)).GetComponent<SpeakerMembran>();
        speaker.timings = new[] { 0.5f, 1f, 1.5f };
        speaker.duration = 0.1f;
        speaker.endScaleValue = new Vector3(1.2f, 1.2f, 1.2f);
        ColorWorldMaterialsController world = Component<ColorWorldMaterialsController>(t);
        world.matList = new[] { new Material(Shader.Find("ColorWorld")) };
        world.CameraOffset = new Vector3(0f, 25f, -25f);
        world.ColorPointDistance = 0.5f;
        world.MaxColorPointDistance = 1f;
        world.PointDistanceTweenDuration = 0.2f;
        Obj("Hidden", t, typeof(DisableOnStart));
        AnimRestetTrigg animators = Component<AnimRestetTrigg>(t);
        Obj("Flag", animators.transform, typeof(Animator));
        Wire(level.OnReseted, animators, "RebindAll");
    }

    /// <summary>The skins of the line (a LineCustomizationSettings each, its head loaded from a prefab) and their
    /// controller; the prefabs wait in an inactive holder, as prefab assets do.</summary>
    static void BuildSkins(Transform game)
    {
        Transform prefabs = Obj("SkinPrefabs", game).transform;
        prefabs.gameObject.SetActive(false);
        Dictionary<LineCustomizationNames, GameObject> heads = new Dictionary<LineCustomizationNames, GameObject>
        {
            { LineCustomizationNames.Jelly, JellyHead(prefabs) },
            { LineCustomizationNames.Witch, WitchHead(prefabs) },
            { LineCustomizationNames.Snake, SnakeHead(prefabs) },
            { LineCustomizationNames.Robot, RobotHead(prefabs) },
            { LineCustomizationNames.Mascot, FrankensteinHead(prefabs) }
        };
        GameObject plain = Head("PlainHead", prefabs);

        LineCustomizationController lines = Component<LineCustomizationController>(game);
        lines.OnSettingsChanged = new UnityEvent();
        lines.parentWithSettings = Obj("LineSettings", lines.transform).transform;
        foreach (LineCustomizationNames name in System.Enum.GetValues(typeof(LineCustomizationNames)))
        {
            LineCustomizationSettings settings = Obj(name.ToString(), lines.parentWithSettings, typeof(LineCustomizationSettings)).GetComponent<LineCustomizationSettings>();
            settings.Type = name;
            settings.KeyName = name.ToString();
            settings.Price = name == LineCustomizationNames.Line ? 0 : 600;
            settings.Line = new Mesh { name = name + "Line" };
            settings.Ending = new Mesh { name = name + "Ending" };
            if (name == LineCustomizationNames.Robot || name == LineCustomizationNames.Mascot) settings.forEvent = SpecialEventType.ChristmasEve;
            settings.Head = Obj("Head", settings.transform, typeof(PrefabLoader)).GetComponent<PrefabLoader>();
            GameObject head;
            settings.Head.Prefab = heads.TryGetValue(name, out head) ? head : plain;
        }
        AutoPlayController[] autoPlays = game.GetComponentsInChildren<AutoPlayController>(true);
        lines.levelClickTimes = new[]
        {
            new LineCustomizationController.ClicksPerLevel { levelName = LevelInAppName.Intro, clickTime = new[] { 1.3f, 2.5f, 3.5f }, autoPlay = autoPlays[0] },
            new LineCustomizationController.ClicksPerLevel { levelName = LevelInAppName.Seasons, clickTime = new[] { 1.3f }, autoPlay = autoPlays[1] }
        };
    }

    /// <summary>The menu's preview: a hero of its own, far from the level, drawing the focused level's line in time
    /// with the menu's music while the game is in the menu.</summary>
    static void BuildPreview(Transform game, Text status)
    {
        LinePreviewCharacter preview = Obj("LinePreviewCharacter", game, typeof(LinePreviewCharacter)).GetComponent<LinePreviewCharacter>();
        preview.transform.position = new Vector3(-500f, 0f, 0f);
        preview.startPos = preview.transform.localPosition;
        preview.cameraTrans = Obj("PreviewCameraHolder", preview.transform).transform;
        preview.previewCameraRot = Obj("PreviewCameraRot", preview.cameraTrans).transform;
        preview.previewCamera = Obj("PreviewCamera", preview.previewCameraRot).transform;
        preview.LinePool = Pool("PreviewLinePool", preview.transform, 30);
        preview.LiveLines = Obj("PreviewLines", preview.transform);
        preview.HeroObject = Hero("PreviewHero", preview.transform, Vector3.zero);
        preview.startDirection = GameCharacter.DIRECTION.RIGHT;
        preview.CamSpeed = 5f;
        preview.CamRotSpeed = 0.1f;
        preview.LayerMaskName = "HeadPreview";
        preview.ChangedDirection = new UnityEvent();
        preview.OnPreveivCharacterStarted = new UnityEvent();
        preview.OnPreveivCharacterStarted.AddListener(() => status.text = "Preview started");
        preview.ChangedDirection.AddListener(() => status.text = "Preview turned at " + LevelsButtonsController.Instance.CurrentFocusedLevel.LevelSoundtrackObject.MenuMusicTime.ToString("0.00") + " s of the menu music");
    }

    /// <summary>The shop: the skin worn, and one skin offered (Jelly) with its video and its in-app.</summary>
    static void BuildShop(Transform ui, LineCustomizationController lines)
    {
        ShopPanel shop = Ui("ShopPanel", ui, typeof(ShopPanel)).GetComponent<ShopPanel>();
        shop.currentLineText = Value("CurrentLineText", shop.transform, "");
        Wire(lines.OnSettingsChanged, shop, "ShowCurrentLine");
        shop.line = LineCustomizationNames.Jelly;
        shop.nameText = Value("ShopLineName", shop.transform, "");
        shop.priceText = Value("ShopLinePrice", shop.transform, "");
        shop.lockText = Value("ShopLineLock", shop.transform, "");
        shop.newBadge = Ui("ShopLineNew", shop.transform, typeof(Image));
        WatchVideoBtn video = VideoButton("ShopVideoButton", shop.transform, WatchVideoRewardType.UNLOCK_LINE, null);
        video.GetComponent<Button>().onClick.AddListener(video.WatchVideo);
        Wire(video.OnVideoWatchSucces, shop, "UnlockLineByVideo");
        Button("ShopBuyButton", shop.transform, "Buy", shop.BuyLine);
    }

    static GameObject JellyHead(Transform prefabs)
    {
        GameObject head = Head("JellyHead", prefabs);
        Jelly jelly = head.AddComponent<Jelly>();
        Transform model = Obj("Model", head.transform).transform;
        Set(jelly, "modelTrans", model);
        Set(jelly, "bone", Obj("Bone", model).transform);
        GameObject joint = Obj("Joint", head.transform, typeof(Rigidbody), typeof(SpringJoint));
        joint.GetComponent<SpringJoint>().connectedAnchor = new Vector3(0f, 0.5f, 0f);
        Set(jelly, "jointTrans", joint.transform);
        CustomizedHead events = head.GetComponent<CustomizedHead>();
        Wire(events.OnStarted, jelly, "Started");
        Wire(events.OnKilled, jelly, "Killed");
        Wire(events.OnCleared, jelly, "Clear");
        Wire(events.OnDirectionChanged, jelly, "DirectionChanged");
        Wire(events.OnBackgroundExit, jelly, "BackgroundExit");
        Wire(events.OnBackgroundEnter, jelly, "BackgroundEnter");
        return head;
    }

    static GameObject WitchHead(Transform prefabs)
    {
        GameObject head = Head("WitchHead", prefabs);
        WitchController witch = head.AddComponent<WitchController>();
        witch.dirRotHead = head.GetComponentInChildren<DirectRotateHead>(true);
        witch.witch = Obj("Witch", witch.dirRotHead.transform).transform;
        witch.head = Obj("WitchFace", witch.witch).transform;
        witch.rotSpeed = 5f;
        witch.KillSource = Sound("KillSound", head.transform);
        witch.WitchSource = new[] { Sound("LaughSound1", head.transform), Sound("LaughSound2", head.transform) };
        witch.WinSource = Sound("WinSound", head.transform);
        CustomizedHead events = head.GetComponent<CustomizedHead>();
        Wire(events.OnStarted, witch, "Play");
        Wire(events.OnStopped, witch, "Stop");
        Wire(events.OnKilled, witch, "Kill");
        Wire(events.OnCleared, witch, "Reset");
        Wire(events.OnBackgroundExit, witch, "BackgroundLeaved");
        Wire(events.OnBackgroundEnter, witch, "BackgroundTouched");
        Wire(events.OnDirectionChanged, witch, "DirectionChanged");

        BatsController bats = Obj("Bats", head.transform, typeof(BatsController)).GetComponent<BatsController>();
        for (int i = 0; i < 2; i++)
        {
            BatController bat = Obj("Bat" + i, bats.transform, typeof(BatController), typeof(Rigidbody), typeof(TrailRenderer)).GetComponent<BatController>();
            bat.transform.localPosition = new Vector3(i == 0 ? -1f : 1f, 1f, -1f);
            bat.lookAtTransform = head.transform;
            bat.moveToTransform = Obj("BatSpot" + i, head.transform).transform;
            bat.moveToTransform.localPosition = new Vector3(i == 0 ? -1f : 1f, 1.5f, -1f);
            bat.moveSpeed = 12f;
            bat.trailRenderer = bat.GetComponent<TrailRenderer>();
        }
        Wire(events.OnStarted, bats, "Play");
        Wire(events.OnStopped, bats, "Stop");
        Wire(events.OnCleared, bats, "Reset");
        return head;
    }

    static GameObject SnakeHead(Transform prefabs)
    {
        GameObject head = Head("SnakeHead", prefabs);
        NormalSnakeController snake = head.AddComponent<NormalSnakeController>();
        snake.Head = head.transform;
        head.AddComponent<NormalSnakeTailPart>();
        snake.TailParts = Obj("Tail", head.transform).transform;
        for (int i = 0; i < 4; i++)
        {
            NormalSnakeTailPart part = Obj("TailPart" + i, snake.TailParts, typeof(NormalSnakeTailPart)).GetComponent<NormalSnakeTailPart>();
            part.TailSavePosInterval = 4;
            part.TailGap = 0.5f;
            part.TailSpeed = 25f;
        }
        snake.TailParts.GetChild(0).gameObject.AddComponent<LookAtPlayer>().hero = true;
        CustomizedHead events = head.GetComponent<CustomizedHead>();
        Wire(events.OnStarted, snake, "Play");
        Wire(events.OnStopped, snake, "Stop", "false");
        Wire(events.OnCleared, snake, "Stop", "true");
        return head;
    }

    static GameObject RobotHead(Transform prefabs)
    {
        GameObject head = Head("RobotHead", prefabs);
        RoboController robot = head.AddComponent<RoboController>();
        robot.roboAnimations = Obj("RobotBody", head.transform, typeof(Animator)).GetComponent<Animator>();
        robot.tracksAnimation = Obj("Tracks", head.transform, typeof(Animator)).GetComponent<Animator>();
        robot.trackParticle = Obj("TrackDust", head.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        robot.fireParticle = Obj("Fire", head.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        robot.sparksParticle = Obj("Sparks", head.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        robot.fan = Obj("Fan", head.transform);
        robot.fan.SetActive(false);
        robot.faceObj = Obj("Face", head.transform, typeof(SkinnedMeshRenderer));
        robot.faceObj.GetComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(Shader.Find("RobotFace"));
        CustomizedHead events = head.GetComponent<CustomizedHead>();
        Wire(events.OnStarted, robot, "InitEvents");
        Wire(events.OnStarted, robot, "CheckIfInGame", "true");
        Wire(events.OnStarted, robot, "PlayTrackAnim", "true");
        Wire(events.OnStarted, robot, "SwitchAnimation", "1");
        Wire(events.OnBackgroundExit, robot, "SwitchAnimation", "5");
        Wire(events.OnBackgroundEnter, robot, "SwitchAnimation", "1");
        Wire(events.OnKilled, robot, "SwitchAnimation", "2");
        Wire(events.OnStopped, robot, "PlayTrackAnim", "false");
        Wire(events.OnCleared, robot, "DisableEvents");
        Wire(events.OnCleared, robot, "CheckIfInGame", "false");
        Wire(events.OnCleared, robot, "SwitchAnimation", "0");
        return head;
    }

    static GameObject FrankensteinHead(Transform prefabs)
    {
        GameObject head = Head("FrankensteinHead", prefabs);
        FrankensteinHeroController frank = head.AddComponent<FrankensteinHeroController>();
        frank.dirRotHead = head.GetComponentInChildren<DirectRotateHead>(true);
        frank.Seegway = Obj("Segway", frank.dirRotHead.transform).transform;
        frank.seegwayStaer = Obj("Handlebar", frank.Seegway).transform;
        frank.Frank = Obj("Frank", frank.Seegway).transform;
        frank.rotSpeed = 5f;
        ScullController skull = Obj("Skull", frank.Frank, typeof(ScullController)).GetComponent<ScullController>();
        skull.rArm = Obj("RightArm", skull.transform, typeof(Rigidbody)).transform;
        Obj("Hand", skull.rArm, typeof(Rigidbody)).transform.localPosition = new Vector3(0f, -0.5f, 0f);
        CustomizedHead events = head.GetComponent<CustomizedHead>();
        Wire(events.OnStarted, frank, "Play");
        Wire(events.OnStopped, frank, "Stop");
        Wire(events.OnKilled, frank, "Kill");
        Wire(events.OnCleared, frank, "Reset");
        Wire(events.OnBackgroundExit, frank, "BackgroundLeaved");
        Wire(events.OnBackgroundEnter, frank, "BackgroundTouched");
        Wire(events.OnStarted, skull, "Stop");
        Wire(events.OnKilled, skull, "Play");
        Wire(events.OnCleared, skull, "Reset");
        return head;
    }

    /// <summary>A skin's head: the CustomizedHead that hears the hero (and tells the label SkinStatus), and a head
    /// that turns smoothly with it.</summary>
    static GameObject Head(string name, Transform parent)
    {
        GameObject head = Obj(name, parent, typeof(CustomizedHead));
        Obj("RotatingHead", head.transform, typeof(DirectRotateHead), typeof(MeshFilter), typeof(MeshRenderer));
        CustomizedHead events = head.GetComponent<CustomizedHead>();
        Wire(events.OnStarted, skinStatus, "set_text", name + ": started");
        Wire(events.OnKilled, skinStatus, "set_text", name + ": killed");
        Wire(events.OnCleared, skinStatus, "set_text", name + ": cleared");
        Wire(events.OnDirectionChanged, skinStatus, "set_text", name + ": turned");
        return head;
    }

    static Hero Hero(string name, Transform parent, Vector3 position)
    {
        Hero hero = Obj(name, parent, typeof(Rigidbody), typeof(Hero)).GetComponent<Hero>();
        hero.transform.localPosition = position;
        hero.Head = Obj("Head", hero.transform).transform;
        return hero;
    }

    /// <summary>A pool of line segments: its first child is the segment that the pool copies.</summary>
    static GameObject Pool(string name, Transform parent, int size)
    {
        GameObject pool = Obj(name, parent, typeof(LinePool));
        pool.GetComponent<LinePool>().PoolSize = size;
        LineContainer line = Obj("Line", pool.transform, typeof(LineContainer)).GetComponent<LineContainer>();
        line.Box = Obj("Box", line.transform, typeof(MeshFilter), typeof(MeshRenderer));
        line.Ending = Obj("Ending", line.transform, typeof(MeshFilter), typeof(MeshRenderer));
        return pool;
    }

    static BezierPath Path(string name, Transform parent, params Vector3[] points)
    {
        BezierPath path = Obj(name, parent, typeof(BezierPath)).GetComponent<BezierPath>();
        for (int i = 0; i < points.Length; i++)
        {
            Transform point = Obj("Point" + i, path.transform).transform;
            point.localPosition = points[i];
            path.points.Add(new BezierPath.PathPoint { point = point, pointTime = 2f * i });
        }
        return path;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject go = Obj(name, parent, typeof(BoxCollider));
        go.transform.localPosition = position;
        BoxCollider box = go.GetComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static AudioSource Sound(string name, Transform parent)
    {
        AudioSource source = Obj(name, parent, typeof(AudioSource)).GetComponent<AudioSource>();
        source.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return source;
    }

    /// <summary>A call that the scene's data makes on an event (a persistent call, which copies of a prefab keep).</summary>
    static void Wire(UnityEventBase e, Object target, string method, string argument = null)
    {
        e.persistentCalls.Add(new PersistentCall { target = target, methodName = method, argument = argument });
    }
}
