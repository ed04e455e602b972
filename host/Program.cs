// The example that does Unity's part: boots the engine stand-in as an Android phone, builds the game's
// scene in code, runs the frame loop and turns the commands read from standard input into input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Device;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = Environment.GetEnvironmentVariable("DANCING_LINE_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DancingLine");
        Boot(dataPath);
        Run(Console.In, Console.Out);
        return 0;
    }

    /// <summary>Boots the engine as an Android phone and builds the game's scene.</summary>
    public static void Boot(string persistentDataPath)
    {
        Engine.Boot(RuntimePlatform.Android, false, persistentDataPath);
        Engine.SceneBuilder = name => GameScene.Build();
        GameScene.Build();
    }

    /// <summary>Reads commands, one a line, until quit or the end of the input.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (!Execute(line.Trim(), output)) break;
        }
    }

    /// <summary>A drag moves the finger in this many steps, one a frame.</summary>
    const int DragSteps = 10;

    /// <summary>Carries out one command; false when it asks to quit.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        if (line.Length == 0 || line.StartsWith("#")) return true;
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "click":
                GameObject target = FindActive(rest);
                if (target != null && !Click(target)) output.WriteLine(rest + " takes no click");
                if (target == null) GUI.Click(rest);
                Engine.Frame();
                if (target == null && !GUI.EndClick()) output.WriteLine("no active object or button named " + rest);
                break;
            case "tap":
                string[] xy = rest.Split(' ');
                Input.Tap(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                Engine.Frame();
                Engine.Frame();
                break;
            case "drag":
                float[] d = rest.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Vector2 from = new Vector2(d[0], d[1]), to = new Vector2(d[2], d[3]);
                Input.QueueTouch(TouchPhase.Began, from);
                for (int i = 1; i <= DragSteps; i++) Input.QueueTouch(TouchPhase.Moved, from + (to - from) * ((float)i / DragSteps));
                Input.QueueTouch(TouchPhase.Ended, to);
                for (int i = 0; i < DragSteps + 2; i++) Engine.Frame();
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                Engine.Frame();
                Engine.Frame();
                break;
            case "pause":
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Frame();
                break;
            case "send":
                string[] send = rest.Split(new[] { ' ' }, 3);
                GameObject receiver = send.Length >= 2 ? GameObject.Find(send[0]) : null;
                if (receiver == null) output.WriteLine("no object named " + send[0] + " to send to");
                else receiver.SendMessage(send[1], Argument(receiver, send[1], send.Length > 2 ? send[2] : ""), SendMessageOptions.DontRequireReceiver);
                Engine.Frame();
                break;
            case "press":
                if (!NativeDialog.Press(rest)) output.WriteLine("no dialog with a button " + rest);
                Engine.Frame();
                break;
            case "type":
                if (!NativeDialog.Type(rest)) output.WriteLine("no dialog field to type into");
                break;
            case "show":
                Show(output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0] + " (wait, click, tap, drag, key, pause, resume, send, press, type, show, quit)");
                break;
        }
        return true;
    }

    /// <summary>The argument of `send`, as the receiving method takes it: text, or a number, true/false or an enum's name
    /// (else the text itself, which the engine fails to pass on and logs, as Unity does); none when not given.</summary>
    static object Argument(GameObject receiver, string methodName, string text)
    {
        if (text.Length == 0) return null;
        foreach (MonoBehaviour behaviour in receiver.GetComponents<MonoBehaviour>())
        {
            System.Reflection.MethodInfo method = behaviour.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 1);
            if (method == null) continue;
            Type type = method.GetParameters()[0].ParameterType;
            object value;
            if (type.IsEnum && Enum.TryParse(type, text, true, out value)) return value;
            try { if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture); }
            catch (FormatException) { }
            catch (OverflowException) { }
        }
        return text;
    }

    static GameObject FindActive(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    /// <summary>A click: its UI handlers (Button.onClick, pointer handlers), else OnMouseDown/Up/UpAsButton.</summary>
    public static bool Click(GameObject target)
    {
        if (UIInput.Click(target)) return true;
        MonoBehaviour[] behaviours = target.GetComponents<MonoBehaviour>();
        string[] messages = { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" };
        bool any = behaviours.Any(b => messages.Any(m => b.GetType().GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null));
        foreach (string message in messages) target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        return any;
    }

    /// <summary>Whether a canvas group above the object has faded it out (alpha 0), up to a group that ignores its parents.</summary>
    static bool FadedOut(Transform t)
    {
        for (; t != null; t = t.parent)
            foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
            {
                if (group.enabled && group.alpha <= 0f) return true;
                if (group.ignoreParentGroups) return false;
            }
        return false;
    }

    /// <summary>The stand-in's screen: the active objects that hold a text or an image, not faded out.</summary>
    public static void Show(TextWriter output)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            GameObject go = t.gameObject;
            if (FadedOut(t)) continue;
            Text text = go.GetComponent<Text>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            Image image = go.GetComponent<Image>();
            RawImage raw = go.GetComponent<RawImage>();
            if (text != null && text.enabled) output.WriteLine(go.name + ": \"" + text.text + "\"");
            else if (mesh != null) output.WriteLine(go.name + ": \"" + mesh.text + "\"");
            else if (image != null && image.enabled) output.WriteLine(go.name + ": [image]");
            else if (raw != null && raw.enabled) output.WriteLine(go.name + ": [picture" + (raw.texture != null ? " " + raw.texture.width + "x" + raw.texture.height : "") + "]");
        }
    }
}
