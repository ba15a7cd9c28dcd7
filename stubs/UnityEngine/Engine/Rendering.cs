// Stand-in for the Unity engine: cameras (with real projection maths), renderers, render textures,
// render settings and layers hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main =>
            FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));
        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        private float? aspectValue;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        /// <summary>
        /// With a target texture, the viewport rect is ignored here. Unity scales the texture's
        /// size by the rect, as it does the screen's.
        /// </summary>
        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);
        public float aspect
        {
            get => aspectValue ?? (pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight);
            set => aspectValue = value;
        }
        public void ResetAspect() => aspectValue = null;
        public void Render() { }

        // Half the view's height and width at distance z along the camera's forward axis.
        private Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0) * z;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent(v.z);
            return new Vector3(0.5f + v.x / (2f * half.x), 0.5f + v.y / (2f * half.y), v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            var v = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
            return transform.position + transform.rotation * v;
        }
        public Vector3 ViewportToScreenPoint(Vector3 position) =>
            new Vector3(position.x * pixelWidth + rect.x * Screen.width, position.y * pixelHeight + rect.y * Screen.height, position.z);
        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3((position.x - rect.x * Screen.width) / pixelWidth, (position.y - rect.y * Screen.height) / pixelHeight, position.z);
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, Default = 7 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        private bool created;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool Create() { created = true; return true; }
        public void Release() => created = false;
        public bool IsCreated() => created;
    }

    public class Cubemap : Texture
    {
        public Cubemap(int width, TextureFormat format, bool mipChain) { this.width = width; height = width; this.format = format; }
        public TextureFormat format { get; }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class RenderSettings
    {
        private static Material skyboxValue;
        private static bool skyboxSet;
        // The scene's skybox: a blank material until one is set.
        public static Material skybox
        {
            get
            {
                if (!skyboxSet) { skyboxValue = (Material)Resources.Blank(typeof(Material), "Default-Skybox"); skyboxSet = true; }
                return skyboxValue;
            }
            set { skyboxValue = value; skyboxSet = true; }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
    }

    public class Renderer : Component
    {
        private Material[] shared = Array.Empty<Material>();
        private bool instanced;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here this only checks that the renderer is enabled and its object is active. In Unity it
        /// is true only while some camera actually renders it.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial
        {
            get => shared.Length > 0 ? shared[0] : null;
            set { shared = new[] { value }; instanced = false; }
        }
        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = (Material[])(value ?? Array.Empty<Material>()).Clone(); instanced = false; } }

        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    if (shared.Length == 0) shared = new Material[1];
                    shared[0] = shared[0] == null ? (Material)Resources.Blank(typeof(Material), "Default-Material (Instance)") : Copy(shared[0]);
                    instanced = true;
                }
                return shared[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { if (!instanced) { shared = shared.Select(m => m == null ? null : Copy(m)).ToArray(); instanced = true; } return (Material[])shared.Clone(); }
            set { sharedMaterials = value; instanced = true; }
        }

        private static Material Copy(Material source)
        {
            ConstructorInfo ctor = typeof(Material).GetConstructor(new[] { typeof(Material) });
            Material copy = ctor != null ? (Material)ctor.Invoke(new object[] { source }) : Object.Instantiate(source);
            copy.name = source.name + " (Instance)";
            return copy;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public struct LayerMask
    {
        // The project's layers (builtin ones and the user layers the code names).
        private static readonly string[] layers = BuildLayers();
        private static string[] BuildLayers()
        {
            var names = new string[32];
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "LeftEye"; names[9] = "RightEye";
            return names;
        }

        public int value { get; set; }
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
        /// <summary>
        /// Only the names set in BuildLayers are known, so any other layer of the project gives -1.
        /// Unity reads the names from the project's tag and layer settings.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layers[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l >= 0) mask |= 1 << l;
            }
            return mask;
        }
    }
}
