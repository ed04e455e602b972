using UnityEngine;

public interface IBannerProvider {

	event AdAction BannerHideEvent;
	event AdAction BannerIsNotShownEvent;
	event AdActionString ClickOnBannerEvent;

	bool IsBannerShowed { get; }
	bool IsBannerEnable { get; set; }

	bool ShowBanner (BannerPosition bannerPosition);
	bool HideBanner ();
}
