using UnityEngine;
using UnityEngine.Events;

namespace LineCustomization
{
    /// <summary>
    /// The skin that a hero wears on its head: it tells the skin's parts (their controllers, wired to these events)
    /// what happens to the hero.
    /// </summary>
    public class CustomizedHead : MonoBehaviour
    {
        public UnityEvent OnStarted = new UnityEvent();
        public UnityEvent OnStopped = new UnityEvent();
        public UnityEvent OnKilled = new UnityEvent();
        public UnityEvent OnCleared = new UnityEvent();
        public UnityEvent OnDirectionChanged = new UnityEvent();
        public UnityEvent OnBackgroundEnter = new UnityEvent();
        public UnityEvent OnBackgroundExit = new UnityEvent();

        public void Started()
        {
            OnStarted.Invoke();
        }

        public void Stopped()
        {
            OnStopped.Invoke();
        }

        public void Killed()
        {
            OnKilled.Invoke();
        }

        /// <summary>Puts the skin back as it was before the run.</summary>
        public void Clear()
        {
            OnCleared.Invoke();
        }

        public void DirectionChanged()
        {
            OnDirectionChanged.Invoke();
        }

        public void BackgroundEnter()
        {
            OnBackgroundEnter.Invoke();
        }

        public void BackgroundExit()
        {
            OnBackgroundExit.Invoke();
        }
    }
}
