using UnityEngine;

public interface IAdsProvider : IProvider {

	event AdAction AdFailEvent;
	event AdAction EndOfAdEvent;
	event AdAction EndOfMoreGamesEvent;

	bool IsAdShowed { get; }

	bool ShowAd ();
	bool ShowMoreGames ();
}
