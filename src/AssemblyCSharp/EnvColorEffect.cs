using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// The colours of the level's world: the colour set in use.
    /// </summary>
    public class EnvColorEffect : MonoBehaviour
    {
        private static EnvColorEffect instance;

        public static EnvColorEffect INSTANCE
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<EnvColorEffect>();
                }
                return instance;
            }
        }

        public ColorSetEditor CurrentColorSet;
    }
}
