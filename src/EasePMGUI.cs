/// <summary>
/// Easing charts used by the PMGUI animations, see <see cref="EquationsPMGUI"/>.
/// </summary>
public enum EasePMGUI
{
	Linear,
	EaseOutExpo
}
