// Stand-in for the Unity engine (UnityEngine): Resources.Load from the Resources folder copied next to the
// build output (src/Resources): text -> TextAsset, png/jpg -> Texture2D, .prefab -> GameObject built from
// the prefab's JSON description (see README.md). Part of stubs/, see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out Object asset) || !asset)
            {
                asset = Read(path);
                if (asset == null) return null;
                loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in loaded.Where(p => p.Value == assetToUnload).ToArray()) loaded.Remove(pair.Key);
        }

        static Object Read(string path)
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).OrderBy(f => f).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            if (file == null) return null;
            Object asset;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                    Texture2D texture = new Texture2D(2, 2);
                    texture.LoadImage(File.ReadAllBytes(file));
                    asset = texture;
                    break;
                case ".prefab":
                    asset = Prefab.Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
                    break;
                default:
                    asset = new TextAsset(File.ReadAllBytes(file));
                    break;
            }
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    // Builds a prefab asset (not in the scene, never awake) from its JSON description:
    // { "name", "active", "tag", "layer", "position", "rotation" (euler), "scale",
    //   "components": [ { "type": "TypeName", "fields": { "field": value } } ], "children": [ ... ] }
    // A value that refers to an object of the same tree is { "ref": "Child/Path" } (the root is ""),
    // with "component": "TypeName" for one of its components; { "resource": "path" } loads an asset;
    // a material is { "shader": "Name", "color": [r, g, b, a] }.
    internal static class Prefab
    {
        internal static GameObject Build(JsonElement root)
        {
            bool wasBuilding = Engine.BuildingAsset;
            Engine.BuildingAsset = true;
            try
            {
                List<(object target, JsonElement fields)> pending = new List<(object, JsonElement)>();
                GameObject go = BuildObject(root, pending);
                foreach (var (target, fields) in pending) SetFields(target, fields, go);
                return go;
            }
            finally
            {
                Engine.BuildingAsset = wasBuilding;
            }
        }

        static GameObject BuildObject(JsonElement e, List<(object, JsonElement)> pending)
        {
            GameObject go = new GameObject(Str(e, "name") ?? "GameObject");
            if (e.TryGetProperty("active", out JsonElement active)) go.SetActiveRaw(active.GetBoolean());
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(layer.GetString()) : layer.GetInt32();
            if (e.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component component = go.AddComponent(type);
                    if (c.TryGetProperty("enabled", out JsonElement enabled) && component is Behaviour b) b.SetEnabledRaw(enabled.GetBoolean());
                    if (c.TryGetProperty("fields", out JsonElement fields)) pending.Add((component, fields));
                }
            if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out JsonElement r)) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(r, typeof(Vector3), null));
            if (e.TryGetProperty("scale", out JsonElement s)) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), null);
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) BuildObject(child, pending).transform.SetParentRaw(go.transform);
            return go;
        }

        static string Str(JsonElement e, string name) { return e.TryGetProperty(name, out JsonElement v) ? v.GetString() : null; }

        internal static Type FindType(string name)
        {
            foreach (Assembly assembly in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Prefab).Assembly).Assemblies)
            {
                Type type = assembly.GetType(name) ?? assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (type != null) return type;
            }
            throw new ArgumentException("Prefab names an unknown component type " + name);
        }

        static void SetFields(object target, JsonElement fields, GameObject root)
        {
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                FieldInfo field = FindField(target.GetType(), property.Name);
                if (field != null) { field.SetValue(target, Convert(property.Value, field.FieldType, root)); continue; }
                PropertyInfo prop = target.GetType().GetProperty(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (prop == null) throw new ArgumentException("Prefab sets an unknown member " + target.GetType().Name + "." + property.Name);
                prop.SetValue(target, Convert(property.Value, prop.PropertyType, root));
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static object Convert(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
            if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
            if (type == typeof(LayerMask)) return (LayerMask)v.GetInt32();
            if (v.ValueKind == JsonValueKind.Array && (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Quaternion) || type == typeof(Rect)))
            {
                float[] f = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                float At(int i, float d) { return i < f.Length ? f[i] : d; }
                if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
                if (type == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
                if (type == typeof(Color)) return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
                if (type == typeof(Rect)) return new Rect(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
                return Quaternion.Euler(At(0, 0), At(1, 0), At(2, 0));
            }
            if (type.IsArray)
            {
                JsonElement[] items = v.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], type.GetElementType(), root), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], root));
                return list;
            }
            if (type == typeof(Material) && v.TryGetProperty("shader", out JsonElement shader))
            {
                Material material = new Material(Shader.Find(shader.GetString()));
                if (v.TryGetProperty("color", out JsonElement color)) material.color = (Color)Convert(color, typeof(Color), root);
                return material;
            }
            if (typeof(Object).IsAssignableFrom(type) || type.IsInterface)
            {
                if (v.TryGetProperty("resource", out JsonElement resource)) return Resources.Load(resource.GetString(), type);
                string path = v.GetProperty("ref").GetString();
                Transform t = path == "" ? root.transform : root.transform.Find(path);
                if (t == null) throw new ArgumentException("Prefab refers to a missing object " + path);
                string component = Str(v, "component");
                if (component != null) return t.gameObject.GetComponent(FindType(component));
                if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
                return t.gameObject.GetComponent(type);
            }
            object value = Activator.CreateInstance(type, true);
            SetFields(value, v, root);
            return value;
        }
    }
}
