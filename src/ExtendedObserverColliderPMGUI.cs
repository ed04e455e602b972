/// <summary>
/// An <see cref="ObserverColliderPMGUI"/> that interactive icons may carry instead of the plain one.
/// </summary>
public class ExtendedObserverColliderPMGUI : ObserverColliderPMGUI
{
}
