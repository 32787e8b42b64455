// Stand-in for Unity: Material, Shader and MaterialPropertyBlock, holding their property values and keywords.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        internal static readonly PropertyBag globals = new PropertyBag();

        internal Shader()
        {
        }

        /// <summary>A shader of that name (shaders are blanks here).</summary>
        public static Shader Find(string name) => new Shader { name = name };

        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id))
                {
                    id = ids.Count + 1;
                    ids[name] = id;
                }
                return id;
            }
        }

        /// <summary>
        /// This is always true here. Unity reports whether the shader can run on the current
        /// graphics device.
        /// </summary>
        public bool isSupported => true;
        public static void SetGlobalFloat(string name, float value) => globals.Set(name, value);
        public static void SetGlobalFloat(int nameID, float value) => globals.Set(NameOf(nameID), value);
        public static void SetGlobalVector(string name, Vector4 value) => globals.Set(name, value);
        public static void SetGlobalVector(int nameID, Vector4 value) => globals.Set(NameOf(nameID), value);
        public static void SetGlobalMatrix(string name, Matrix4x4 value) => globals.Set(name, value);
        public static void SetGlobalMatrix(int nameID, Matrix4x4 value) => globals.Set(NameOf(nameID), value);
        public static void SetGlobalMatrixArray(string name, Matrix4x4[] values) => globals.Set(name, values);
        public static void SetGlobalMatrixArray(int nameID, Matrix4x4[] values) => globals.Set(NameOf(nameID), values);
        public static void SetGlobalMatrixArray(int nameID, List<Matrix4x4> values) => globals.Set(NameOf(nameID), values.ToArray());
        public static void SetGlobalTexture(string name, Texture value) => globals.Set(name, value);
        public static void SetGlobalTexture(int nameID, Texture value) => globals.Set(NameOf(nameID), value);
        public static void EnableKeyword(string keyword) => globals.keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => globals.keywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => globals.keywords.Contains(keyword);

        internal static string NameOf(int id)
        {
            lock (ids)
                foreach (var kv in ids)
                    if (kv.Value == id)
                        return kv.Key;
            return "#" + id;
        }
    }

    /// <summary>Named shader values (floats, colours, vectors, textures) and keywords.</summary>
    internal sealed class PropertyBag
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public readonly HashSet<string> keywords = new HashSet<string>();

        public void Set(string name, object value) => values[name] = value;

        public T Get<T>(string name, T fallback) => values.TryGetValue(name, out var v) && v is T t ? t : fallback;

        public void CopyFrom(PropertyBag other)
        {
            values.Clear();
            foreach (var kv in other.values)
                values[kv.Key] = kv.Value;
            keywords.Clear();
            keywords.UnionWith(other.keywords);
        }
    }

    public class Material : Object
    {
        internal readonly PropertyBag properties = new PropertyBag();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            properties.CopyFrom(source.properties);
            renderQueue = source.renderQueue;
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public bool enableInstancing { get; set; }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        /// <summary>
        /// Both overloads answer true for any name or id. Unity answers false when the material's
        /// shader has no such property.
        /// </summary>
        public bool HasProperty(string name) => true;
        public bool HasProperty(int nameID) => true;

        public void SetFloat(string name, float value) => properties.Set(name, value);
        public void SetFloat(int nameID, float value) => SetFloat(Shader.NameOf(nameID), value);
        public float GetFloat(string name) => properties.Get(name, 0f);
        public float GetFloat(int nameID) => GetFloat(Shader.NameOf(nameID));
        public void SetInt(string name, int value) => properties.Set(name, (float)value);
        public void SetInt(int nameID, int value) => SetInt(Shader.NameOf(nameID), value);
        public int GetInt(string name) => (int)properties.Get(name, 0f);
        public void SetColor(string name, Color value) => properties.Set(name, value);
        public void SetColor(int nameID, Color value) => SetColor(Shader.NameOf(nameID), value);
        public Color GetColor(string name) => properties.Get(name, Color.white);
        public Color GetColor(int nameID) => GetColor(Shader.NameOf(nameID));
        public void SetVector(string name, Vector4 value) => properties.Set(name, value);
        public void SetVector(int nameID, Vector4 value) => SetVector(Shader.NameOf(nameID), value);
        public Vector4 GetVector(string name) => properties.Get(name, Vector4.zero);
        public Vector4 GetVector(int nameID) => GetVector(Shader.NameOf(nameID));
        public void SetTexture(string name, Texture value) => properties.Set(name, value);
        public void SetTexture(int nameID, Texture value) => SetTexture(Shader.NameOf(nameID), value);
        public Texture GetTexture(string name) => properties.Get<Texture>(name, null);
        public Texture GetTexture(int nameID) => GetTexture(Shader.NameOf(nameID));

        /// <summary>
        /// Scale and offset are stored under their own keys, which no getter here reads. Unity
        /// packs both into the texture's "_ST" vector property, which GetVector can read back.
        /// </summary>
        public void SetTextureScale(string name, Vector2 value) => properties.Set(name + "_ST.scale", value);
        public void SetTextureOffset(string name, Vector2 value) => properties.Set(name + "_ST.offset", value);
        public void SetBuffer(int nameID, ComputeBuffer value) => properties.Set(Shader.NameOf(nameID), value);

        public void EnableKeyword(string keyword) => properties.keywords.Add(keyword);
        public void DisableKeyword(string keyword) => properties.keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => properties.keywords.Contains(keyword);

        public string[] shaderKeywords
        {
            get => new List<string>(properties.keywords).ToArray();
            set
            {
                properties.keywords.Clear();
                if (value != null)
                    properties.keywords.UnionWith(value);
            }
        }

    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly PropertyBag properties = new PropertyBag();

        public bool isEmpty => properties.values.Count == 0;

        public void Clear() => properties.values.Clear();

        public void SetFloat(string name, float value) => properties.Set(name, value);
        public void SetFloat(int nameID, float value) => SetFloat(Shader.NameOf(nameID), value);
        public float GetFloat(string name) => properties.Get(name, 0f);
        public float GetFloat(int nameID) => GetFloat(Shader.NameOf(nameID));
        public void SetColor(string name, Color value) => properties.Set(name, value);
        public void SetColor(int nameID, Color value) => SetColor(Shader.NameOf(nameID), value);
        public Color GetColor(string name) => properties.Get(name, Color.clear);
        public void SetVector(string name, Vector4 value) => properties.Set(name, value);
        public void SetVector(int nameID, Vector4 value) => SetVector(Shader.NameOf(nameID), value);
        public void SetTexture(string name, Texture value) => properties.Set(name, value);
        public void SetTexture(int nameID, Texture value) => SetTexture(Shader.NameOf(nameID), value);
        public void SetFloatArray(int nameID, float[] values) => properties.Set(Shader.NameOf(nameID), values);
        public void SetFloatArray(int nameID, List<float> values) => properties.Set(Shader.NameOf(nameID), values.ToArray());
        public void SetMatrixArray(int nameID, Matrix4x4[] values) => properties.Set(Shader.NameOf(nameID), values);
        public void SetMatrixArray(int nameID, List<Matrix4x4> values) => properties.Set(Shader.NameOf(nameID), values.ToArray());
        public void SetVectorArray(int nameID, Vector4[] values) => properties.Set(Shader.NameOf(nameID), values);
        public void SetVectorArray(int nameID, List<Vector4> values) => properties.Set(Shader.NameOf(nameID), values.ToArray());
    }
}
