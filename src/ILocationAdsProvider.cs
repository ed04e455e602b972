using UnityEngine;

public interface ILocationAdsProvider {

	bool ShowAdWithLocation (string location);
	bool ShowMoreGamesWithLocation (string location);
}
