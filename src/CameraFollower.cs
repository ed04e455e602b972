using Levels.Level_TheLine;
using UnityEngine;

/// <summary>
/// Keeps its object (the camera's holder) at an offset from the hero, catching up smoothly.
/// </summary>
public class CameraFollower : MonoBehaviour
{
    private static CameraFollower instance;

    public static CameraFollower Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraFollower>();
            }
            return instance;
        }
    }

    public Vector3 offset;
    public float speed = 5f;

    void LateUpdate()
    {
        if (GameCharacter.Instance != null)
        {
            Vector3 target = GameCharacter.Instance.HeroObject.transform.position + offset;
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * speed);
        }
    }
}
