using UnityEngine;

public interface ILocationBannersProvider {

	bool ShowBannerWithLocation (string location, BannerPosition bannerPosition);
}
