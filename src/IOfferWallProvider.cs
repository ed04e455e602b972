/*
 * Offer wall contract. ShowOfferWall and GetOfferWallPoints return void, so their outcomes reach
 * callers only through the four events.
 */
using UnityEngine;

public interface IOfferWallProvider {

	event AdActionInt EndOfOfferWallEvent;
	event AdAction FailWhileOfferWallEvent;

	event AdAction<int, string> GetOfferWallPointsEvent;
	event AdAction FailToGetOfferWallPointsEvent;

	void ShowOfferWall ();
	void GetOfferWallPoints ();
}
