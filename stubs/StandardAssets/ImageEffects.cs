// Stand-in for Unity Standard Assets' image effects: camera components that would blur the picture; nothing is rendered. Part of stubs/, see README.md.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>Depth of field on a camera; only its enabled state is kept.</summary>
    public class DepthOfField : MonoBehaviour
    {
    }

    /// <summary>Tilt-shift blur on a camera; only its enabled state is kept.</summary>
    public class TiltShift : MonoBehaviour
    {
    }
}
