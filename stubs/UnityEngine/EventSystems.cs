// Stand-in for the Unity engine (UnityEngine.EventSystems): EventSystem, pointer events and UIInput.Click. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    // The enabled event systems; the first one is current, as in Unity.
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => !s || !s.gameObject);
                return systems.Count > 0 ? systems[0] : null;
            }
            set
            {
                if (!systems.Remove(value)) return;
                systems.Insert(0, value);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!systems.Contains(this)) systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    /// <summary>What the host uses to tap the UI.</summary>
    public static class UIInput
    {
        /// <summary>
        /// Taps a UI object: if it is active, can be hit (an enabled Graphic of it that is a raycast target, if it
        /// has Graphics, and no CanvasGroup above it blocking raycasts) and its Selectables are interactable, sends
        /// it pointer enter, down, up and click, in that order, as Unity does; a Button does onClick on the click.
        /// Only enabled behaviours receive them. True when anything received the click.
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy || !CanBeHit(go)) return false;
            foreach (Selectable selectable in go.GetComponents<Selectable>())
                if (selectable.enabled && !selectable.IsInteractable()) return false;

            PointerEventData data = new PointerEventData(EventSystem.current);
            bool received = false;
            received |= Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
            received |= Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            received |= Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            received |= Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return received;
        }

        static bool CanBeHit(GameObject go)
        {
            Graphic[] graphics = go.GetComponents<Graphic>();
            if (graphics.Length > 0 && !Array.Exists(graphics, g => g.isActiveAndEnabled && g.raycastTarget)) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts) return false;
                    if (group.ignoreParentGroups) return true;
                }
            return true;
        }

        // Like Unity's ExecuteEvents.Execute: every enabled handler on the object, an exception logged and passed.
        static bool Send<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
        {
            bool received = false;
            foreach (T handler in go.GetComponents<T>())
            {
                Component c = (Component)(object)handler;
                if (!c || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                received = true;
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return received;
        }
    }
}
