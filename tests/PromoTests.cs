// The maker's own promotion on the Android route: the cross-promo config, interstitial, banner and first-start
// ad (PWF/CP/AA provider, over the servers' stand-in), interactive icons at screen places and in the scene, the
// icon list and the icons banner, the bubbles, the texture caches, reward codes, the Valvitix prompt, the touch
// area and the ValvitixBanner test panel, as the promo part of the scene (host/GameScene.Promo.cs) calls them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidJavaSide;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests : GameTest
{
    readonly List<string> events = new List<string>();

    public PromoTests()
    {
        WaitForPluginManager();
        Engine.Run(1f);
        PluginManager.EndOfAdEvent += () => events.Add("end");
        PluginManager.AdFailEvent += () => events.Add("fail");
        PluginManager.DisableAllTouchesEvent += () => events.Add("touches off");
        PluginManager.EnableAllTouchesEvent += () => events.Add("touches on");
        PluginManager.InteractiveIconWasShownEvent += (x, y) => events.Add("shown " + x + " " + y);
        PluginManager.InteractiveIconWasHiddenEvent += (x, y) => events.Add("hidden " + x + " " + y);
    }

    static string Status { get { return GameObject.Find("PromoStatus").GetComponent<Text>().text; } }
    static Camera ValvitixCamera { get { return GameObject.Find("ValvitixCamera").GetComponent<Camera>(); } }
    static PMCrossPromoObject CrossPromo { get { return ValvitixCamera.GetComponentInChildren<PMCrossPromoObject>(true); } }
    static string Store(string app) { return "OpenURL market://details?id=com.example." + app; }

    void Restart()
    {
        PlayerPrefs.Save();
        Program.Boot(DataPath);
        WaitForPluginManager();
        Engine.Run(1f);
        PluginManager.EndOfAdEvent += () => events.Add("end");
        PluginManager.DisableAllTouchesEvent += () => events.Add("touches off");
        PluginManager.EnableAllTouchesEvent += () => events.Add("touches on");
    }

    List<string> Take()
    {
        List<string> taken = new List<string>(events);
        events.Clear();
        return taken;
    }

    [Fact]
    public void CrossPromoConfigGivesCampaignsTheCloseTextureAndItsEvents()
    {
        Assert.True(PMCrossPromoMechanism.IsAfterInitialization);
        Assert.Equal("cross-promo config override of PM_CP_DIMNESS", Status);
        Assert.Equal(64, CrossPromo.closeCollider.GetComponent<Renderer>().material.mainTexture.width);
        Assert.True(PMCrossPromoMechanism.Instance.IsCachedInterstital("DEFAULT"));
        Assert.False(PMCrossPromoMechanism.Instance.IsCachedInterstital("OTHER"));

        PMCrossPromoMechanism.Instance.CrossPromoInitSuccessEvent += () => events.Add("init");
        PMCrossPromoMechanism.Instance.CrossPromoAfterInitEvent += () => events.Add("after init");
        PMCrossPromoMechanism.Instance.RefreshConfig(GameScene.Server("/cp/crosspromo.json"));
        Assert.False(PMCrossPromoMechanism.IsAfterInitialization);
        Engine.Run(0.5f);
        Assert.Contains("init", events);
        Assert.Contains("after init", events);
        Assert.True(PMCrossPromoMechanism.IsAfterInitialization);
    }

    [Fact]
    public void CrossPromoInterstitialOpensTheStoreOrClosesByTheCrossOrBack()
    {
        string printed = Host("click CrossPromoAd\nwait 0.5");
        Assert.True(CrossPromo.gameObject.activeSelf);
        Assert.True(ValvitixCamera.enabled);
        Assert.Equal(ValvitixCamera.orthographicSize * 2f, CrossPromo.getItCollider.transform.localScale.y, 3);
        Assert.Equal(0.7f, CrossPromo.dimnessCollider.GetComponent<Renderer>().material.color.a, 3);
        printed = Host("tap 540 900\nwait 0.5");
        Assert.Contains(Store("linerunner"), printed);
        Assert.Equal(new[] { "touches off", "touches on", "end" }, Take());
        Assert.False(CrossPromo.gameObject.activeSelf);
        Assert.False(ValvitixCamera.enabled);

        printed = Host("click CrossPromoAd\nwait 0.5\ntap 984 1824\nwait 0.5");
        Assert.DoesNotContain("OpenURL", printed);
        Assert.Equal(new[] { "touches off", "touches on", "end" }, Take());

        Host("click CrossPromoAd\nwait 0.5\nkey Escape\nwait 0.5");
        Assert.Equal(new[] { "touches off", "touches on", "end" }, Take());
        Assert.False(CrossPromo.gameObject.activeSelf);
        Assert.False(ValvitixCamera.enabled);
    }

    [Fact]
    public void TheAppIsChosenByInstallStartDateFrequencyAndPriority()
    {
        // the ad cached at the start is shown; the next one is chosen without the installed app
        Phone.InstalledPackages.Add("com.example.linerunner");
        Host("click CrossPromoAd\nwait 0.5\ntap 984 1824\nwait 0.5");
        Take();
        Host("click CrossPromoAd\nwait 0.5");
        // the rect creative of the second app covers three quarters of the width: the dimness around it closes it
        Assert.Equal(ValvitixCamera.orthographicSize * 2f * ValvitixCamera.aspect * 0.75f, CrossPromo.getItCollider.transform.localScale.x, 3);
        string printed = Host("tap 540 100\nwait 0.5");
        Assert.DoesNotContain("OpenURL", printed);
        Assert.Equal(new[] { "touches off", "touches on", "end" }, Take());

        // shown once a day; the others are installed, not started yet, or not of the type shown
        Host("click CrossPromoAd\nwait 0.5");
        Assert.Equal(new[] { "touches off", "touches on", "fail" }, Take());
        Assert.False(CrossPromo.gameObject.activeSelf);
    }

    [Fact]
    public void WithoutTheConfigTheCrossPromoAdFails()
    {
        PlayerPrefs.SetString("PM_CP_CONF", GameScene.Server("/cp/missing.json"));
        Restart();
        PluginManager.AdFailEvent += () => events.Add("fail");
        Host("click CrossPromoAd\nwait 0.5");
        Assert.Equal(new[] { "touches off", "touches on", "fail" }, Take());
    }

    [Fact]
    public void CrossPromoBannerOpensTheStoreAndShowsAnotherApp()
    {
        Host("click CrossPromoBanner\nwait 0.5");
        Assert.True(CrossPromo.gameObject.activeSelf);
        Assert.Equal(0f, CrossPromo.closeCollider.transform.localScale.x);
        Assert.Contains(Store("linerunner"), Host("tap 540 40\nwait 0.5"));
        Assert.Contains(Store("rollingsky"), Host("tap 540 40\nwait 0.5"));
        Host("click HideBanner\nwait 0.5");
        Assert.False(CrossPromo.gameObject.activeSelf);
        Assert.False(ValvitixCamera.enabled);

        // when no next banner can be downloaded after a click, the one shown stays until it is hidden
        Program.Boot(DataPath + "-reload");
        WaitForPluginManager();
        Host("wait 1\nclick CrossPromoBanner\nwait 0.5");
        string[] banners = Directory.GetFiles(Path.Combine(Servers.LocalServer.DataFolder, "cp"), "*_b.png");
        foreach (string banner in banners) File.Move(banner, banner + ".gone");
        try { Host("tap 540 40\nwait 0.5"); }
        finally { foreach (string banner in banners) File.Move(banner + ".gone", banner); }
        Assert.True(CrossPromo.gameObject.activeSelf);
        Host("click HideBanner\nwait 0.5");
        Assert.False(CrossPromo.gameObject.activeSelf);
    }

    [Fact]
    public void FirstStartAdShowsOnceWithinItsGatesAndIsKeptForTheNextStart()
    {
        // asked once a start: switched off, then too early (the second start of three)
        PlayerPrefs.SetString("PM_CP_START_ON", "FALSE");
        Host("click FirstCrossPromo\nwait 0.5");
        PlayerPrefs.SetString("PM_CP_START_ON", "TRUE");
        Host("click FirstCrossPromo\nwait 0.5");
        Assert.Empty(Take());
        PlayerPrefs.SetInt("PM_CP_AFTER_WHICH_START", 3);
        Restart();
        Host("click FirstCrossPromo\nwait 0.5");
        Assert.Empty(Take());
        Restart();
        Host("click FirstCrossPromo\nwait 0.5");
        Assert.True(PMCrossPromoMechanism.FirstInterstitalOn);
        Assert.Equal(new[] { "touches off" }, Take());
        Host("tap 984 1824\nwait 0.5\nclick FirstCrossPromo\nwait 0.5");
        Assert.Equal(new[] { "touches on", "end" }, Take());
        Assert.True(PMNewResourceManager.IsReourceExist("PMCPFirst_com.example.linerunner"));

        // the next start shows the kept texture, here after a refreshed (not the initial) config
        Restart();
        List<string> loaded = new List<string>();
        PMNewResourceManager.ResourceLoadedEvent += (texture, tag) => loaded.Add(tag);
        Host("click RefreshCrossPromo");
        RunUntil(() => CrossPromo.gameObject.activeSelf);
        Assert.Contains("PMCPFirst_com.example.linerunner", loaded);
    }

    [Fact]
    public void IconsShowAtTheirPlacesOpenTheStoreRotateAndHide()
    {
        Host("click RegisterIcons\nwait 0.5");
        Assert.Equal(new[] { "shown 200 1700", "shown 880 1700" }, Take());
        Assert.Equal("icon shown at 880 1700", Status);

        string printed = Host("tap 200 1700\nwait 1");
        Assert.Contains(Store("linerunner"), printed);
        Assert.Equal(new[] { "hidden 200 1700", "shown 200 1700" }, Take());

        Engine.Run(10f); // the textures released before come back from their files
        Assert.Equal(new[] { "hidden 200 1700", "hidden 880 1700", "shown 200 1700", "shown 880 1700" }, Take());

        Host("click UnregisterIcon\nwait 1");
        Assert.Equal(new[] { "hidden 200 1700" }, Take());
        Host("click UnregisterIcons\nwait 1");
        Assert.Equal(new[] { "hidden 880 1700" }, Take());
        Host("click RegisterIcons\nwait 0.5");
        Assert.Equal(2, Take().Count);
    }

    [Fact]
    public void InstalledAppsGetNoIconAndTheLimitHoldsThePlaces()
    {
        Phone.InstalledPackages.Add("com.example.linerunner");
        for (int i = 0; i < 5; i++) PluginManager.RegisterInteractiveIconPlace(100 + 200 * i, 500, 180);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "shown 100 500" }, Take());
        PluginManager.UnregisterInteractiveIconPlace(100, 500, 0f);
        Engine.Run(0.5f);
        // the freed place goes to the next one; the fifth was never registered (limit of 4)
        Assert.Equal(new[] { "hidden 100 500", "shown 300 500" }, Take());
        PluginManager.UnregisterInteractiveIconPlace(300, 500, 0f);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "hidden 300 500", "shown 500 500" }, Take());
    }

    [Fact]
    public void SceneIconIsPressedReleasedAndClicked()
    {
        Host("click RegisterSceneIcon\nwait 0.5");
        Assert.Equal(new[] { "shown 0 0" }, Take());
        GameObject icon = GameObject.Find("SceneIcon");
        Assert.Equal(1f, icon.transform.localScale.x, 3);
        Host("send SceneIconButton OnMouseDown\nwait 0.2");
        Assert.Equal(0.9f, icon.transform.localScale.x, 3);
        Host("send SceneIconButton OnMouseUp\nwait 0.2");
        Assert.Equal(1f, icon.transform.localScale.x, 3);

        Assert.Contains(Store("linerunner"), Host("click SceneIconButton\nwait 1"));
        Assert.Equal(new[] { "hidden 0 0", "shown 0 0" }, Take());
        Host("click UnregisterSceneIcon\nwait 1");
        Assert.Equal(new[] { "hidden 0 0" }, Take());
    }

    [Fact]
    public void TheRemoteIconListIsKeptAndCountsTheAppsNotInstalled()
    {
        Host("click IconsCount");
        Assert.Equal("3 icon(s) available", Status);
        Phone.InstalledPackages.Add("com.example.rollingsky");
        Host("click IconsCount");
        Assert.Equal("2 icon(s) available", Status);
        Assert.Equal(0, PlayerPrefs.GetInt("PMMGB_com.example.linerunner", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("PMII_com.example.skyrun_V"));
        string kept = PlayerPrefs.GetString("PM_INTERACTIVE_ICONS_FILE");
        Assert.StartsWith("com.example.linerunner,", File.ReadAllText(kept));

        // the next start reads the kept list first, then the remote one again; a row's last field needs no comma after it
        string banner = GameScene.Server("/cp/rollingsky_b.png");
        File.WriteAllLines(kept, File.ReadAllLines(kept)[0..2].Append("com.example.rollingsky," + banner + "," + banner + ",2,b"));
        PlayerPrefs.Save();
        Program.Boot(DataPath);
        RunUntil(() => PluginManager.GetAvailableIconsCount() > 0);
        Assert.Equal(0, PlayerPrefs.GetInt("PMMGB_com.example.rollingsky", -1));
        Assert.Equal(2, PluginManager.GetAvailableIconsCount());
        RunUntil(() => PluginManager.GetAvailableIconsCount() == 3);
    }

    [Fact]
    public void IconsBannerFillsTheBottomWithIconsAndHides()
    {
        Host("click IconsBanner\nwait 0.5");
        Assert.Equal(new[] { "shown 164 94", "shown 352 94" }, Take());
        Host("click HideBanner\nwait 1");
        Assert.Equal(new[] { "hidden 164 94", "hidden 352 94" }, Take());
    }

    [Fact]
    public void BubblesShowGoAwayWhenTappedAndEndWhenTheScreenIsTapped()
    {
        List<string> finished = new List<string>();
        Object.FindObjectOfType<InteractiveAdsManager>().InteractiveAdWasFinishedEvent += name => finished.Add(name);
        GameObject dimness = ValvitixBanner.Instance.dimness;

        Host("click ShowBubbles\nwait 0.5");
        BubbleAd bubble = ValvitixBanner.Instance.GetComponentInChildren<BubbleAd>();
        Assert.Equal("linerunner", bubble.Tag);
        Assert.Equal(100, bubble.icon.GetComponent<Renderer>().material.mainTexture.width);
        Assert.True(dimness.activeSelf);
        // the second icon is not on the server: a default icon takes its place
        Assert.Equal(128, PMResourcesManager.GetResource(PMResourceType.bubbles, "rollingsky").width);

        // dragged, it follows the finger, and goes on when let go
        Vector3 at = ValvitixCamera.WorldToScreenPoint(bubble.transform.position);
        Host("drag " + (int)at.x + " " + (int)at.y + " 540 960");
        Vector3 dragged = ValvitixCamera.WorldToScreenPoint(bubble.transform.position);
        Assert.True(dragged.x > at.x + 5 && dragged.y < at.y - 5);
        Host("wait 0.5");
        at = ValvitixCamera.WorldToScreenPoint(bubble.transform.position);
        Assert.True(at.x > dragged.x && at.y < dragged.y);
        Host("tap " + (int)at.x + " " + (int)at.y + "\nwait 1");
        Assert.True(bubble == null);
        Assert.Empty(finished);

        Host("tap 540 300\nwait 0.5");
        Assert.Equal(new[] { "Bubbles" }, finished);
        Assert.False(dimness.activeSelf);

        Host("click ShowBubblesVariant\nwait 0.5");
        Assert.True(dimness.activeSelf);
        Host("click HideBubbles\nwait 1");
        Assert.False(dimness.activeSelf);
        Assert.Null(ValvitixBanner.Instance.GetComponentInChildren<BubbleAd>());
        // the bubbles switched the camera's object off: a cross-promo ad after them is seen and tapped
        Assert.Contains(Store("linerunner"), Host("click CrossPromoAd\nwait 0.5\ntap 540 900\nwait 0.5"));
    }

    [Fact]
    public void TheCornerBubbleStartsTheBubblesFromItsCorner()
    {
        // hidden by the game, it stays hidden when an ad gives the touches back
        BubbleStarter.HideStarter();
        PluginManager.ShowAdWithVariant("CB");
        Host("wait 0.5");
        Assert.Contains("touches on", events);
        Assert.Null(GameObject.Find("BubbleStarter"));
        BubbleStarter.ShowStarter();

        BubbleAd starter = GameObject.Find("BubbleStarter").GetComponentInChildren<BubbleAd>();
        Vector3 at = ValvitixCamera.WorldToScreenPoint(starter.transform.position);
        Assert.True(at.x > 900 && at.y < 200);
        Host("tap " + (int)at.x + " " + (int)at.y + "\nwait 0.5");
        Assert.False(GameObject.Find("BubbleStarter") != null);
        BubbleAd bubble = ValvitixBanner.Instance.GetComponentInChildren<BubbleAd>();
        Assert.Equal(at.x, ValvitixCamera.WorldToScreenPoint(bubble.transform.position).x, 0);
    }

    [Fact]
    public void WithoutBubblesTheStarterStaysOffWhenTouchesComeBack()
    {
        BootWithConfig(config => config.Replace("BUBBLES_SEQUENCE", "NO_BUBBLES"));
        Assert.DoesNotContain("Exception", Host("click CrossPromoAd\nwait 0.5\ntap 984 1824\nwait 0.5\ntap 100 100\nwait 0.5"));
        // nor does a texture loaded for another part
        PMResourcesManager.TryLoadResourceFromPath("default", "PluginManager/BubbleIcon/default_1");
    }

    [Fact]
    public void TextureCachesLoadFromUrlPathOrObjectAndKeepTheirIndex()
    {
        List<string> loaded = new List<string>(), failed = new List<string>();
        PMResourcesManager.PMResorcesLoadedEvent += (type, tag) => loaded.Add(tag);
        PMResourcesManager.FailToLoadUrlPMResourceEvent += (type, tag) => failed.Add(tag);
        PMResourcesManager.TryLoadResourceFromUrl("icon", GameScene.Server("/icons/rollingsky.png"));
        PMResourcesManager.TryLoadResourceFromUrl("none", GameScene.Server("/icons/none.png"));
        PMResourcesManager.TryLoadResourceFromPath("default", "PluginManager/BubbleIcon/default_1");
        Engine.Run(0.5f);
        Assert.Equal(new[] { "default", "icon" }, loaded.GetRange(0, 2).ToArray());
        Assert.Equal(new[] { "none" }, failed.ToArray());
        Assert.Equal(60, PMResourcesManager.GetResource("icon").width);
        Assert.Equal(128, PMResourcesManager.GetResource("default").width);

        loaded.Clear(); failed.Clear();
        PMNewResourceManager.ResourceLoadedEvent += (obj, tag) => loaded.Add(tag + " " + ((Texture2D)obj).width);
        PMNewResourceManager.FailToLoadResourceEvent += tag => failed.Add(tag);
        PMNewResourceManager.AddResourceFromUnity(PMNResourceType.texture, "unity", "InteractiveIcons/linerunner_hd");
        PMNewResourceManager.AddResourceFromInternet(PMNResourceType.texture, "web", GameScene.Server("/icons/linerunner.png"), false);
        PMNewResourceManager.AddResourceFromInternet(PMNResourceType.texture, "lost", GameScene.Server("/icons/lost.png"), false);
        PMNewResourceManager.AddResourceAsObject(PMNResourceType.texture, "made", new Texture2D(8, 8));
        foreach (string tag in new[] { "unity", "web", "lost", "made" }) PMNewResourceManager.LoadResource(tag);
        Engine.Run(1f);
        Assert.Contains("unity 256", loaded);
        Assert.Contains("web 60", loaded);
        Assert.Contains("made 8", loaded);
        Assert.Contains("lost", failed);
        Assert.True(PMNewResourceManager.IsResourceLoaded("web"));

        // the index keeps what was added, the downloads as files of their own
        string folder = Path.Combine(DataPath, "PMResources");
        string[] index = File.ReadAllLines(Path.Combine(folder, "resourcesInfo"));
        Assert.Equal("version 2", index[1]);
        Assert.Contains("web", index);
        Assert.True(File.Exists(Path.Combine(folder, "web")));
        // a resource in use stays; released by all its users, it can go
        PMNewResourceManager.DeleteResource("web");
        Assert.True(PMNewResourceManager.IsReourceExist("web"));
        PMNewResourceManager.ReleaseResource("web");
        Assert.False(PMNewResourceManager.IsResourceLoaded("web"));
        PMNewResourceManager.DeleteResource("web");
        Assert.False(PMNewResourceManager.IsReourceExist("web"));
        Assert.False(File.Exists(Path.Combine(folder, "web")));
    }

    [Fact]
    public void RewardCodesAreRedeemedAtTheRewardServer()
    {
        List<string> rewards = new List<string>();
        PluginManager.GetRewardSuccessEvent += (type, count) => rewards.Add(count + " " + type);
        PluginManager.FailToGetRewardEvent += code => rewards.Add(code);
        Host("click RedeemCode\nwait 0.5\ntype DANCE100\npress OK\nwait 0.5");
        Assert.Equal(new[] { "100 coins", "5 gems" }, rewards);

        rewards.Clear();
        string printed = Host("click RedeemCode\nwait 0.5\ntype NOPE\npress OK\nwait 0.5\nclick RedeemCode\nwait 0.5\ntype WELCOME\npress OK\nwait 0.5\nclick RedeemCode\nwait 0.5\npress NO\nwait 0.5");
        printed += Host("click RedeemCode\nwait 0.5\ntype DANCE100\npress OK\nwait 0.5");
        Assert.Equal(new[] { "WRONG_CODE", "CODE_USED", "CODE_USED" }, rewards);
        Assert.Contains("REDEEM ERROR: WRONG CODE, PLEASE TRY AGAIN", printed);
        Assert.Contains("REDEEM ERROR: This Code has already been Redeemed", printed);
    }

    [Fact]
    public void ValvitixPromptOpensTheStoreOfTheAppItShows()
    {
        string printed = Host("click ValvitixPrompt\nwait 0.5\npress Get it now!\nwait 0.5");
        Assert.Contains("Line Runner: Try our new game Line Runner! [No, thanks] [Get it now!]", printed);
        Assert.Contains(Store("linerunner"), printed);
        Assert.DoesNotContain("https://games.example", printed);
        // not asked for now: every second call (the variant's frequency)
        Host("click ValvitixPromptLater");
        Assert.Equal("prompt shown: False", Status);
        printed = Host("click ValvitixPromptLater\nwait 0.5\npress No, thanks\nwait 0.5");
        Assert.Equal("prompt shown: True", Status);
        Assert.Contains("Rolling Sky: Try our game Rolling Sky!", printed);
        Assert.DoesNotContain("market://", printed);
        Assert.DoesNotContain("end", events);
    }

    [Fact]
    public void TouchAreaAndTheValvitixBannerTestPanel()
    {
        Host("tap 900 300");
        Assert.NotEqual("touch area tapped", Status);
        Host("tap 100 1800");
        Assert.Equal("touch area tapped", Status);

        Host("click ValvitixFullScreen\nwait 0.5");
        Assert.True(CrossPromo.gameObject.activeSelf);
        Host("tap 984 1824\nwait 0.5\nclick ValvitixSmallBanner\nwait 0.5");
        Assert.Equal(0f, CrossPromo.closeCollider.transform.localScale.x);
        Host("click HideBanner\nwait 0.5");
        Assert.Contains("[Dialog] Line Runner", Host("click ValvitixShowPopUp\nwait 0.5\npress No, thanks"));
        Take();
        Host("click ShowSmallBannerWithSpecificPosition\nwait 0.5");
        Assert.Equal(new[] { "shown 125 1720", "shown 175 1720" }, Take());
        Host("click Sequence test (122333444455555)\nwait 0.5");
        Assert.True(CrossPromo.gameObject.activeSelf);
    }

}
