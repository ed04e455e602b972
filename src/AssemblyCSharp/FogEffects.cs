using DG.Tweening;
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

        private Tween startTween;
        private Tween endTween;

        /// <summary>Moves the fog's start and end distances to new ones (and gives it a colour, if one is given).</summary>
        public void AnimateFog(float startDistance, float endDistance, Color? color, float duration, Ease ease, float delay)
        {
            if (startTween != null)
            {
                startTween.Kill();
                endTween.Kill();
            }
            if (color.HasValue)
            {
                RenderSettings.fogColor = color.Value;
            }
            startTween = DOTween.To(() => RenderSettings.fogStartDistance, x => RenderSettings.fogStartDistance = x, startDistance, duration).SetEase(ease).SetDelay(delay);
            endTween = DOTween.To(() => RenderSettings.fogEndDistance, x => RenderSettings.fogEndDistance = x, endDistance, duration).SetEase(ease).SetDelay(delay);
        }

        /// <summary>The distance from the camera where the fog hides everything.</summary>
        public float fogEnd
        {
            get { return RenderSettings.fogEndDistance; }
            set { RenderSettings.fogEndDistance = value; }
        }
    }
}
