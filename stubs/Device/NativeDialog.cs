// Stand-in for the phone's native dialogs and prompts (shown by the Android Java side and the SDKs):
// a dialog prints its title, text and buttons and waits for the host's `press BUTTON` / `type TEXT`.
// Not a Unity type. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;

namespace Device
{
    public static class NativeDialog
    {
        sealed class Open
        {
            internal string title;
            internal string[] buttons;
            internal int fields;
            internal readonly List<string> typed = new List<string>();
            internal Action<string, string[]> answer;
        }

        static readonly List<Open> open = new List<Open>();

        /// <summary>Shows a dialog; answer gets the pressed button and what was typed into its fields.</summary>
        public static void Show(string title, string message, string[] buttons, int fields, Action<string, string[]> answer)
        {
            open.Add(new Open { title = title, buttons = buttons, fields = fields, answer = answer });
            Console.WriteLine("[Dialog] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]" + (fields > 0 ? " (" + fields + " field(s) to type)" : ""));
        }

        /// <summary>Types the next field of the newest dialog.</summary>
        public static bool Type(string text)
        {
            if (open.Count == 0 || open[open.Count - 1].typed.Count >= open[open.Count - 1].fields) return false;
            open[open.Count - 1].typed.Add(text);
            return true;
        }

        /// <summary>Presses a button of the newest dialog and closes it.</summary>
        public static bool Press(string button)
        {
            if (open.Count == 0) return false;
            Open dialog = open[open.Count - 1];
            string pressed = Array.Find(dialog.buttons, b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
            if (pressed == null) return false;
            open.Remove(dialog);
            while (dialog.typed.Count < dialog.fields) dialog.typed.Add("");
            Console.WriteLine("[Dialog] " + dialog.title + ": pressed " + pressed);
            dialog.answer(pressed, dialog.typed.ToArray());
            return true;
        }
    }
}
