using Levels;
using UnityEngine;

/// <summary>
/// A camera that rides a BezierPath by the focused level's clock while the level plays, looking at its target;
/// camLookAtForceObject, when set, takes the target's place and the camera turns to it at camLookAtForceObjectSpeed.
/// </summary>
public class BezierCamera : MonoBehaviour
{
    public BezierPath path;
    public Transform lookAt;
    public float lookAtSpeed = 1f;

    public Transform camLookAtForceObject;
    public float camLookAtForceObjectSpeed = 1f;

    void LateUpdate()
    {
        LevelBase level = LevelsButtonsController.Instance.CurrentFocusedLevel;
        if (path != null && level != null && level.IsPlaying)
        {
            transform.position = path.GetPositionByTime(level.CurrentTime, null);
        }

        Transform target = camLookAtForceObject != null ? camLookAtForceObject : lookAt;
        if (target != null)
        {
            Quaternion rotation = transform.rotation;
            transform.LookAt(target);
            float speed = camLookAtForceObject != null ? camLookAtForceObjectSpeed : lookAtSpeed;
            transform.rotation = Quaternion.Lerp(rotation, transform.rotation, Time.deltaTime * speed);
        }
    }
}
