// The game's shell: its controllers, the levels, and its screens (uGUI), one for each game state, which
// GameController shows when the game comes to that state (MenuScreen at the start). What a user does (see `show`
// for the names):
//   MenuScreen      PlayButton (spends a cube; TapToPlay starts the run; `send GameController SetGameState GAME_OVER` ends it),
//                   IntroButton, SeasonsButton (the level in focus; Seasons stays locked until UnlockLevelVideoButton),
//                   SettingsGear, SpecialEventButton, CoinsButton (CoinsPanel, CoinsPanelClose), video buttons
//                   EnergyVideoButton, UnlockLevelVideoButton, LuckyBoxVideoButton, LuckyBoxButton
//   SettingsScreen  LanguageButton, QualityButton, LikeUsButton, DataManagementButton, the links
//                   PrivacyPolicyButton, TermsOfServiceButton, AdChoicesButton, DataButton; SettingsBackButton
//   LanguageScreen  English, Polish, ChineseSimplified, Arabic
//   DataScreen      DontCollectButton (question popup: QuestionYes, QuestionNo), DataBackButton
//   GameOverScreen  ShareButton, HeartsVideoButton, RevivalVideoButton, DoubleGemsVideoButton, DoubleGemsClose, HomeButton
//   SpecialGiftPanel GemsVideoButton, GiftOkButton, GiftInfoButton, GiftSecondPopupClose, GiftCloseButton
//   LuckyBoxScreen  OpenBoxVideoButton (LuckyBoxSkin: the skin it held), LuckyBoxBackButton;  EnergyRefillPopUp: EnergyRefilledOk
// The energy counter (EnergyText, RechargeCounterText, InfinityTimeText) and the coins, gems, hearts and revivals
// counters stay on top.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using CoreUi;
using Levels;
using Levels.Level_TheLine;
using Monetyzation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameScene
{
    static Dictionary<GameState, UiAnimation> screens;
    static Text videoStatus;

    static partial void BuildGame()
    {
        screens = new Dictionary<GameState, UiAnimation>();
        GameObject root = new GameObject("Game");
        root.SetActive(false); // wakes up at once when set up, as a loaded scene does
        Transform game = root.transform;

        Camera mainCamera = Camera.main;
        mainCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.DepthOfField>();
        mainCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.TiltShift>();
        Component<CameraHolder>(game).MainCamera = mainCamera;
        GameController controller = Component<GameController>(game);
        Component<AdsController>(game).CanShowNotAvailableLabels = false; // video buttons stay clickable, a request waits for a video
        Component<NewGameController>(game);
        Component<MethodInvoker>(game);
        Component<FogEffects>(game);
        Component<EnvColorEffect>(game).CurrentColorSet = Component<ColorSetEditor>(game);
        Component<ScreenShotController>(game);
        Component<SocialButtonsController>(game);
        Component<SpecialGiftController>(game);
        ShareImageDownloader downloader = Component<ShareImageDownloader>(game);
        downloader.downloadOnStates = new List<GameState> { GameState.MENU, GameState.LEVEL_PICK };
        GuiSoundManager sounds = Component<GuiSoundManager>(game);
        sounds.sources = Enum.GetNames(typeof(GuiSoundType)).Select(n => Obj(n + "Sound", sounds.transform, typeof(AudioSource)).GetComponent<AudioSource>()).ToArray();
        foreach (AudioSource source in sounds.sources) source.clip = AudioClip.Create(source.name, 44100, 1, 44100, false);
        HeadPreviewController preview = Component<HeadPreviewController>(game);
        preview.previewCamera = Obj("HeadPreviewCamera", preview.transform, typeof(Camera)).GetComponent<Camera>();
        preview.previewCamera.enabled = false;
        BuildLevels(game);

        Transform ui = Ui("GameCanvas", game).transform;
        videoStatus = Value("VideoStatus", ui, "");
        BuildCounters(game, ui);
        BuildMenuScreen(ui);
        BuildSettingsScreens(ui);
        BuildGameOverScreen(ui);
        BuildSpecialGiftPanel(ui);
        BuildLuckyBoxScreen(ui);
        BuildPopups(ui);
        screens[GameState.MENU].startShown = true;
        BuildGameplay(game);

        controller.screens = screens.Select(s => new GameController.StateScreen { state = s.Key, screen = s.Value }).ToArray();
        root.SetActive(true);
    }

    /// <summary>The level that is played, the hero and its line, the line's skins (GameScene.Gameplay.cs).</summary>
    static partial void BuildGameplay(Transform game);

    static void BuildLevels(Transform game)
    {
        Component<LevelsButtonsController>(game);
        Component<LevelsLockController>(game);
        Transform levels = Component<LevelsController>(game).transform;
        foreach (LevelInAppName name in new[] { LevelInAppName.Intro, LevelInAppName.Seasons })
        {
            LevelBase level = Obj(name.ToString(), levels, typeof(LevelBase)).GetComponent<LevelBase>();
            level.LevelInAppName = name;
            GameCharacter character = Obj("Character", level.transform, typeof(GameCharacter)).GetComponent<GameCharacter>();
            character.HeroObject = Obj("Hero", character.transform, typeof(Hero)).GetComponent<Hero>();
            character.HeroObject.transform.position = new Vector3(0f, 0f, 20f);
        }
    }

    static void BuildCounters(Transform game, Transform ui)
    {
        List<UiAnimation> shown = new List<UiAnimation>();

        // the energy: "cubes / most cubes", the time to the next cube, "+N" and "-1" rising, the infinity mode's time left
        UiAnimation energy = Counter("EnergyCounter", ui, shown);
        EnergyController controller = Component<EnergyController>(game);
        Transform normal = Ui("NormalModeView", energy.transform).transform;
        Transform infinity = Ui("InfinityModeView", energy.transform).transform;
        GameObject recharge = Ui("RechargeCounter", normal);
        CanvasGroup added = Ui("EnergyAdded", normal, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        CanvasGroup used = Ui("EnergyUsed", normal, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        added.alpha = used.alpha = 0f;
        Set(controller, "energyText", Value("EnergyText", normal, ""));
        Set(controller, "EnergyRechargeCounter", recharge);
        Set(controller, "EnergyRechargeCounterText", Value("RechargeCounterText", recharge.transform, ""));
        Set(controller, "EnergyAddCanvas", added);
        Set(controller, "energyAddedText", Value("EnergyAddedText", added.transform, ""));
        Set(controller, "EnergyConsumptionCanvas", used);
        Set(controller, "energyConsumptionText", Value("EnergyUsedText", used.transform, "-1"));
        Set(controller, "infinityModeMinutesLeftText", Value("InfinityTimeText", infinity, ""));
        Set(controller, "NormalModeView", normal.gameObject);
        Set(controller, "InfinityModeView", infinity.gameObject);
        Set(controller, "EnergyButtonContent", Ui("EnergyButtonContent", energy.transform));

        Component<CoinsController>(game).countText = Value("CoinsText", Counter("CoinsCounter", ui, shown).transform, "");
        Component<SpecialGemsController>(game).countText = Value("GemsText", Counter("GemsCounter", ui, shown).transform, "");
        Transform hearts = Counter("HeartsCounter", ui, shown).transform;
        Component<HeartsController>(game).countText = Value("HeartsText", hearts, "");
        Component<InstantRevivalController>(game).countText = Value("RevivalsText", hearts, "");
        Component<CountersController>(game).counters = shown.ToArray();
    }

    static UiAnimation Counter(string name, Transform ui, List<UiAnimation> counters)
    {
        UiAnimation counter = Ui(name, ui, typeof(UiAnimation)).GetComponent<UiAnimation>();
        counter.startShown = true;
        counters.Add(counter);
        return counter;
    }

    static void BuildMenuScreen(Transform ui)
    {
        Transform menu = Screen("MenuScreen", ui, GameState.MENU, GameState.LEVEL_PICK).transform;
        PlayButton play = Button("PlayButton", menu, "Play", null).gameObject.AddComponent<PlayButton>();
        play.GetComponent<Button>().onClick.AddListener(play.Clicked);
        foreach (LevelBase level in ui.parent.GetComponentsInChildren<LevelBase>(true))
        {
            Button(level.name + "Button", menu, level.name, () => LevelsButtonsController.Instance.FocusLevel(level));
        }
        Button("TapToPlay", Screen("TapToPlayScreen", ui, GameState.TAP_TO_PLAY).transform, "Play", () => GameController.Instance.SetGameState(GameState.GAMEPLAY));
        Screen("GameplayScreen", ui, GameState.GAMEPLAY);

        SettingsButton gear = Button("SettingsGear", menu, "Settings", () => GameController.Instance.SetGameState(GameState.SETTINGS)).gameObject.AddComponent<SettingsButton>();
        gear.GetComponent<Button>().onClick.AddListener(gear.Clicked);
        Set(gear, "RedDot", Ui("RedDot", gear.transform, typeof(Image)));

        SpecialGiftButton eventButton = Button("SpecialEventButton", menu, "Special event", () => GameController.Instance.SetGameState(GameState.SPECIAL_EVENT)).gameObject.AddComponent<SpecialGiftButton>();
        eventButton.gemsText = Value("SpecialEventGems", eventButton.transform, "");
        eventButton.addedGemsText = Value("SpecialEventAddedGems", eventButton.transform, "");
        eventButton.addedGemsText.gameObject.SetActive(false);

        WatchVideoBtn energyVideo = VideoButton("EnergyVideoButton", menu, WatchVideoRewardType.RECHARGE_ENERGY, "Get X cubes");
        energyVideo.GetComponent<Button>().onClick.AddListener(energyVideo.WatchVideo);
        WatchVideoBtn unlockVideo = VideoButton("UnlockLevelVideoButton", menu, WatchVideoRewardType.UNLOCK_LEVEL, null);
        unlockVideo.GetComponent<Button>().onClick.AddListener(unlockVideo.WatchVideo);
        WatchVideoBtn boxVideo = VideoButton("LuckyBoxVideoButton", menu, WatchVideoRewardType.OPEN_LUCKYBOX, null);
        boxVideo.GetComponent<Button>().onClick.AddListener(boxVideo.WatchVideo);
        Button("LuckyBoxButton", menu, "Lucky box", () => GameController.Instance.SetGameState(GameState.LUCKY_BOX));

        ScheduledAdInfoPage scheduled = Ui("ScheduledAdInfo", menu, typeof(ScheduledAdInfoPage)).GetComponent<ScheduledAdInfoPage>();
        scheduled.validGameStates = new[] { GameState.GAME_OVER };
        scheduled.content = Label("ScheduledAdText", scheduled.transform, "An ad video will play after this run.").gameObject;

        GameObject coinsPanel = Ui("CoinsPanel", menu, typeof(CoinsPanel));
        coinsPanel.SetActive(false);
        Button("CoinsButton", menu, null, () => coinsPanel.SetActive(true));
        WatchVideoBtn coinsVideo = VideoButton("CoinsVideoButton", coinsPanel.transform, WatchVideoRewardType.GET_FREE_COINS, "Get X coins");
        coinsVideo.GetComponent<Button>().onClick.AddListener(coinsVideo.WatchVideo);
        Button("CoinsPanelClose", coinsPanel.transform, "Back", () => coinsPanel.SetActive(false));
    }

    static void BuildSettingsScreens(Transform ui)
    {
        Transform settings = Screen("SettingsScreen", ui, GameState.SETTINGS).transform;
        ButtonsController stack = Ui("SettingsButtons", settings, typeof(ButtonsController)).GetComponent<ButtonsController>();
        OpenLanguagePanel language = Button("LanguageButton", stack.transform, "Language", null).gameObject.AddComponent<OpenLanguagePanel>();
        QualitySettingsButton quality = Button("QualityButton", stack.transform, null, null).gameObject.AddComponent<QualitySettingsButton>();
        quality.MaxQualitySettings = 3;
        quality.ButtonText = Value("QualityText", quality.transform, "");
        quality.GetComponent<Button>().onClick.AddListener(quality.ButtonClicked);
        LikeUsButton like = Button("LikeUsButton", stack.transform, "Like us", null).gameObject.AddComponent<LikeUsButton>();
        like.rewardContent = Ui("LikeUsReward", like.transform);
        like.rewardText = Value("LikeUsRewardText", like.rewardContent.transform, "");
        like.GetComponent<Button>().onClick.AddListener(like.ButtonClicked);

        string[] linkTitles = { "Privacy Policy", "Terms of Service", "Ad Choices", "Data" };
        string[] linkNames = { "PrivacyPolicyButton", "TermsOfServiceButton", "AdChoicesButton", "DataButton" };
        for (int i = 0; i < linkNames.Length; i++)
        {
            OpenLinkButton link = Button(linkNames[i], settings, linkTitles[i], null).gameObject.AddComponent<OpenLinkButton>();
            link.linkType = (OpenLinkButton.LinkType)i;
            link.GetComponent<Button>().onClick.AddListener(link.ButtonClicked);
        }

        DataManagementButton data = Ui("DataManagementButton", settings, typeof(Image)).AddComponent<DataManagementButton>();
        data.content = Label("DataManagementLabel", data.transform, "Data management").gameObject;
        Ui("DataManagementLayout", data.transform, typeof(LayoutElement));
        Button("DataManagementTap", data.transform, null, data.Clicked);
        Button("SettingsBackButton", settings, "Back", () => GameController.Instance.SetGameState(GameState.MENU));

        Value("HealthyGamingNotice", settings, "抵制不良游戏，拒绝盗版游戏。");
        LanguageActivatorScript activator = Ui("HealthyGamingNoticeActivator", settings, typeof(LanguageActivatorScript)).GetComponent<LanguageActivatorScript>();
        activator.languagesToActivate = new[] { "zh" };
        activator.toActivate = settings.Find("HealthyGamingNotice").gameObject;

        Transform languages = Screen("LanguageScreen", ui, GameState.SET_LANGUAGE).transform;
        string[] names = { "English", "Polish", "ChineseSimplified", "Arabic" }, ownNames = { "English", "Polski", "中文", "العربية" };
        for (int i = 0; i < names.Length; i++)
        {
            SetLanguageButton button = Button(names[i], languages, null, null).gameObject.AddComponent<SetLanguageButton>();
            button.langName = names[i];
            Value(names[i] + "Label", button.transform, ownNames[i]);
        }

        Transform dataScreen = Screen("DataScreen", ui, GameState.DATA_MANAGEMENT).transform;
        DataManagementPopupButton dontCollect = Button("DontCollectButton", dataScreen, "Don’t collect my data", null).gameObject.AddComponent<DataManagementPopupButton>();
        dontCollect.GetComponent<Button>().onClick.AddListener(dontCollect.Clicked);
        Button("DataBackButton", dataScreen, "Back", () => GameController.Instance.SetLastGameState());
    }

    static void BuildGameOverScreen(Transform ui)
    {
        Transform gameOver = Screen("GameOverScreen", ui, GameState.GAME_OVER).transform;
        EndingPanel ending = Ui("EndingPanel", gameOver, typeof(EndingPanel)).GetComponent<EndingPanel>();
        ending.rewardsContent = Ui("EndingRewards", ending.transform);
        WatchVideoBtn heartsVideo = VideoButton("HeartsVideoButton", ending.rewardsContent.transform, WatchVideoRewardType.HEARTS, null);
        heartsVideo.GetComponent<Button>().onClick.AddListener(heartsVideo.WatchVideo);
        WatchVideoBtn revivalVideo = VideoButton("RevivalVideoButton", ending.rewardsContent.transform, WatchVideoRewardType.INSTANT_REVIVAL, null);
        revivalVideo.GetComponent<Button>().onClick.AddListener(revivalVideo.WatchVideo);
        Button("HomeButton", gameOver, "Back", () => GameController.Instance.SetGameState(GameState.MENU));

        // the share: an offer that draws the eye when the run is worth sharing, the picture, the share sheet's preview
        ShareImageController share = Ui("ShareController", gameOver, typeof(ShareImageController)).GetComponent<ShareImageController>();
        share.showOnStates = new List<GameState> { GameState.GAME_OVER };
        share.onlyFromStates = new List<GameState> { GameState.GAMEPLAY };
        Button shareButton = Button("ShareButton", gameOver, "Share", null);
        shareButton.onClick.AddListener(share.Share);
        share.shareImageAnim = Pulse(shareButton.gameObject);
        share.buttonParticles = Pulse(Ui("ShareParticles", shareButton.transform));
        share.shareRawImages = new[] { Ui("SharePicture", Ui("ShareOffer", gameOver, typeof(UiAnimation)).transform, typeof(RawImage)).GetComponent<RawImage>() };
        share.uiAnimationToShow = new[] { gameOver.Find("ShareOffer").GetComponent<UiAnimation>() };
        share.uiAnimationToHide = new[] { Ui("EndingButtons", gameOver, typeof(UiAnimation)).GetComponent<UiAnimation>() };
        Label("EndingButtonsText", share.uiAnimationToHide[0].transform, "Play");
        GameObject previewObject = Ui("SharePreview", ui, typeof(ShareImagePreviewScript), typeof(UiAnimation));
        ShareImagePreviewScript sharePreview = previewObject.GetComponent<ShareImagePreviewScript>();
        sharePreview.previewRawImages = new[] { Ui("SharePreviewPicture", previewObject.transform, typeof(RawImage)).GetComponent<RawImage>() };
        share.shareImagePreview = sharePreview;

        // during a special event: the video that doubles the gems collected in the run, the gems flying to the counter
        SpecialGiftVideoButton doubleGems = Ui("DoubleGemsOffer", gameOver, typeof(SpecialGiftVideoButton)).GetComponent<SpecialGiftVideoButton>();
        doubleGems.videoContentAnim = Ui("DoubleGemsContent", doubleGems.transform, typeof(UiAnimation)).GetComponent<UiAnimation>();
        doubleGems.videoBackgroundContentAnim = Ui("DoubleGemsBackground", doubleGems.videoContentAnim.transform, typeof(UiAnimation)).GetComponent<UiAnimation>();
        doubleGems.lastGemsCount = Value("DoubleGemsCount", doubleGems.videoBackgroundContentAnim.transform, "");
        doubleGems.videoButton = VideoButton("DoubleGemsVideoButton", doubleGems.videoBackgroundContentAnim.transform, WatchVideoRewardType.DOUBLE_SPECIAL_GEMS, null);
        doubleGems.videoButton.GetComponent<Button>().onClick.AddListener(doubleGems.WatchVideo);
        Button("DoubleGemsClose", doubleGems.videoBackgroundContentAnim.transform, "Back", doubleGems.HideVideoContent);
        gameOver.Find("HomeButton").GetComponent<Button>().onClick.AddListener(doubleGems.HideVideoContent);
        doubleGems.videoGemsAnim = Ui("FlyingGems", doubleGems.videoContentAnim.transform, typeof(AnimContainer)).GetComponent<AnimContainer>();
        doubleGems.videoGemsAnim.anims = new[] { new AnimContainer.Anim { type = AnimContainer.AnimType.Move, duration = 0.5f } };
        doubleGems.videoGemsAnimTargetPos = Ui("GemsTarget", Ui("GemsTargetParent", doubleGems.transform).transform).transform;
        doubleGems.specialGiftButton = ui.GetComponentInChildren<SpecialGiftButton>(true);
    }

    static void BuildSpecialGiftPanel(Transform ui)
    {
        GameObject go = Ui("SpecialGiftPanel", ui);
        SpecialGiftPanel panel = go.AddComponent<SpecialGiftPanel>();
        screens[GameState.SPECIAL_EVENT] = panel;
        Transform t = go.transform;
        // the video for gems is offered when the panel shows again after a gift opened with gems come in
        // (e.g. `send SpecialGemsController Increase 60`, SpecialEventButton, leave, SpecialEventButton)
        panel.videoButtonContent = Ui("GiftVideoContent", t);
        panel.videoButton = VideoButton("GemsVideoButton", panel.videoButtonContent.transform, WatchVideoRewardType.GET_SPECIAL_GEMS, null);
        panel.videoButton.GetComponent<Button>().onClick.AddListener(panel.WatchVideo);
        panel.okButtonContent = Ui("GiftOkContent", t);
        Button ok = Button("GiftOkButton", panel.okButtonContent.transform, "Ok", panel.HidePanel);
        Button("GiftCloseButton", t, "Back", panel.HidePanel);
        panel.buttonAnims = new[] { ok.gameObject.AddComponent<UiAnimation>() };
        Button("GiftInfoButton", t, null, panel.ShowSecondPopup);
        panel.progressBar = Ui("GiftProgress", t, typeof(Image)).GetComponent<Image>();
        panel.progressText = Value("GiftGems", t, "");
        panel.linePreviewTexture = Ui("LinePreview", t, typeof(RawImage)).GetComponent<RawImage>();
        panel.progressStartPos = Ui("ProgressStart", t).transform;
        panel.progressEndPos = Ui("ProgressEnd", t).transform;
        panel.progressEndPos.localPosition = new Vector3(600f, 0f, 0f);
        panel.progressTopObjects = new[] { Ui("ProgressMarker", t).transform };
        panel.progressParticles = Ui("ProgressParticles", t, typeof(ParticlesController)).GetComponent<ParticlesController>();
        Ui("Bubbles", panel.progressParticles.transform).AddComponent<ParticleSystem>();
        panel.onStepParticles = Ui("GiftParticles", t, typeof(ParticlesController)).GetComponent<ParticlesController>();
        panel.specialGemsCountingDownContent = Ui("GemsCountingDown", t);
        panel.specialGemsCountingDown = Value("GemsCountingDownText", panel.specialGemsCountingDownContent.transform, "");
        panel.firstPopup = Ui("GiftFirstPopup", t, typeof(UiAnimation)).GetComponent<UiAnimation>();
        Label("GiftFirstPopupText", panel.firstPopup.transform, "Special event");
        panel.secondPopup = Ui("GiftSecondPopup", t, typeof(UiAnimation)).GetComponent<UiAnimation>();
        Button("GiftSecondPopupClose", panel.secondPopup.transform, "Ok", panel.HideSecondsPopup);
        for (int i = 1; i <= 3; i++)
        {
            GiftIndicator gift = Ui("Gift" + i, t, typeof(GiftIndicator)).GetComponent<GiftIndicator>();
            gift.priceText = Value("Gift" + i + "Price", gift.transform, "");
            gift.closedContent = Ui("Gift" + i + "Closed", gift.transform, typeof(Image));
            gift.openedContent = Ui("Gift" + i + "Opened", gift.transform, typeof(Image));
        }
    }

    static void BuildLuckyBoxScreen(Transform ui)
    {
        Transform screen = Screen("LuckyBoxScreen", ui, GameState.LUCKY_BOX).transform;
        LuckyBoxPanel box = Ui("LuckyBoxPanel", screen, typeof(LuckyBoxPanel)).GetComponent<LuckyBoxPanel>();
        box.closedBox = Ui("ClosedBox", box.transform, typeof(Image));
        box.openedBox = Ui("OpenedBox", box.transform, typeof(Image));
        box.openedBox.SetActive(false);
        box.lineText = Value("LuckyBoxSkin", box.openedBox.transform, "");
        WatchVideoBtn video = VideoButton("OpenBoxVideoButton", screen, WatchVideoRewardType.OPEN_LUCKYBOX, null);
        video.GetComponent<Button>().onClick.AddListener(video.WatchVideo);
        Button("LuckyBoxBackButton", screen, "Back", () => GameController.Instance.SetGameState(GameState.MENU));
    }

    static void BuildPopups(Transform ui)
    {
        EnergyRefillPopUp refill = Component<EnergyRefillPopUp>(ui);
        refill.popup = Ui("EnergyRefilled", refill.transform, typeof(UiAnimation)).GetComponent<UiAnimation>();
        Label("EnergyRefilledText", refill.popup.transform, "Energy refilled!");
        Button("EnergyRefilledOk", refill.popup.transform, "Ok", EnergyRefillPopUp.Hide);

        QuestionPopUp question = Ui("QuestionPopUp", ui, typeof(CanvasGroup)).AddComponent<QuestionPopUp>();
        question.messageText = Value("QuestionText", question.transform, "");
        question.yesButton = Button("QuestionYes", question.transform, null, null);
        question.yesButtonText = Value("QuestionYesText", question.yesButton.transform, "");
        question.noButton = Button("QuestionNo", question.transform, null, null);
        question.noButtonText = Value("QuestionNoText", question.noButton.transform, "");

        LoadingPage loading = Component<LoadingPage>(ui);
        loading.content = Ui("LoadingContent", loading.transform);
        loading.background = loading.content.AddComponent<Image>();
        loading.background.color = new Color(0f, 0f, 0f, 0.5f);
        loading.content.SetActive(false);

        CubesAnim cubes = Component<CubesAnim>(ui);
        cubes.amountText = Value("CubesAnimText", cubes.transform, "");
        cubes.amountText.gameObject.SetActive(false);
        CoinsAnim coins = Component<CoinsAnim>(ui);
        coins.amountText = Value("CoinsAnimText", coins.transform, "");
        coins.amountText.gameObject.SetActive(false);
        LuckyBoxAnim boxAnim = Component<LuckyBoxAnim>(ui);
        boxAnim.box = Ui("LuckyBoxWon", boxAnim.transform, typeof(UiAnimation)).GetComponent<UiAnimation>();
        boxAnim.videosText = Value("LuckyBoxWonVideos", boxAnim.box.transform, "");
        boxAnim.lineText = Value("LuckyBoxWonSkin", boxAnim.box.transform, "");
    }

    /// <summary>A video button: its panels (available, not available, the time until it comes back) and reward text;
    /// the label VideoStatus tells how its last video went.</summary>
    static WatchVideoBtn VideoButton(string name, Transform parent, WatchVideoRewardType type, string rewardKey)
    {
        GameObject go = Ui(name, parent, typeof(Image), typeof(Button));
        WatchVideoBtn video = go.AddComponent<WatchVideoBtn>();
        Set(video, "RewardType", type);
        video.AvailablePanel = Ui(name + "Available", go.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        video.NotAvailablePanel = Ui(name + "NotAvailable", go.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        Label(name + "NotAvailableText", video.NotAvailablePanel.transform, "Video not available");
        video.TimerPanel = Ui(name + "Timer", go.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        video.timeText = Value(name + "Time", video.TimerPanel.transform, "");
        Set(video, "RewardTexts", rewardKey == null ? new Text[0] : new[] { Label(name + "Reward", video.AvailablePanel.transform, rewardKey) });
        video.OnVideoWatchSucces = new UnityEvent();
        video.OnVideoWatchFailed = new UnityEvent();
        video.OnVideoWatchSucces.AddListener(() => videoStatus.text = name + ": video watched");
        video.OnVideoWatchFailed.AddListener(() => videoStatus.text = name + ": no video");
        return video;
    }

    /// <summary>An animation that makes an object pulse to draw the eye.</summary>
    static AnimContainer Pulse(GameObject go)
    {
        AnimContainer pulse = go.AddComponent<AnimContainer>();
        pulse.anims = new[] { new AnimContainer.Anim { type = AnimContainer.AnimType.Scale, endValue = new Vector3(1.2f, 1.2f, 1f), duration = 0.5f, yoyoLoop = true } };
        return pulse;
    }

    /// <summary>A screen of a game state (or several).</summary>
    static UiAnimation Screen(string name, Transform parent, params GameState[] states)
    {
        UiAnimation screen = Ui(name, parent, typeof(UiAnimation)).GetComponent<UiAnimation>();
        foreach (GameState state in states) screens[state] = screen;
        return screen;
    }

    static Button Button(string name, Transform parent, string key, UnityAction onClick)
    {
        Button button = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (key != null) Label(name + "Label", button.transform, key);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A text in the player's language.</summary>
    static Text Label(string name, Transform parent, string key)
    {
        Text text = Value(name, parent, "");
        TextTranslator translator = text.gameObject.AddComponent<TextTranslator>();
        translator.key = key;
        translator.textToInsert = new string[0];
        translator.textToReplace = new string[0];
        return text;
    }

    static Text Value(string name, Transform parent, string value)
    {
        Text text = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        text.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 100f);
        text.fontSize = 40;
        text.text = value;
        return text;
    }

    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>An object of its own holding one component, named after it.</summary>
    static T Component<T>(Transform parent) where T : Component
    {
        return Obj(typeof(T).Name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>Sets a serialized field that the class keeps private, as the scene's data does in Unity.</summary>
    static void Set(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }
}
