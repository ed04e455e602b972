using UnityEngine;

/// <summary>
/// Starts and stops the particle systems under it.
/// </summary>
public class ParticlesController : MonoBehaviour
{
    public void PlayParticles()
    {
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
        {
            particles.Play();
        }
    }

    public void StopParticles(bool clear)
    {
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
        {
            particles.Stop();
            if (clear)
            {
                particles.Clear();
            }
        }
    }
}
