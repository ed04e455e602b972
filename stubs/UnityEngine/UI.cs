// Stand-in for the Unity engine (UnityEngine.UI): the UI components and fonts, values held, nothing drawn. Part of stubs/, see README.md.
using System;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }

    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public class Font : Object
    {
        public Font() { }
    }

    // A group's alpha, interactable and blocksRaycasts apply to its children too, up to a group that ignores its parents.
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        static readonly Regex richTextTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>");

        string textValue = "";

        public virtual string text { get { return textValue; } set { textValue = value ?? ""; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow { get; set; } = VerticalWrapMode.Truncate;
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;

        // The width of the longest line, each character half the font size wide; rich text tags take no room.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in Lines()) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }

        // One font size times the line spacing per line; with Wrap a line longer than the rect's width takes several.
        public virtual float preferredHeight
        {
            get
            {
                float width = transform is RectTransform rt ? rt.rect.width : 0f;
                int lines = 0;
                foreach (string line in Lines())
                {
                    float lineWidth = line.Length * fontSize * 0.5f;
                    lines += horizontalOverflow == HorizontalWrapMode.Wrap && width > 0f && lineWidth > width ? (int)Math.Ceiling(lineWidth / width) : 1;
                }
                return lines * fontSize * lineSpacing;
            }
        }

        string[] Lines()
        {
            string shown = supportRichText ? richTextTag.Replace(textValue, "") : textValue;
            return shown.Length == 0 ? new string[0] : shown.Split('\n');
        }
    }

    public class Image : MaskableGraphic
    {
        float fillAmountValue = 1f;

        public float fillAmount { get { return fillAmountValue; } set { fillAmountValue = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        // Not interactable when switched off, or when a CanvasGroup above it says so.
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable) return false;
                    if (group.ignoreParentGroups) return true;
                }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        string textValue = "";

        public string text { get { return textValue; } set { textValue = value ?? ""; } }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        public virtual bool ignoreLayout { get; set; }
    }
}
