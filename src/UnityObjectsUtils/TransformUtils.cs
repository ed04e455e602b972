using UnityEngine;

namespace UnityObjectsUtils
{
    /// <summary>
    /// Keeps a transform's place (parent, local position, rotation and scale) to put it back later.
    /// </summary>
    public static class TransformUtils
    {
        public class TransformCopy
        {
            public Transform parent;
            public Vector3 localPosition;
            public Quaternion localRotation;
            public Vector3 localScale;
        }

        public static TransformCopy Copy(Transform transform)
        {
            TransformCopy copy = new TransformCopy();
            copy.parent = transform.parent;
            copy.localPosition = transform.localPosition;
            copy.localRotation = transform.localRotation;
            copy.localScale = transform.localScale;
            return copy;
        }

        public static void CopyTo(TransformCopy copy, Transform transform)
        {
            transform.parent = copy.parent;
            transform.localPosition = copy.localPosition;
            transform.localRotation = copy.localRotation;
            transform.localScale = copy.localScale;
        }
    }
}
