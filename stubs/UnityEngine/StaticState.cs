// Part of the stand-in for the Unity engine: a new start of the app is a new process. When the engine boots
// again in the same process (the tests do), the static fields of the game and of the SDK stand-ins go back to
// what they were when the app first started: values as first set, collections with their first contents,
// events with no subscribers. Only this app's own load context is touched (the tests run an Amazon build
// beside it). The engine's core (namespace UnityEngine itself) is reset by Boot, the servers' stand-in
// (Servers) keeps serving, and the phone (AndroidJavaSide.Phone) stays the same phone.
// Not a Unity type. Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;

namespace UnityEngine
{
    internal static class StaticState
    {
        sealed class Saved
        {
            internal FieldInfo field;
            internal object value;
            internal object[] contents;
        }

        static readonly List<Saved> saved = new List<Saved>();
        static readonly HashSet<Assembly> taken = new HashSet<Assembly>();
        static bool IsEngine(Type type) { return type.Namespace == "UnityEngine" || type.Namespace == "Servers" || type == typeof(AndroidJavaSide.Phone); }

        static bool IsAppAssembly(Assembly assembly)
        {
            string name = assembly.GetName().Name;
            return !assembly.IsDynamic && !name.StartsWith("System") && !name.StartsWith("Microsoft") && !name.StartsWith("xunit")
                && name != "netstandard" && name != "mscorlib" && !name.StartsWith("testhost") && !name.StartsWith("Newtonsoft") && !name.EndsWith("Tests");
        }

        internal static void Restore()
        {
            AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly);
            foreach (Assembly assembly in context.Assemblies.ToArray())
                if (IsAppAssembly(assembly))
                    foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                        try { context.LoadFromAssemblyName(reference); } catch (Exception) { }
            foreach (Assembly assembly in context.Assemblies.ToArray())
                if (IsAppAssembly(assembly) && taken.Add(assembly)) Take(assembly);
            foreach (Saved s in saved) Put(s);
        }

        static void Take(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type type in types)
            {
                if (type.ContainsGenericParameters || IsEngine(type)) continue;
                try { RuntimeHelpers.RunClassConstructor(type.TypeHandle); } catch (Exception) { continue; }
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsLiteral) continue;
                    object value = field.GetValue(null);
                    object[] contents = value is Array array ? array.Cast<object>().ToArray()
                        : value is IDictionary dictionary ? Entries(dictionary)
                        : value is ICollection collection ? collection.Cast<object>().ToArray()
                        : value != null && value.GetType().GetMethod("Clear", Type.EmptyTypes) != null && value is IEnumerable enumerable && !(value is string) ? enumerable.Cast<object>().ToArray()
                        : null;
                    if (field.IsInitOnly && contents == null) continue;
                    saved.Add(new Saved { field = field, value = value, contents = contents });
                }
            }
        }

        static object[] Entries(IDictionary dictionary)
        {
            List<object> entries = new List<object>();
            IDictionaryEnumerator e = dictionary.GetEnumerator();
            while (e.MoveNext()) entries.Add(e.Entry);
            return entries.ToArray();
        }

        static void Put(Saved s)
        {
            if (!s.field.IsInitOnly) s.field.SetValue(null, s.value);
            if (s.contents == null || s.value == null) return;
            if (s.value is Array array)
            {
                for (int i = 0; i < array.Length; i++) array.SetValue(s.contents[i], i);
                return;
            }
            s.value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(s.value, null);
            if (s.value is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in s.contents) dictionary.Add(entry.Key, entry.Value);
                return;
            }
            MethodInfo add = s.value.GetType().GetMethods().FirstOrDefault(m => (m.Name == "Add" || m.Name == "Enqueue" || m.Name == "Push") && m.GetParameters().Length == 1);
            if (add == null) return;
            foreach (object item in s.contents) add.Invoke(s.value, new[] { item });
        }
    }
}
