using UnityEngine;

/// <summary>
/// Holds the camera that films the level.
/// </summary>
public class CameraHolder : MonoBehaviour
{
    private static CameraHolder instance;

    public static CameraHolder INSTANCE
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraHolder>();
            }
            return instance;
        }
    }

    public Camera MainCamera;
}
