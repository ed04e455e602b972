using UnityEngine;

/// <summary>
/// Ios on pause calbacking.
/// </summary>
public class IOSPauseCollector : MonoBehaviour {

    public event AdAction PMMakePauseEvent;

    /// <summary>
    /// Collects the pause.
    /// </summary>
    public void CollectPause()
    {
        // Raises the pause event only when something has subscribed; otherwise the call does
        // nothing.
        if (PMMakePauseEvent != null)
            PMMakePauseEvent();
    }

}
