// Stand-in for the Unity engine: the UI's layout and canvas interfaces, and the registry that runs the
// pending layout rebuilds once a frame (at the start of the next one; Canvas.ForceUpdateCanvases runs them at once).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }

    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();
        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }
    public interface ILayoutIgnorer { bool ignoreLayout { get; } }
    public interface IMaskable { void RecalculateMasking(); }
    public interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }

    public class CanvasUpdateRegistry
    {
        private static readonly CanvasUpdateRegistry s_Instance = new CanvasUpdateRegistry();
        private static bool hooked;
        private static bool running;
        private readonly List<RectTransform> layoutRoots = new List<RectTransform>();

        protected CanvasUpdateRegistry() { }
        public static CanvasUpdateRegistry instance => s_Instance;

        internal static void QueueLayoutRoot(RectTransform root)
        {
            if (root == null || s_Instance.layoutRoots.Contains(root)) return;
            s_Instance.layoutRoots.Add(root);
            if (!hooked) { hooked = true; EngineLoop.BeforeFrame += PerformUpdate; }
        }

        public static bool IsRebuildingLayout() => running;

        // Rebuilds the queued layout roots, outermost first.
        internal static void PerformUpdate()
        {
            if (running || s_Instance.layoutRoots.Count == 0) return;
            running = true;
            try
            {
                // Roots queued while a rebuild runs are picked up by up to four passes, and any
                // still queued after that are dropped; Unity instead refuses to queue an element
                // during the layout update and logs an error.
                for (int pass = 0; pass < 4 && s_Instance.layoutRoots.Count > 0; pass++)
                {
                    RectTransform[] roots = s_Instance.layoutRoots.Where(r => r != null).OrderBy(Depth).ToArray();
                    s_Instance.layoutRoots.Clear();
                    foreach (RectTransform r in roots) if (r != null) LayoutRebuilder.Rebuild(r);
                }
                s_Instance.layoutRoots.Clear();
            }
            finally { running = false; }
        }

        private static int Depth(Transform t)
        {
            int d = 0;
            for (Transform p = t.parent; p != null; p = p.parent) d++;
            return d;
        }
    }
}
