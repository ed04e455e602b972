/// <summary>
/// Lets a video provider report whether every placement has been cached.
/// </summary>
public interface IManyPlacementsVideo {

	bool AreAllPlacementCached ();

}
