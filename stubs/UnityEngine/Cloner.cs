// Stand-in for the Unity engine (UnityEngine): what Instantiate does, a deep copy of a GameObject tree with
// its components and their serialized field values, references inside the tree re-pointed to the copy.
// Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = Engine.BuildingAsset;
            Engine.BuildingAsset = true;
            GameObject copy = CopyTree(source, map);
            Engine.BuildingAsset = wasBuilding;
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);

            if (parent != null) copy.transform.SetParentRaw(parent);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (parent != null && worldSpace && !position.HasValue)
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            Publish(copy);
            if (copy.activeInHierarchy) Lifecycle.Activate(copy);
            return map[original];
        }

        static void Publish(GameObject go)
        {
            go.isAsset = false;
            Engine.Register(go);
            foreach (Transform child in go.transform.children) Publish(child.gameObject);
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveRaw(source.activeSelf);
            map[source] = copy;
            if (source.transform is RectTransform) copy.AddComponent(typeof(RectTransform));
            Transform t = copy.transform;
            t.CopyFrom(source.transform);
            map[source.transform] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = copy.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).SetEnabledRaw(b.enabled);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParentRaw(t);
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != null && !stopAt.Contains(type); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine ? field.IsPublic && !field.IsInitOnly : IsSerialized(field)) field.SetValue(to, CopyValue(field.GetValue(from), field.FieldType, map));
                if (!engine || !(from is Component)) continue;
                // The engine's components keep what Unity serializes in public properties.
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (property.CanRead && property.CanWrite && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
                        property.SetValue(to, CopyValue(property.GetValue(from), property.PropertyType, map));
            }
            if (from is Object && !(from is Component)) CopyEngineFields(from, to);
        }

        static readonly HashSet<Type> stopAt = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };

        // Engine asset types (Material, Texture2D, ...) keep their state in plain fields of the stand-in.
        static void CopyEngineFields(object from, object to)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (type.Assembly == typeof(Object).Assembly && !field.IsInitOnly)
                    {
                        object value = field.GetValue(from);
                        if (value is ICloneable cloneable && !(value is string)) value = cloneable.Clone();
                        field.SetValue(to, value);
                    }
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (typeof(Delegate).IsAssignableFrom(field.FieldType)) return false;
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializable(field.FieldType);
        }

        static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray) return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            if (type.IsValueType) return type.Assembly == typeof(Object).Assembly || type.IsDefined(typeof(SerializableAttribute), false);
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !typeof(IEnumerable).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : value;
            if (value is string || type.IsPrimitive || type.IsEnum) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), array.GetType().GetElementType(), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                Type element = value.GetType().GetGenericArguments()[0];
                foreach (object item in list) copy.Add(CopyValue(item, element, map));
                return copy;
            }
            if (value is UnityEventBase events)
            {
                UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(value.GetType(), true);
                foreach (PersistentCall call in events.persistentCalls)
                    copy.persistentCalls.Add(new PersistentCall { target = call.target != null && map.TryGetValue(call.target, out Object target) ? target : call.target, methodName = call.methodName, argument = call.argument });
                return copy;
            }
            if (value.GetType().Assembly == typeof(Object).Assembly) return value;
            object result = value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, result, map);
            return result;
        }
    }
}
