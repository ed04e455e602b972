using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds the camera that films the level (the holder follows the hero, the camera in it quakes).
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

    private Tweener quake;

    /// <summary>Shakes the camera about its place in the holder.</summary>
    public void AnimateQuake(float power, float duration)
    {
        if (quake != null)
        {
            quake.Kill(true);
        }
        quake = MainCamera.transform.DOShakePosition(duration, Vector3.one * power);
    }
}
