using UnityEngine;

namespace LineCustomization
{
    /// <summary>
    /// Turns a skin's head smoothly to the way that its hero faces; DiffAngle is how far it still has to turn
    /// (signed, in degrees), which the skins lean by.
    /// </summary>
    public class DirectRotateHead : MonoBehaviour
    {
        public float rotSpeed = 10f;

        private float angle;

        public float DiffAngle { get; private set; }

        private float TargetAngle
        {
            get { return transform.parent != null ? transform.parent.eulerAngles.y : angle; }
        }

        void OnEnable()
        {
            angle = TargetAngle;
            DiffAngle = 0f;
        }

        void LateUpdate()
        {
            float target = TargetAngle;
            angle = Mathf.LerpAngle(angle, target, Time.deltaTime * rotSpeed);
            DiffAngle = Mathf.DeltaAngle(angle, target);
            transform.rotation = Quaternion.Euler(0f, angle, 0f);
        }
    }
}
