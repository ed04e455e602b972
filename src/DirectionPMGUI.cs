/// <summary>
/// Order in which a PMGUI list places its elements along its axis; the value is the sign of the placement.
/// </summary>
public enum DirectionPMGUI
{
	Forward = 1,
	Backward = -1
}
