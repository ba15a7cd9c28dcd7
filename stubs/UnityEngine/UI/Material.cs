// Stand-in for the Unity engine: Material and Shader. Nothing is rendered; a material keeps its shader,
// its named properties (floats, colours, vectors, textures) and keywords.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly Dictionary<int, object> globals = new Dictionary<int, object>();

        public Shader() { }
        public bool isSupported => true;
        public int maximumLOD { get; set; } = -1;
        public static int globalMaximumLOD { get; set; } = -1;
        /// <summary>
        /// Fixed at 2000 in this stub, whereas Unity reports the render queue the shader itself
        /// declares.
        /// </summary>
        public int renderQueue => 2000;

        // The one Shader of that name (Unity only finds shaders built into the player; here every name is there).
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!shaders.TryGetValue(name, out Shader s) || s == null) shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
        internal static string IdToName(int id) => ids.FirstOrDefault(p => p.Value == id).Key ?? "#" + id;

        public static void SetGlobalFloat(string name, float value) => globals[PropertyToID(name)] = value;
        public static void SetGlobalFloat(int nameID, float value) => globals[nameID] = value;
        public static float GetGlobalFloat(string name) => globals.TryGetValue(PropertyToID(name), out object v) && v is float f ? f : 0f;
        public static void SetGlobalColor(string name, Color value) => globals[PropertyToID(name)] = value;
        public static void SetGlobalVector(string name, Vector4 value) => globals[PropertyToID(name)] = value;
        public static void SetGlobalTexture(string name, Texture value) => globals[PropertyToID(name)] = value;
        /// <summary>
        /// Global keywords are dropped in this stub, unlike Unity, which records the keyword as
        /// enabled globally.
        /// </summary>
        public static void EnableKeyword(string keyword) { }
        public static void DisableKeyword(string keyword) { }
    }

    public class Material : Object
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();
        private HashSet<string> keywords = new HashSet<string>();

        public Material() : this(Shader.Find("Standard")) { }
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        /// <summary>
        /// Left at -1 in this stub. Unity's getter reports the shader's own queue when the material
        /// has no queue set.
        /// </summary>
        public int renderQueue { get; set; } = -1;
        public int passCount => 1;
        public bool enableInstancing { get; set; }
        public bool doubleSidedGI { get; set; }
        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; }
        public string[] shaderKeywords { get => keywords.ToArray(); set => keywords = new HashSet<string>(value ?? new string[0]); }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        private T Get<T>(string name, T fallback) => name != null && properties.TryGetValue(name, out object v) && v is T t ? t : fallback;
        private void Set(string name, object value) { if (name != null) properties[name] = value; }

        /// <summary>
        /// True only for a property that was set on this material. Unity instead asks whether the
        /// shader declares the property, set or not.
        /// </summary>
        public bool HasProperty(string name) => name != null && properties.ContainsKey(name);
        public bool HasProperty(int nameID) => HasProperty(Shader.IdToName(nameID));
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetFloat(int nameID, float value) => Set(Shader.IdToName(nameID), value);
        public float GetFloat(string name) => Get(name, 0f);
        public float GetFloat(int nameID) => GetFloat(Shader.IdToName(nameID));
        public void SetInt(string name, int value) => Set(name, (float)value);
        public void SetInt(int nameID, int value) => SetInt(Shader.IdToName(nameID), value);
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int nameID) => GetInt(Shader.IdToName(nameID));
        public void SetColor(string name, Color value) => Set(name, value);
        public void SetColor(int nameID, Color value) => Set(Shader.IdToName(nameID), value);
        public Color GetColor(string name) => Get(name, name == "_Color" ? Color.white : Color.clear);
        public Color GetColor(int nameID) => GetColor(Shader.IdToName(nameID));
        public void SetVector(string name, Vector4 value) => Set(name, value);
        public void SetVector(int nameID, Vector4 value) => Set(Shader.IdToName(nameID), value);
        public Vector4 GetVector(string name) => Get(name, Vector4.zero);
        public Vector4 GetVector(int nameID) => GetVector(Shader.IdToName(nameID));
        public void SetMatrix(string name, Matrix4x4 value) => Set(name, value);
        public Matrix4x4 GetMatrix(string name) => Get(name, Matrix4x4.identity);
        public void SetTexture(string name, Texture value) => Set(name, value);
        public void SetTexture(int nameID, Texture value) => Set(Shader.IdToName(nameID), value);
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public Texture GetTexture(int nameID) => GetTexture(Shader.IdToName(nameID));
        public void SetTextureOffset(string name, Vector2 value) => Set(name + "_ST.offset", value);
        public Vector2 GetTextureOffset(string name) => Get(name + "_ST.offset", Vector2.zero);
        public void SetTextureScale(string name, Vector2 value) => Set(name + "_ST.scale", value);
        public Vector2 GetTextureScale(string name) => Get(name + "_ST.scale", Vector2.one);
        public void SetFloatArray(string name, float[] values) => Set(name, (float[])values.Clone());
        public float[] GetFloatArray(string name) => Get<float[]>(name, null);
        /// <summary>
        /// Ignored in this stub, unlike Unity, which binds the buffer to the material.
        /// </summary>
        public void SetBuffer(string name, object value) { }
        public void SetOverrideTag(string tag, string val) => Set("tag:" + tag, val);
        /// <summary>
        /// Finds only tags set through SetOverrideTag. Unity also reads the tags the shader
        /// declares, and this stub's shaders have none.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks) => Get("tag:" + tag, "");
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) => Get("tag:" + tag, defaultValue);

        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
        public bool SetPass(int pass) => true;

        public void CopyPropertiesFromMaterial(Material mat)
        {
            properties = new Dictionary<string, object>(mat.properties);
            keywords = new HashSet<string>(mat.keywords);
            renderQueue = mat.renderQueue;
        }

        public void Lerp(Material start, Material end, float t)
        {
            foreach (var p in start.properties)
            {
                if (!end.properties.TryGetValue(p.Key, out object e)) continue;
                if (p.Value is float a && e is float b) properties[p.Key] = Mathf.Lerp(a, b, t);
                else if (p.Value is Color ca && e is Color cb) properties[p.Key] = ca + (cb - ca) * Mathf.Clamp01(t);
            }
        }

        // Instantiate copies the material: the copy gets its own property table.
        internal override void ResetIdentity()
        {
            base.ResetIdentity();
            properties = new Dictionary<string, object>(properties);
            keywords = new HashSet<string>(keywords);
        }
    }

    public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1, BakedEmissive = 2, EmissiveIsBlack = 4 }
}
