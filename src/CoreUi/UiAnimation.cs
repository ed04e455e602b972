using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace CoreUi
{
    /// <summary>
    /// A panel that shows and hides by fading its canvas group; hidden, it is inactive. Unless startShown or shown
    /// before, it hides (without its events) when it starts, once everything in it has woken up. OnShow comes
    /// when it starts to show, OnHide when it starts to hide, OnHideEnd once hidden.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class UiAnimation : MonoBehaviour
    {
        public float duration = 0.3f;
        public bool startShown;

        public UnityEvent OnShow = new UnityEvent();
        public UnityEvent OnHide = new UnityEvent();
        public UnityEvent OnHideEnd = new UnityEvent();

        private Tween fade;

        public bool IsShown { get; private set; }

        private CanvasGroup Group
        {
            get { return GetComponent<CanvasGroup>(); }
        }

        protected virtual void Awake()
        {
            if (startShown)
            {
                IsShown = true;
            }
        }

        private void Start()
        {
            if (!IsShown)
            {
                Group.alpha = 0f;
                gameObject.SetActive(false);
            }
        }

        public void Show()
        {
            StartShowing();
            fade = Group.DOFade(1f, duration);
        }

        public void ShowNow()
        {
            StartShowing();
            Group.alpha = 1f;
        }

        public void Hide()
        {
            Hide(0f);
        }

        public void Hide(float delay)
        {
            if (!StartHiding())
            {
                return;
            }
            fade = Group.DOFade(0f, duration).SetDelay(delay).OnComplete(Hidden);
        }

        public void HideNow()
        {
            if (!StartHiding())
            {
                return;
            }
            Group.alpha = 0f;
            Hidden();
        }

        private void StartShowing()
        {
            fade.Kill();
            IsShown = true;
            gameObject.SetActive(true);
            OnShow.Invoke();
        }

        private bool StartHiding()
        {
            if (!IsShown)
            {
                return false;
            }
            fade.Kill();
            IsShown = false;
            OnHide.Invoke();
            return true;
        }

        private void Hidden()
        {
            gameObject.SetActive(false);
            OnHideEnd.Invoke();
        }
    }
}
