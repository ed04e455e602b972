/*
 * Banner, ad and more-games calls that each take a float percentage and return a bool.
 */
using UnityEngine;

public interface IPercentageAds  {

	bool ShowPercentageBanner (float percentage, BannerPosition bannerPosition);
	bool ShowPercentageAd (float percentage);
	bool ShowPercentageMoreGames (float percentage);
}
