// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI (GUI, GUILayout, GUISkin, and GUIUtility's
// clipboard, the phone's, which keeps its text for the whole process); nothing is drawn;
// a button is clicked when the host clicks its label (GUI.Click), in the next OnGUI that draws it. Part of stubs/, see README.md.
namespace UnityEngine
{
    public class GUISkin : ScriptableObject { }

    public static class GUI
    {
        static GUISkin skinValue;
        static GUISkin defaultSkin;

        /// <summary>The skin set, else the built-in one (setting null goes back to it).</summary>
        public static GUISkin skin
        {
            get
            {
                if (skinValue != null) return skinValue;
                if (defaultSkin == null) defaultSkin = ScriptableObject.CreateInstance<GUISkin>();
                return defaultSkin;
            }
            set { skinValue = value; }
        }

        static string pendingClick;
        static bool clickTaken;

        /// <summary>Clicks the button with that label the next time OnGUI draws it (the host's `click LABEL`).</summary>
        public static void Click(string label)
        {
            pendingClick = label;
            clickTaken = false;
        }

        /// <summary>Whether the last click reached a button; the click is dropped after one frame.</summary>
        public static bool EndClick()
        {
            bool taken = clickTaken;
            pendingClick = null;
            clickTaken = false;
            return taken;
        }

        internal static bool Clicked(string label)
        {
            if (pendingClick == null || pendingClick != label) return false;
            pendingClick = null;
            clickTaken = true;
            return true;
        }

        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return Clicked(text); }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static string TextField(string text, params GUILayoutOption[] options) { return text; }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }
}
