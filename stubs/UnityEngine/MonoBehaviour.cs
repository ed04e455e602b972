// Stand-in for the Unity engine (UnityEngine): MonoBehaviour with coroutines and Invoke, and the
// reflection-found messages (Awake, OnEnable, Start, ...). Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value != null);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            if (!gameObject.activeInHierarchy) return StartCoroutine(routine);
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { Coroutine.Stop(this, c => true); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, methodName = methodName, due = Time.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.methodName == methodName); }
    }

    // Finds and calls the Unity messages of a behaviour by name, private ones included.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>The method a message calls: of two overloads, the one with a parameter when the message has an argument.</summary>
        internal static MethodInfo Find(Type type, string name, bool withArgument = false)
        {
            if (cache.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).OrderBy(m => m.GetParameters().Length == 1 != withArgument))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
            cache[(type, name, withArgument)] = found;
            return found;
        }

        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name, arg != null);
            if (m == null) return false;
            ParameterInfo[] parameters = m.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { arg ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
            try
            {
                object result = m.Invoke(mb, args);
                if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) Coroutine.Start(mb, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": " + e.Message);
            }
            return true;
        }
    }

    // Unity's order of the lifecycle messages: Awake and OnEnable when a component comes alive on an
    // active object, OnDisable when it goes inactive, OnDestroy when it is destroyed after being awake.
    internal static class Lifecycle
    {
        static readonly HashSet<Component> awake = new HashSet<Component>();

        internal static bool IsAwake(Component c) { return awake.Contains(c); }

        internal static void Reset() { awake.Clear(); }

        internal static void Awaken(Component c)
        {
            if (awake.Contains(c) || c.destroyed) return;
            awake.Add(c);
            if (!(c is MonoBehaviour mb)) return;
            Messages.Call(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Enable(mb);
        }

        internal static void Enable(Behaviour b)
        {
            if (b is MonoBehaviour mb) Messages.Call(mb, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (b is MonoBehaviour mb) Messages.Call(mb, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!awake.Contains(c)) Awaken(c);
                else if (c is Behaviour b && b.enabled) Enable(b);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enabled && awake.Contains(c)) Disable(b);
                if (c is MonoBehaviour mb) Coroutine.Stop(mb, r => true);
            }
        }

        internal static void Destroyed(Component c)
        {
            if (c is Behaviour b && b.enabled && awake.Contains(c) && c.gameObject.activeInHierarchy) Disable(b);
            if (c is MonoBehaviour mb)
            {
                if (awake.Contains(c)) Messages.Call(mb, "OnDestroy");
                Coroutine.Stop(mb, r => true);
                Engine.invokes.RemoveAll(i => i.owner == (object)mb);
            }
            awake.Remove(c);
        }
    }
}
