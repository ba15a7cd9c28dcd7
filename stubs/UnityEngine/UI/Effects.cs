// Stand-in for the Unity engine: Mask, RectMask2D, Shadow/Outline, CanvasScaler and GraphicRaycaster.
// Masks clip raycasts to their rect; the scaler sets the canvas scale factor from the screen size; the
// raycaster finds the graphics under a screen point (front-most first).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour, ICanvasRaycastFilter, IMaterialModifier
    {
        [SerializeField] private bool m_ShowMaskGraphic = true;
        public RectTransform rectTransform => transform as RectTransform;
        public bool showMaskGraphic { get => m_ShowMaskGraphic; set => m_ShowMaskGraphic = value; }
        public Graphic graphic => GetComponent<Graphic>();
        public virtual bool MaskEnabled() => IsActive() && graphic != null;
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) =>
            !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        /// <summary>
        /// This stub returns the base material unchanged, unlike Unity, which gives a stencil
        /// material so that children are clipped to the mask graphic.
        /// </summary>
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class RectMask2D : UIBehaviour, ICanvasRaycastFilter
    {
        public RectTransform rectTransform => transform as RectTransform;
        public Rect canvasRect => rectTransform.rect;
        public Vector4 padding { get; set; }
        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera) =>
            !isActiveAndEnabled || RectTransformUtility.RectangleContainsScreenPoint(rectTransform, sp, eventCamera);
        /// <summary>
        /// This stub clips nothing, unlike Unity, which cuts the child graphics to this rect.
        /// </summary>
        public virtual void PerformClipping() { }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic => GetComponent<Graphic>();
        protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }
    }

    /// <summary>
    /// This stub has no mesh modification, so Shadow and Outline add no vertices, unlike Unity,
    /// which draws offset copies of the graphic in effectColor (four copies for Outline).
    /// </summary>
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] private bool m_UseGraphicAlpha = true;
        private const float kMaxEffectDistance = 600f;

        public Color effectColor { get => m_EffectColor; set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }
        public Vector2 effectDistance
        {
            get => m_EffectDistance;
            set
            {
                m_EffectDistance = new Vector2(Mathf.Clamp(value.x, -kMaxEffectDistance, kMaxEffectDistance), Mathf.Clamp(value.y, -kMaxEffectDistance, kMaxEffectDistance));
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }
        public bool useGraphicAlpha { get => m_UseGraphicAlpha; set { m_UseGraphicAlpha = value; if (graphic != null) graphic.SetVerticesDirty(); } }
    }

    public class Outline : Shadow { }
    public class PositionAsUV1 : BaseMeshEffect { }

    [RequireComponent(typeof(Canvas))]
    [DisallowMultipleComponent]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public enum Unit { Centimeters = 0, Millimeters = 1, Inches = 2, Points = 3, Picas = 4 }

        [SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] protected float m_ReferencePixelsPerUnit = 100;
        [SerializeField] protected float m_ScaleFactor = 1;
        [SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField] protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [Range(0, 1)] [SerializeField] protected float m_MatchWidthOrHeight;
        [SerializeField] protected Unit m_PhysicalUnit = Unit.Points;
        [SerializeField] protected float m_FallbackScreenDPI = 96;
        [SerializeField] protected float m_DefaultSpriteDPI = 96;
        [SerializeField] protected float m_DynamicPixelsPerUnit = 1;

        public ScaleMode uiScaleMode { get => m_UiScaleMode; set => m_UiScaleMode = value; }
        public float referencePixelsPerUnit { get => m_ReferencePixelsPerUnit; set => m_ReferencePixelsPerUnit = value; }
        public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = Mathf.Max(0.01f, value); }
        public Vector2 referenceResolution
        {
            get => m_ReferenceResolution;
            set
            {
                const float k = 0.00001f;
                m_ReferenceResolution = new Vector2(value.x > -k && value.x < k ? k * Mathf.Sign(value.x) : value.x, value.y > -k && value.y < k ? k * Mathf.Sign(value.y) : value.y);
            }
        }
        public ScreenMatchMode screenMatchMode { get => m_ScreenMatchMode; set => m_ScreenMatchMode = value; }
        public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
        public Unit physicalUnit { get => m_PhysicalUnit; set => m_PhysicalUnit = value; }
        public float fallbackScreenDPI { get => m_FallbackScreenDPI; set => m_FallbackScreenDPI = value; }
        public float defaultSpriteDPI { get => m_DefaultSpriteDPI; set => m_DefaultSpriteDPI = Mathf.Max(1, value); }
        public float dynamicPixelsPerUnit { get => m_DynamicPixelsPerUnit; set => m_DynamicPixelsPerUnit = value; }

        private Canvas m_Canvas;
        protected override void OnEnable()
        {
            base.OnEnable();
            m_Canvas = GetComponent<Canvas>();
            Handle();
        }
        protected virtual void Update() => Handle();

        // Sets the canvas scale factor (world-space canvases keep theirs).
        protected virtual void Handle()
        {
            if (m_Canvas == null) m_Canvas = GetComponent<Canvas>();
            if (m_Canvas == null || !m_Canvas.isRootCanvas) return;
            if (m_Canvas.renderMode == RenderMode.WorldSpace)
            {
                // In world space Unity also sets the canvas scale factor from
                // dynamicPixelsPerUnit, while this stub sets only referencePixelsPerUnit.
                m_Canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
                return;
            }
            float factor = m_ScaleFactor;
            if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize)
            {
                float w = Screen.width, h = Screen.height;
                if (w > 0 && h > 0)
                {
                    switch (m_ScreenMatchMode)
                    {
                        case ScreenMatchMode.MatchWidthOrHeight:
                            float logWidth = (float)Math.Log(w / m_ReferenceResolution.x, 2), logHeight = (float)Math.Log(h / m_ReferenceResolution.y, 2);
                            factor = (float)Math.Pow(2, logWidth + (logHeight - logWidth) * m_MatchWidthOrHeight);
                            break;
                        case ScreenMatchMode.Expand: factor = Mathf.Min(w / m_ReferenceResolution.x, h / m_ReferenceResolution.y); break;
                        case ScreenMatchMode.Shrink: factor = Mathf.Max(w / m_ReferenceResolution.x, h / m_ReferenceResolution.y); break;
                    }
                }
            }
            else if (m_UiScaleMode == ScaleMode.ConstantPhysicalSize) factor = m_FallbackScreenDPI / m_DefaultSpriteDPI;
            m_Canvas.scaleFactor = factor;
            m_Canvas.referencePixelsPerUnit = m_ReferencePixelsPerUnit;
            m_Canvas.DriveRect();
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }

        /// <summary>
        /// Both settings are stored but the raycast below never reads them, unlike Unity, which
        /// skips graphics facing away from the camera and lets 2D/3D physics objects block the ray.
        /// </summary>
        [SerializeField] private bool m_IgnoreReversedGraphics = true;
        [SerializeField] private BlockingObjects m_BlockingObjects = BlockingObjects.None;

        public bool ignoreReversedGraphics { get => m_IgnoreReversedGraphics; set => m_IgnoreReversedGraphics = value; }
        public BlockingObjects blockingObjects { get => m_BlockingObjects; set => m_BlockingObjects = value; }

        private Canvas canvas => GetComponent<Canvas>();
        public override int sortOrderPriority => canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.sortingOrder : base.sortOrderPriority;
        public override int renderOrderPriority => canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.rootCanvas.renderOrder : base.renderOrderPriority;
        public override Camera eventCamera
        {
            get
            {
                Canvas c = canvas;
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null)) return null;
                return c.worldCamera != null ? c.worldCamera : Camera.main;
            }
        }

        // The raycast-target graphics under this canvas whose rect holds the point and that no mask,
        // CanvasGroup or filter above them rejects; later-drawn (later in the hierarchy) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas c = canvas;
            if (c == null) return;
            Camera cam = eventCamera;
            Vector2 pos = eventData.position;
            var hits = new List<(Graphic g, int order)>();
            int order = 0;
            foreach (Graphic g in GetComponentsInChildren<Graphic>())
            {
                order++;
                if (!g.raycastTarget || !g.isActiveAndEnabled || g.canvasRenderer.cull || g.canvas != c) continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, pos, cam)) continue;
                if (!PassesFilters(g, pos, cam)) continue;
                if (!g.Raycast(pos, cam)) continue;
                hits.Add((g, order));
            }
            hits.Sort((a, b) => b.order.CompareTo(a.order));
            foreach (var (g, depth) in hits)
            {
                resultAppendList.Add(new RaycastResult
                {
                    gameObject = g.gameObject,
                    module = this,
                    distance = cam == null ? 0f : Vector3.Dot(g.transform.position - cam.transform.position, cam.transform.forward),
                    screenPosition = pos,
                    displayIndex = 0,
                    index = resultAppendList.Count,
                    depth = depth,
                    sortingLayer = c.sortingLayerID,
                    sortingOrder = c.sortingOrder,
                    worldPosition = g.transform.position,
                    worldNormal = -g.transform.forward,
                });
            }
        }

        private static bool PassesFilters(Graphic g, Vector2 pos, Camera cam)
        {
            bool ignoreParentGroups = false;
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                bool continueTraversal = true;
                foreach (Component comp in t.GetComponents<Component>())
                {
                    if (!(comp is ICanvasRaycastFilter filter)) continue;
                    if (comp is Behaviour b && !b.isActiveAndEnabled && !(comp is CanvasGroup)) continue;
                    bool shouldTest = true;
                    if (comp is CanvasGroup group)
                    {
                        if (!group.enabled) continue;
                        if (ignoreParentGroups) shouldTest = false;
                        else if (group.ignoreParentGroups) { ignoreParentGroups = true; }
                    }
                    if (shouldTest && !filter.IsRaycastLocationValid(pos, cam)) return false;
                }
                if (t.GetComponent<Canvas>() is Canvas cv && cv.overrideSorting) continueTraversal = false;
                if (!continueTraversal) break;
            }
            return true;
        }
    }
}
