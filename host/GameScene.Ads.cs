// The game's ads, as its screens call them: one button a PluginManager ad call; the label AdsStatus tells what
// the ads answered last (see `show`). Click a button by its name, e.g. `click ShowAd`; a more-games window's
// buttons are clicked by their labels (`click CLOSE`).
//   interstitials  ShowAd CacheAds ShowCachedAd BlockAds UnlockAds
//   more games     MoreGames
//   banners        ShowBanner ShowBannerTop HideBanner
//   videos         VideoAvailable ShowVideo
//   offer walls    OfferWall OfferWallPoints
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
    static Text adsStatus;

    static partial void BuildAds()
    {
        Transform panel = new GameObject("AdsPanel").transform;
        adsStatus = new GameObject("AdsStatus", typeof(Text)).GetComponent<Text>();
        adsStatus.transform.SetParent(panel);

        Service(panel, "ShowAd", () => PluginManager.ShowAdIfPossible());
        Service(panel, "CacheAds", () => PluginManager.CacheAdWithVariant("DEFAULT"));
        Service(panel, "ShowCachedAd", () => PluginManager.ShowCachedAdWithVariant("DEFAULT"));
        Service(panel, "BlockAds", PluginManager.BlockAllAds);
        Service(panel, "UnlockAds", PluginManager.UnlockAllAds);
        Service(panel, "MoreGames", PluginManager.ShowMoreGames);
        Service(panel, "ShowBanner", () => PluginManager.ShowBanner());
        Service(panel, "ShowBannerTop", () => PluginManager.ShowBannerWithVariant("IM", BannerPosition.up_center));
        Service(panel, "HideBanner", PluginManager.HideBanner);
        Service(panel, "VideoAvailable", () => AdsStatus("video available: " + PluginManager.IsAnyVideoAdAvaileable("default")));
        Service(panel, "ShowVideo", () => PluginManager.ShowVideoForCoin("default"));
        Service(panel, "OfferWall", () => PluginManager.ShowOfferWall("default"));
        Service(panel, "OfferWallPoints", () => PluginManager.GetOfferWallPoints("default"));

        PluginManager.EndOfAdEvent += () => AdsStatus("ad closed");
        PluginManager.AdFailEvent += () => AdsStatus("no ad");
        PluginManager.InterstitialDisplayedEvent += tag => AdsStatus("interstitial of " + tag);
        PluginManager.VideoWatchedWithSuccessEvent += points => AdsStatus("video watched, " + points + " point(s)");
        PluginManager.FailWhileWathchingVideoEvent += () => AdsStatus("no video");
        PluginManager.VideoWatchingCancelledEvent += () => AdsStatus("video cancelled");
        PluginManager.EarnPointsByOfferWallEvent += points => AdsStatus("offer wall closed, " + points + " point(s) earned");
        PluginManager.FailWhileShowingOfferWallEvent += () => AdsStatus("no offer wall");
        PluginManager.GetAllOfferWallPointsEvent += points => AdsStatus(points + " offer wall point(s)");
        PluginManager.FailToGetOfferWallPointsEvent += () => AdsStatus("no offer wall points");
    }

    static void AdsStatus(string text)
    {
        adsStatus.text = text;
    }
}
