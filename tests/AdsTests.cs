// Ads on the Android route: interstitials, more games, banners, rewarded videos and offer walls, through the
// remote ad sequences, the providers created from the provider list, and the SDK stand-ins; the ads panel of
// host/GameScene.Ads.cs calls them as the game's screens do.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    readonly List<string> events = new List<string>();

    public AdsTests()
    {
        WaitForPluginManager();
        Engine.Run(0.5f);
        PluginManager.EndOfAdEvent += () => events.Add("end");
        PluginManager.AdFailEvent += () => events.Add("fail");
        PluginManager.InterstitialDisplayedEvent += tag => events.Add("shown " + tag);
        PluginManager.VideoDisplayedEvent += tag => events.Add("video of " + tag);
        PluginManager.VideoWatchedWithSuccessEvent += points => events.Add("video " + points);
        PluginManager.FailWhileWathchingVideoEvent += () => events.Add("video failed");
        PluginManager.VideoWatchingCancelledEvent += () => events.Add("video cancelled");
        PluginManager.DisableAllTouchesEvent += () => events.Add("touches off");
        PluginManager.EnableAllTouchesEvent += () => events.Add("touches on");
    }

    static string Status { get { return GameObject.Find("AdsStatus").GetComponent<Text>().text; } }

    List<string> Take()
    {
        List<string> taken = new List<string>(events);
        events.Clear();
        return taken;
    }

    [Fact]
    public void InterstitialsTakeTurnsInTheDefaultSequence()
    {
        Host("click CacheAds\nwait 0.5");
        Assert.True(PluginManager.IsAdCached("DEFAULT"));

        Host("click ShowAd\nwait 0.5");
        Assert.Equal(new[] { "shown AdMob", "end" }, Take());
        Assert.Equal("ad closed", Status);
        Host("click ShowAd\nwait 0.5");
        Assert.Equal(new[] { "touches off", "shown CB", "touches on", "end" }, Take());
        PluginManager.ShowAdWithVariant(AdVariant.DEFAULT);
        Host("wait 0.5");
        Assert.Equal(new[] { "shown FB", "end" }, Take());

        Host("click ShowCachedAd\nwait 0.5");
        Assert.Equal(new[] { "touches off", "shown CB", "touches on", "end" }, Take());

        // a location's first show asks for its ad, which the next show shows
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_ADS_SEQUENCE_LEVEL", ";CB(location=Level);" } });
        PluginManager.ShowAdWithVariant("LEVEL");
        Host("wait 0.5");
        PluginManager.ShowAdWithVariant("LEVEL");
        Host("wait 0.5");
        Assert.Equal(new[] { "fail", "touches off", "shown CB", "touches on", "end" }, Take());

        // switched off remotely, a cached ad is not shown either
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_ADS_SEQUENCE_DEFAULT", ";CB;" }, { "PM_INTERESTITIALS_ON", "FALSE" } });
        Host("click CacheAds\nwait 0.5\nclick ShowCachedAd\nwait 0.5");
        Assert.Empty(Take());
    }

    [Fact]
    public void BlockedAdsShowOnlyWhenAlwaysShownAndBuyingBlocksThemForGood()
    {
        PluginManager.BlockAllAds();
        PluginManager.ShowAdWithVariant("empty");
        Host("wait 0.5");
        Assert.Empty(Take());
        PluginManager.ShowAdWithVariant("empty", true);
        Host("wait 0.5");
        Assert.Equal(new[] { "end" }, Take());
        PluginManager.UnlockAllAds();
        PluginManager.ShowAdWithVariant("empty");
        Host("wait 0.5");
        Assert.Equal(new[] { "end" }, Take());

        PluginManager.BlockAdsAfterBuyingInapp();
        Program.Boot(DataPath);
        WaitForPluginManager();
        PluginManager.ShowAdWithVariant("empty");
        Host("wait 0.5");
        Assert.Empty(Take());
    }

    [Fact]
    public void AnAdOnScreenHoldsTheNextOnesBackAndSequencesKeepTheirLimits()
    {
        PluginManager.ShowAdWithVariant("rta");
        Host("wait 0.5");
        PluginManager.ShowAdWithVariant("empty");
        PluginManager.ShowVideoForCoin("default");
        Host("wait 0.5");
        Assert.Equal(new[] { "video failed" }, Take());
        Host("click Star5\nwait 0.5");
        Assert.Equal(new[] { "end" }, Take());

        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_ADS_SEQUENCE_ONCE", ";Empty(limit=1);" } });
        PluginManager.ShowAdWithVariant("once");
        Host("wait 0.5");
        PluginManager.ShowAdWithVariant("once");
        Host("wait 0.5");
        Assert.Equal(new[] { "end", "fail" }, Take());
    }

    [Fact]
    public void MoreGamesTakeTurnsBetweenTheOwnWindowChartboostAndEverbadge()
    {
        Object.FindObjectOfType<AndroidEverbadgeProvider>().EndOfMoreGamesEvent += () => events.Add("more games over");
        string printed = Host("click MoreGames\nwait 1");
        Assert.Contains("touches off", events);
        printed += Host("click Line Runner\nclick CLOSE\nwait 0.5");
        Assert.Contains("OpenURL market://details?id=com.example.linerunner", printed);
        Assert.Equal("ad closed", Status);
        Assert.Contains("[Chartboost] more apps shown", Host("click MoreGames\nwait 0.5"));
        Assert.Contains("OpenURL http://android.gamesandapps.com/dancingline", Host("click MoreGames\nwait 0.5"));
        Assert.Contains("more games over", events);
        // the own window's second turn: its icons are still loaded, and the ads after it still show
        Assert.Contains("OpenURL market://details?id=com.example.linerunner", Host("click MoreGames\nwait 1\nclick Line Runner\nclick CLOSE\nwait 0.5"));
        Assert.Contains("[AdMob] banner shown", Host("click ShowBanner\nwait 0.5"));
        Assert.Equal(4, Take().FindAll(e => e == "end").Count);

        // a more games window with no apps in the config leaves the rest of the config read
        BootWithConfig(config => System.Text.RegularExpressions.Regex.Replace(config, "<carousel>[\\s\\S]*</carousel>", ""));
    }

    [Fact]
    public void BannersShowHideAndComeBackAfterAnInterstitial()
    {
        string shown = Host("click ShowBanner\nwait 0.5");
        Assert.Contains("[AdMob] banner shown", shown);
        Assert.Contains("EventBuilder(\"PluginManager\", \"ShowBanner\")", shown);
        Assert.Contains("[AdMob] banner hidden", Host("click HideBanner\nwait 0.5"));
        Assert.Contains("[InMobi] banner shown", Host("click ShowBannerTop\nwait 0.5"));

        string printed = Host("click CacheAds\nwait 0.5\nclick ShowAd\nwait 0.5");
        Assert.Contains("[InMobi] banner hidden", printed);
        Assert.Contains("[InMobi] banner shown", printed.Substring(printed.IndexOf("[InMobi] banner hidden")));

        Assert.Contains("[InMobi] banner hidden", Host("click HideBanner\nwait 0.5"));

        // a banner hidden before it came leaves the next one, of a location, on screen
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_BANNERS_SEQUENCE_DEFAULT", ";AdMob;" }, { "PM_BANNERS_SEQUENCE_HOUSE", ";AdMob(location=house);" } });
        printed = Printed(() => { PluginManager.ShowBanner(BannerPosition.bottom_left); PluginManager.HideBanner(); PluginManager.ShowBannerWithVariant("HOUSE", BannerPosition.bottom_left); }) + Host("wait 1");
        Assert.DoesNotContain("banner hidden", printed.Substring(printed.IndexOf("/house")));
        PluginManager.BlockAllAds();
        Assert.DoesNotContain("banner shown", Host("click ShowBanner\nwait 0.5"));
    }

    [Fact]
    public void ABannerThatCantShowNowIsTriedAgainAfterTheRemoteTimeOnAPhoneWithDecimalCommas()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("nl-NL");
        try
        {
            PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_ADS_SEQUENCE_RTA", ";RTA;" }, { "PM_BANNERS_SEQUENCE_DEFAULT", ";AdMob;" }, { "PM_BANNER_TRY_AGAIN_TIME", "0.5" } });
            PluginManager.ShowAdWithVariant("rta");
            Host("wait 0.2\nclick ShowBanner\nwait 0.2\nclick Star5");
            Assert.Contains("[AdMob] banner shown", Host("wait 1"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ARewardedVideoEndsInOneResult()
    {
        Host("click VideoAvailable\nwait 0.5\nclick VideoAvailable");
        Assert.Equal("video available: True", Status);

        Host("click ShowVideo\nwait 0.5");
        Assert.Equal(new[] { "video 1" }, Take());

        PluginManager.BlockAllAds();
        PluginManager.ShowVideoForCoin("default");
        Host("wait 0.5");
        Assert.Equal(new[] { "video failed" }, Take());
        PluginManager.IsAnyVideoAdAvaileable("default");
        Host("wait 0.5");
        PluginManager.ShowVideoForCoin("default", true);
        Host("wait 0.5");
        Assert.Contains("video 1", Take());

        PluginManager.ShowVideoForCoin("NO_SUCH_VARIANT");
        Assert.Equal(new[] { "video failed" }, Take());

        // Vungle's points come from the remote settings
        PluginManager.RefreshConfig(new Dictionary<string, string> { { "PM_VIDEOS_SEQUENCE_DEFAULT", ";VU;" }, { "AL_POINTS_FOR_VIDEO", "3" } });
        PluginManager.ShowVideoForCoin("default", true);
        Host("wait 0.5");
        Assert.Equal(new[] { "video 3" }, Take());
    }

    [Fact]
    public void OfferWallsShowAndTellThePoints()
    {
        Assert.Contains("[Tapjoy] offerwall_unit shown", Host("click OfferWall\nwait 0.5"));
        Assert.Equal("offer wall closed, 0 point(s) earned", Status);
        Host("click OfferWallPoints\nwait 0.5");
        Assert.Equal("0 offer wall point(s)", Status);
        PluginManager.GetOfferWallPoints("NOPE");
        Assert.Equal("no offer wall points", Status);

        PluginManager.RefreshConfig(new Dictionary<string, string>());
        PluginManager.ShowOfferWall("default");
        Assert.Equal("no offer wall", Status);
    }

    [Theory]
    [InlineData("ADMOB")] [InlineData("DFP")] [InlineData("IM")] [InlineData("LB")] [InlineData("MM")] [InlineData("NX")]
    [InlineData("CB")] [InlineData("FB")] [InlineData("TJ")] [InlineData("AL")] [InlineData("AB")] [InlineData("EMPTY")]
    public void EveryInterstitialProviderShowsAnAdOfItsSequence(string variant)
    {
        PluginManager.CacheAdWithVariant(variant);
        Host("wait 0.5");
        PluginManager.ShowAdWithVariant(variant);
        Host("wait 6");
        Assert.Equal("end", Take().FindLast(e => e == "end" || e == "fail"));
    }

    [Theory]
    [InlineData("LP", "Get it now!", "OpenURL https://games.example/linerunner")]
    [InlineData("RTA", "Star5", "OpenURL market://details?id=com.example.dancingline")]
    public void InterstitialsThePlayerAnswersEndWithTheAnswer(string variant, string answer, string opens)
    {
        PluginManager.ShowAdWithVariant(variant);
        Host("wait 0.5");
        Assert.Empty(Take());
        string printed = Host((variant == "RTA" ? "click " : "press ") + answer + "\nwait 0.5");
        Assert.Contains(opens, printed);
        Assert.Equal(new[] { "end" }, Take());
    }

    [Theory]
    [InlineData("ADMOB")] [InlineData("DFP")] [InlineData("FL")] [InlineData("IM")] [InlineData("LB")] [InlineData("VU")] [InlineData("NX")]
    [InlineData("NX2")] [InlineData("CB")] [InlineData("CPCB")] [InlineData("FB")] [InlineData("MB")] [InlineData("TJ")] [InlineData("AL")]
    public void EveryVideoProviderPaysOneReward(string variant)
    {
        PluginManager.IsAnyVideoAdAvaileable(variant.ToLower());
        Host("wait 0.5");
        PluginManager.ShowVideoForCoin(variant.ToLower());
        Host("wait 3");
        Assert.Single(Take().FindAll(e => e.StartsWith("video ") && !e.StartsWith("video of")));
    }

    [Fact]
    public void ASequenceNamingDfpAndNotAdMobServesThroughAdMob()
    {
        BootWithConfig(config => config.Replace(";AdMob;", ";DFP;"));
        Assert.Contains("[AdMob] interstitial shown (/0000000/dfp_interstitial)", Host("click CacheAds\nwait 0.5\nclick ShowAd\nwait 0.5"));
    }

    [Theory]
    [InlineData("ADMOB", "[AdMob] banner shown")] [InlineData("DFP", "[AdMob] banner shown")] [InlineData("IM", "[InMobi] banner shown")]
    [InlineData("MM", "[MdotM] banner shown")] [InlineData("FB", "[FAN] banner shown")] [InlineData("AL", "[AppLovin] banner shown")]
    [InlineData("EMPTY", "")]
    public void EveryBannerProviderShowsItsBanner(string variant, string printed)
    {
        Assert.Contains(printed, Printed(() => PluginManager.ShowBannerWithVariant(variant, BannerPosition.bottom_left)) + Host("wait 1"));
        Assert.True(GameObject.Find("PMBannersMechanism").GetComponent<PMBannersMechanism>().IsBannerShowed);
    }

    [Fact]
    public void AFailingBannerIsBannedAfterItsTries()
    {
        PMAdSemafor semafor = new PMAdSemafor("BANNER");
        semafor.BanAd("AdMob");
        Assert.False(semafor.IsAdBanned("AdMob"));
        Assert.True(semafor.IsAdBanned("AdMob"));
        Engine.Run(4f);
        Assert.False(semafor.IsAdBanned("AdMob"));
        semafor.UnBanAd("AdMob");
        Assert.False(semafor.IsAdBanned("AdMob"));
    }
}
