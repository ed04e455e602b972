// Stand-in for the Unity engine (UnityEngine): the one frame loop that Unity runs, with a simulated
// clock advanced by a fixed step each frame, and Time. Not a Unity type: the host and the tests drive it.
// Part of stubs/, see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Engine
    {
        public const float Step = 0.02f; // the clock itself adds 0.02 in double precision

        internal sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float due;
            internal float repeatRate;
        }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(float due, Action action)> scheduled = new List<(float, Action)>();
        static readonly List<(int frame, Action action)> framed = new List<(int, Action)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static double scaledClock;

        /// <summary>Whether a moment of the simulated clock has come (allowing for float rounding).</summary>
        internal static bool Reached(float due, float now) { return now >= due - 0.0001f; }
        internal static bool BuildingAsset;

        /// <summary>Set by Application.Quit; the host ends its loop.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Builds the scene of a level when SceneManager.LoadScene asks for it (set by the host).</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Starts the engine afresh: an empty scene, the clock at zero, the platform as given.</summary>
        public static void Boot(RuntimePlatform platform, bool isEditor, string persistentDataPath)
        {
            foreach (GameObject go in scene.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            scene.Clear();
            destroyQueue.Clear();
            scheduled.Clear();
            framed.Clear();
            started.Clear();
            invokes.Clear();
            Coroutine.running.Clear();
            Lifecycle.Reset();
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            scaledClock = 0;
            Time.timeScale = 1f;
            QuitRequested = false;
            Application.Boot(platform, isEditor, persistentDataPath);
            PlayerPrefs.Load();
            Input.Clear();
            AndroidJavaSide.Phone.InstalledPackages.Clear();
            StaticState.Restore();
            WWW.Clear();
        }

        internal static void Register(GameObject go) { if (!go.isAsset) scene.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

        internal static void Schedule(float due, Action action) { scheduled.Add((due, action)); }

        /// <summary>Runs an action in a coming frame (after its Update), whatever the time scale.</summary>
        internal static void AtFrame(int frame, Action action) { framed.Add((frame, action)); }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        internal static void RequestQuit()
        {
            if (QuitRequested) return;
            Broadcast("OnApplicationQuit", null);
            QuitRequested = true;
        }

        /// <summary>Runs frames for that much simulated time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Step));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Runs one frame in Unity's order.</summary>
        public static void Frame()
        {
            WWW.Pace();
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            scaledClock += 0.02 * Time.timeScale;
            Time.time = (float)scaledClock;
            Time.unscaledDeltaTime = Step;
            Time.unscaledTime = Time.realtimeSinceStartup = (float)(Time.frameCount * 0.02);
            Input.BeginFrame();

            foreach (MonoBehaviour mb in LiveBehaviours())
                if (!started.Contains(mb) && Lifecycle.IsAwake(mb) && mb.isActiveAndEnabled)
                {
                    started.Add(mb);
                    Messages.Call(mb, "Start");
                }
            Call("FixedUpdate");
            Coroutine.Resume(Coroutine.Phase.FixedUpdate);
            Physics.Simulate();
            Call("Update");
            Coroutine.Resume(Coroutine.Phase.Update);
            RunInvokes();
            foreach (var item in scheduled.Where(s => Reached(s.due, Time.time)).ToArray())
            {
                scheduled.Remove(item);
                item.action();
            }
            foreach (var item in framed.Where(f => f.frame <= Time.frameCount).ToArray())
            {
                framed.Remove(item);
                item.action();
            }
            Call("LateUpdate");
            Call("OnGUI");
            Coroutine.Resume(Coroutine.Phase.EndOfFrame);
            FlushDestroyed();
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) live.Add(mb);
            return live;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (started.Contains(mb) && mb.isActiveAndEnabled && !mb.destroyed) Messages.Call(mb, message);
        }

        /// <summary>Sends a message to every active behaviour, as Unity does with OnApplicationPause and the like.</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (Lifecycle.IsAwake(mb)) Messages.Call(mb, message, arg);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke invoke in invokes.Where(i => Reached(i.due, Time.time)).ToArray())
            {
                if (!invokes.Contains(invoke)) continue;
                if (invoke.repeatRate > 0f) invoke.due += invoke.repeatRate;
                else invokes.Remove(invoke);
                if (invoke.owner) Messages.Call(invoke.owner, invoke.methodName);
            }
        }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) Lifecycle.Destroyed(c);
                foreach (Component c in go.components) c.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                scene.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                Lifecycle.Destroyed(c);
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) started.Remove(mb);
            }
            obj.destroyed = true;
        }

        /// <summary>Unloads the scene's objects (all but those kept with DontDestroyOnLoad) and builds the named one.</summary>
        internal static void LoadScene(string name)
        {
            foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray()) DestroyNow(go);
            SceneBuilder?.Invoke(name);
        }
    }
}
