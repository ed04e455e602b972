// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, meshes, TextMesh, Light and the fog of RenderSettings as plain objects holding their values; nothing is drawn. Part of stubs/, see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material sharedMaterialValue;
        bool materialIsInstance;

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return sharedMaterialValue; }
            set
            {
                sharedMaterialValue = value;
                materialIsInstance = false;
            }
        }

        /// <summary>This renderer's own copy of its material, made on first access as Unity does.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterialValue != null && !materialIsInstance)
                {
                    string sourceName = sharedMaterialValue.name;
                    sharedMaterialValue = new Material(sharedMaterialValue);
                    sharedMaterialValue.name = sourceName + " (Instance)";
                    materialIsInstance = true;
                }
                return sharedMaterialValue;
            }
        }

        /// <summary>World axis-aligned box around the MeshFilter's mesh bounds, or around a unit cube, placed by the transform.</summary>
        public Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                Bounds local = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
                Bounds world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
                Vector3 e = local.extents;
                for (int i = 0; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader() { }

        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader shader) || !shader)
            {
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        // Property values by name; cloneable so that an Instantiate'd material gets its own values.
        sealed class Properties<T> : Dictionary<string, T>, ICloneable
        {
            internal Properties() { }
            internal Properties(Properties<T> source) : base(source) { }
            public object Clone() { return new Properties<T>(this); }
        }

        Properties<Color> colors = new Properties<Color>();
        Properties<Vector4> vectors = new Properties<Vector4>();
        Properties<Texture> textures = new Properties<Texture>();
        Properties<Vector2> textureOffsets = new Properties<Vector2>();

        public Shader shader;

        Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            colors = new Properties<Color>(source.colors);
            vectors = new Properties<Vector4>(source.vectors);
            textures = new Properties<Texture>(source.textures);
            textureOffsets = new Properties<Vector2>(source.textureOffsets);
        }

        public Color color
        {
            get { return colors.TryGetValue("_Color", out Color c) ? c : Color.clear; }
            set { colors["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get { return textures.TryGetValue("_MainTex", out Texture t) ? t : null; }
            set { textures["_MainTex"] = value; }
        }

        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero; }

        public void SetTextureOffset(string name, Vector2 value) { textureOffsets[name] = value; }
        public Vector2 GetTextureOffset(string name) { return textureOffsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Mesh : Object
    {
        Vector3[] verticesValue = new Vector3[0];
        Vector2[] uvValue = new Vector2[0];
        Vector2[] uv2Value = new Vector2[0];
        int[] trianglesValue = new int[0];

        public Bounds bounds { get; set; }

        public Vector3[] vertices
        {
            get { return (Vector3[])verticesValue.Clone(); }
            set { verticesValue = (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])uvValue.Clone(); }
            set { uvValue = (Vector2[])value.Clone(); }
        }

        public Vector2[] uv2
        {
            get { return (Vector2[])uv2Value.Clone(); }
            set { uv2Value = (Vector2[])value.Clone(); }
        }

        /// <summary>Assigning the triangles recalculates the bounds, as in Unity.</summary>
        public int[] triangles
        {
            get { return (int[])trianglesValue.Clone(); }
            set
            {
                trianglesValue = (int[])value.Clone();
                RecalculateBounds();
            }
        }

        public void RecalculateBounds()
        {
            if (verticesValue.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Bounds b = new Bounds(verticesValue[0], Vector3.zero);
            foreach (Vector3 v in verticesValue) b.Encapsulate(v);
            bounds = b;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh { set { sharedMesh = value; } }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
        public Font font;
    }

    // The scene's render settings; only the fog's distances and colour are kept.
    public static class RenderSettings
    {
        public static float fogStartDistance { get; set; } = 0f;
        public static float fogEndDistance { get; set; } = 300f;
        public static Color fogColor { get; set; } = Color.gray;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
