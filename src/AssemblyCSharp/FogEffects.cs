using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The level's fog.
    /// </summary>
    public class FogEffects : MonoBehaviour
    {
        private static FogEffects instance;

        public static FogEffects INSTANCE
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<FogEffects>();
                }
                return instance;
            }
        }

        /// <summary>The distance from the camera where the fog hides everything.</summary>
        public float fogEnd
        {
            get { return RenderSettings.fogEndDistance; }
            set { RenderSettings.fogEndDistance = value; }
        }
    }
}
