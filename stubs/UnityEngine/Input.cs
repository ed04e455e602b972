// Stand-in for the Unity engine (UnityEngine): Input, fed by the host (touches, mouse, keys, acceleration).
// As on a phone, a touch also moves mouse button 0. Part of stubs/, see README.md.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Queue<(TouchPhase phase, Vector2 position)> pendingTouches = new Queue<(TouchPhase, Vector2)>();
        static readonly Queue<KeyCode> pendingKeys = new Queue<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }

        /// <summary>Queues one touch step for a coming frame (one step a frame, in order).</summary>
        public static void QueueTouch(TouchPhase phase, Vector2 position) { pendingTouches.Enqueue((phase, position)); }

        /// <summary>A tap: the finger goes down on the next frame and up on the frame after it.</summary>
        public static void Tap(Vector2 position)
        {
            QueueTouch(TouchPhase.Began, position);
            QueueTouch(TouchPhase.Ended, position);
        }

        /// <summary>A key press: down on the next frame, up on the frame after it.</summary>
        public static void PressKey(KeyCode key) { pendingKeys.Enqueue(key); }

        internal static void Clear()
        {
            pendingTouches.Clear();
            pendingKeys.Clear();
            down.Clear();
            held.Clear();
            up.Clear();
            current = new Touch[0];
        }

        internal static void BeginFrame()
        {
            foreach (KeyCode k in held) if (k != KeyCode.Mouse0) up.Add(k);
            held.RemoveWhere(k => k != KeyCode.Mouse0);
            if (pendingKeys.Count > 0)
            {
                KeyCode key = pendingKeys.Dequeue();
                down.Add(key);
                held.Add(key);
            }
            if (pendingTouches.Count > 0)
            {
                var step = pendingTouches.Dequeue();
                current = new[] { new Touch { fingerId = 0, position = step.position, phase = step.phase } };
                mousePosition = new Vector3(step.position.x, step.position.y, 0f);
                if (step.phase == TouchPhase.Began) { down.Add(KeyCode.Mouse0); held.Add(KeyCode.Mouse0); }
                else if (step.phase == TouchPhase.Ended || step.phase == TouchPhase.Canceled) { up.Add(KeyCode.Mouse0); held.Remove(KeyCode.Mouse0); }
                else held.Add(KeyCode.Mouse0);
            }
            Physics.MouseEvents();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            if (current.Length > 0 && (current[0].phase == TouchPhase.Ended || current[0].phase == TouchPhase.Canceled)) current = new Touch[0];
            else if (current.Length > 0 && pendingTouches.Count == 0 && current[0].phase != TouchPhase.Stationary)
            {
                Touch t = current[0];
                t.phase = TouchPhase.Stationary;
                current = new[] { t };
            }
        }

        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
    }
}
