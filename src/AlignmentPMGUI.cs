/// <summary>
/// Axis along which a PMGUI list is laid out; the value is the index of the axis in a vector.
/// </summary>
public enum AlignmentPMGUI
{
	Horizontal = 0,
	Vertical = 1
}
