// Stand-in for the Unity engine: Canvas, CanvasGroup, CanvasRenderer and RectTransformUtility.
// Nothing is drawn: they hold their values; the screen/rect point maths is real.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// renderOrder is fixed at 0 in this stub, unlike Unity, where it gives the canvas's actual
    /// place in the order the canvases are rendered.
    /// </summary>
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [Flags]
    public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        private static Material defaultMaterial;
        private static readonly List<Canvas> canvases = new List<Canvas>();
        private bool overrideSortingValue;

        static Canvas() { EngineLoop.BeforeFrame += DriveScreenSpaceCanvases; }
        public Canvas() { canvases.Add(this); }
        internal override void ResetIdentity() { base.ResetIdentity(); canvases.Add(this); }

        public delegate void WillRenderCanvases();
        public static event WillRenderCanvases willRenderCanvases;

        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int targetDisplay { get; set; }
        public float normalizedSortingGridSize { get; set; } = 0.1f;
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
        public int renderOrder => 0;
        public bool overridePixelPerfect { get; set; }

        // A nested canvas is a root only when it overrides sorting or has no canvas above it.
        public bool isRootCanvas => ParentCanvas() == null;
        public bool overrideSorting { get => !isRootCanvas && overrideSortingValue; set => overrideSortingValue = value; }
        public Canvas rootCanvas
        {
            get
            {
                Canvas c = this;
                for (Canvas p = ParentCanvas(); p != null; p = p.ParentCanvas()) c = p;
                return c;
            }
        }
        public Rect pixelRect
        {
            get
            {
                Rect r = ((RectTransform)transform).rect;
                return new Rect(0f, 0f, r.width * scaleFactor, r.height * scaleFactor);
            }
        }

        private Canvas ParentCanvas()
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                Canvas c = t.GetComponent<Canvas>();
                if (c != null && c.enabled) return c;
            }
            return null;
        }

        // Unity drives a root screen-space canvas's RectTransform: it covers the screen (in pixels divided
        // by the scale factor), at the screen centre for an overlay canvas, or planeDistance in front of
        // the camera for a camera canvas. Done before each frame.
        internal static void DriveScreenSpaceCanvases()
        {
            canvases.RemoveAll(c => c == null);
            foreach (Canvas c in canvases.ToArray())
                if (c.isActiveAndEnabled) c.DriveRect();
        }

        internal void DriveRect()
        {
            if (renderMode == RenderMode.WorldSpace || !isRootCanvas || !(transform is RectTransform rt)) return;
            float sf = scaleFactor > 0f ? scaleFactor : 1f;
            Camera cam = renderMode == RenderMode.ScreenSpaceCamera ? worldCamera : null;
            float w = cam != null ? cam.pixelWidth : Screen.width, h = cam != null ? cam.pixelHeight : Screen.height;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(w / sf, h / sf);
            if (cam == null)
            {
                rt.localRotation = Quaternion.identity;
                rt.localScale = new Vector3(sf, sf, sf);
                rt.localPosition = new Vector3(w * 0.5f, h * 0.5f, 0f);
                return;
            }
            float worldHeight = cam.orthographic ? 2f * cam.orthographicSize : 2f * planeDistance * (float)Math.Tan(cam.fieldOfView * Math.PI / 360.0);
            float scale = h > 0 ? worldHeight / h * sf : 1f;
            rt.localScale = new Vector3(scale, scale, scale);
            rt.rotation = cam.transform.rotation;
            rt.position = cam.transform.position + cam.transform.forward * planeDistance;
        }

        public static Material GetDefaultCanvasMaterial() => defaultMaterial ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
        /// <summary>
        /// In this stub this returns the same shared default UI material, unlike Unity, which
        /// supplies a separate material for ETC1 textures with a split alpha channel.
        /// </summary>
        public static Material GetETC1SupportedCanvasMaterial() => GetDefaultCanvasMaterial();

        // Runs the pending layout rebuilds now, as Unity does before it draws the canvases.
        public static void ForceUpdateCanvases()
        {
            CanvasUpdateRegistry.PerformUpdate();
            willRenderCanvases?.Invoke();
        }
    }

    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float alphaValue = 1f;
        public float alpha { get => alphaValue; set => alphaValue = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) => blocksRaycasts;
    }

    public sealed class CanvasRenderer : Component
    {
        private Color colorValue = Color.white;
        private Material[] materials = new Material[1];
        private Texture textureValue;

        public bool cull { get; set; }
        public bool cullTransparentMesh { get; set; }
        /// <summary>
        /// hasMoved is always false in this stub, unlike Unity, which reports whether the renderer
        /// moved since the last frame.
        /// </summary>
        public bool hasMoved => false;
        public bool hasPopInstruction { get; set; }
        public bool hasRectClipping { get; private set; }
        /// <summary>
        /// absoluteDepth and relativeDepth are fixed at -1 in this stub, unlike Unity, which gives
        /// the renderer's depth once the canvas has been batched.
        /// </summary>
        public int absoluteDepth => -1;
        public int relativeDepth => -1;
        public int materialCount { get => materials.Length; set => Array.Resize(ref materials, Math.Max(0, value)); }
        public int popMaterialCount { get; set; }

        public void SetColor(Color color) => colorValue = color;
        public Color GetColor() => colorValue;
        public void SetAlpha(float alpha) => colorValue.a = alpha;
        public float GetAlpha() => colorValue.a;

        // The alpha after the CanvasGroups above this object.
        public float GetInheritedAlpha()
        {
            float a = colorValue.a;
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    a *= g.alpha;
                    if (g.ignoreParentGroups) return a;
                }
            }
            return a;
        }

        public void SetMaterial(Material material, int index)
        {
            if (index >= materials.Length) materialCount = index + 1;
            materials[index] = material;
        }
        public void SetMaterial(Material material, Texture texture) { SetMaterial(material, 0); SetTexture(texture); }
        public Material GetMaterial() => GetMaterial(0);
        public Material GetMaterial(int index) => index < materials.Length ? materials[index] : null;
        /// <summary>
        /// The pop-material setter and SetAlphaTexture ignore their arguments in this stub, and the
        /// pop-material getter always gives null, unlike Unity, which stores these for rendering.
        /// </summary>
        public void SetPopMaterial(Material material, int index) { }
        public Material GetPopMaterial(int index) => null;
        public void SetTexture(Texture texture) => textureValue = texture;
        public void SetAlphaTexture(Texture texture) { }
        public void EnableRectClipping(Rect rect) => hasRectClipping = true;
        public void DisableRectClipping() => hasRectClipping = false;
        public void Clear() { textureValue = null; materials = new Material[1]; }

        internal override Component CloneComponent()
        {
            var c = (CanvasRenderer)base.CloneComponent();
            c.materials = (Material[])materials.Clone();
            return c;
        }
    }

    public static class RectTransformUtility
    {
        // The world point on the rect's plane under a screen point. With no camera (an overlay canvas)
        // screen pixels are world units; with a camera the point is taken at the rect's depth.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            if (rect == null) return false;
            if (cam == null)
            {
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
                return true;
            }
            Transform ct = cam.transform;
            float depth = Vector3.Dot(rect.position - ct.position, ct.forward);
            if (depth <= 0f) return false;
            worldPoint = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, depth));
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 p)) return false;
            Rect r = rect.rect;
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);

        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) =>
            canvas == null || !canvas.pixelPerfect ? point : new Vector2(Mathf.RoundToInt(point.x), Mathf.RoundToInt(point.y));

        /// <summary>
        /// This stub returns the rect unchanged, unlike Unity, which snaps it to whole screen
        /// pixels when the canvas is pixel-perfect.
        /// </summary>
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;

        public static void FlipLayoutAxes(RectTransform rect, bool keepPositioning, bool recursive)
        {
            if (rect == null) return;
            if (recursive)
                for (int i = 0; i < rect.childCount; i++)
                    if (rect.GetChild(i) is RectTransform child) FlipLayoutAxes(child, false, true);
            static Vector2 Swap(Vector2 v) => new Vector2(v.y, v.x);
            rect.pivot = Swap(rect.pivot);
            rect.sizeDelta = Swap(rect.sizeDelta);
            if (!keepPositioning) rect.anchoredPosition = Swap(rect.anchoredPosition);
            rect.anchorMin = Swap(rect.anchorMin);
            rect.anchorMax = Swap(rect.anchorMax);
        }

        public static void FlipLayoutOnAxis(RectTransform rect, int axis, bool keepPositioning, bool recursive)
        {
            if (rect == null) return;
            if (recursive)
                for (int i = 0; i < rect.childCount; i++)
                    if (rect.GetChild(i) is RectTransform child) FlipLayoutOnAxis(child, axis, false, true);
            Vector2 pivot = rect.pivot; Vector2 min = rect.anchorMin, max = rect.anchorMax;
            if (axis == 0) { pivot.x = 1 - pivot.x; rect.anchorMin = new Vector2(1 - max.x, min.y); rect.anchorMax = new Vector2(1 - min.x, max.y); }
            else { pivot.y = 1 - pivot.y; rect.anchorMin = new Vector2(min.x, 1 - max.y); rect.anchorMax = new Vector2(max.x, 1 - min.y); }
            rect.pivot = pivot;
            if (keepPositioning) return;
            Vector2 pos = rect.anchoredPosition;
            if (axis == 0) pos.x = -pos.x; else pos.y = -pos.y;
            rect.anchoredPosition = pos;
        }
    }
}
