using UnityEngine;

namespace Effects
{
    /// <summary>
    /// The puff of dust where the hero lands on the ground.
    /// </summary>
    public class DustEffects : MonoBehaviour
    {
        private static DustEffects instance;

        public static DustEffects INSTANCE
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<DustEffects>();
                }
                return instance;
            }
        }

        public ParticleSystem groundHit;

        public void ShowGroundHit(Vector3 position)
        {
            groundHit.transform.position = position;
            groundHit.Play();
        }
    }
}
