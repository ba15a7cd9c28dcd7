// Replacement for EnhancedScroller (EnhancedUI.EnhancedScroller): a recycling list over a ScrollRect; cells placed from the delegate's sizes, spacing and padding, only the visible range alive, the rest recycled.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core.Easing;

namespace EnhancedUI.EnhancedScroller
{
    [RequireComponent(typeof(ScrollRect))]
    public class EnhancedScroller : MonoBehaviour
    {
        public enum ScrollDirectionEnum { Vertical, Horizontal }
        public enum CellViewPositionEnum { Before, After }
        public enum TweenType
        {
            immediate, linear, spring,
            easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
            easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
            easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
            easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
            easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
        }

        public ScrollDirectionEnum scrollDirection;
        public float spacing;
        public RectOffset padding = new RectOffset();

        [NonSerialized] public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;
        [NonSerialized] public CellViewWillRecycleDelegate cellViewWillRecycle;
        [NonSerialized] public ScrollerScrolledDelegate scrollerScrolled;
        [NonSerialized] public ScrollerScrollingChangedDelegate scrollerScrollingChanged;
        [NonSerialized] public ScrollerTweeningChangedDelegate scrollerTweeningChanged;

        private bool initialized, reloadData;
        private IEnhancedScrollerDelegate scrollerDelegate;
        private ScrollRect scrollRect;
        private RectTransform scrollRectTransform, viewRect, container;
        private Transform recycledContainer;
        private List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        private List<EnhancedScrollerCellView> recycledCellViews = new List<EnhancedScrollerCellView>();
        private float[] sizes = new float[0], starts = new float[0];
        private float scrollPosition, lastScrollRectSize = -1f;
        private int activeStart = -1, activeEnd = -1;
        private Coroutine tweenRoutine;

        public IEnhancedScrollerDelegate Delegate
        {
            get => scrollerDelegate;
            set { scrollerDelegate = value; reloadData = true; }
        }

        public ScrollRect ScrollRect { get { Init(); return scrollRect; } }
        public RectTransform Container { get { Init(); return container; } }
        public int NumberOfCells => scrollerDelegate != null ? scrollerDelegate.GetNumberOfCells(this) : 0;
        public bool IsScrolling { get; private set; }
        public bool IsTweening { get; private set; }
        public int StartDataIndex => activeStart < 0 ? 0 : activeStart;
        public int EndDataIndex => activeEnd < 0 ? 0 : activeEnd;

        private bool Vertical => scrollDirection == ScrollDirectionEnum.Vertical;
        private float PadBefore => padding == null ? 0 : Vertical ? padding.top : padding.left;
        private float PadAfter => padding == null ? 0 : Vertical ? padding.bottom : padding.right;

        // The size of the visible window (the Container's parent) along the scroll axis.
        public float ScrollRectSize
        {
            get
            {
                Init();
                Rect r = viewRect.rect;
                return Vertical ? r.height : r.width;
            }
        }

        // How far the content can move: its size less the visible window.
        public float ScrollSize
        {
            get
            {
                Init();
                Rect r = container.rect;
                return Math.Max(0f, (Vertical ? r.height : r.width) - ScrollRectSize);
            }
        }

        public float ScrollPosition
        {
            get => scrollPosition;
            set
            {
                Init();
                value = Mathf.Clamp(value, 0f, ScrollSize);
                if (value == scrollPosition && ReadPosition() == value) return;
                scrollPosition = value;
                WritePosition(value);
                OnScrolled();
            }
        }

        private void Awake() => Init();

        private void OnEnable()
        {
            Init();
            scrollRect.onValueChanged.AddListener(OnScrollRectValueChanged);
        }

        private void OnDisable()
        {
            if (scrollRect != null) scrollRect.onValueChanged.RemoveListener(OnScrollRectValueChanged);
        }

        private void Update()
        {
            if (reloadData) ReloadData();
            CheckPosition();
            if (ScrollRectSize != lastScrollRectSize) RefreshActive();
            float velocity = Vertical ? scrollRect.velocity.y : scrollRect.velocity.x;
            if (velocity != 0f && !IsScrolling)
            {
                IsScrolling = true;
                scrollerScrollingChanged?.Invoke(this, true);
            }
            else if (velocity == 0f && IsScrolling)
            {
                IsScrolling = false;
                scrollerScrollingChanged?.Invoke(this, false);
            }
        }

        // Builds the Container (the ScrollRect's content) and the inactive holder of recycled cells.
        private void Init()
        {
            if (initialized) return;
            initialized = true;
            scrollRect = GetComponent<ScrollRect>() ?? gameObject.AddComponent<ScrollRect>();
            scrollRectTransform = transform as RectTransform ?? gameObject.AddComponent<RectTransform>();

            // The Container goes under the ScrollRect's viewport when that is inside the scroller, else under the scroller itself.
            RectTransform viewport = scrollRect.viewport;
            viewRect = viewport != null && viewport != scrollRectTransform && viewport.IsChildOf(scrollRectTransform) ? viewport : scrollRectTransform;
            var go = new GameObject("Container", typeof(RectTransform));
            container = (RectTransform)go.transform;
            container.SetParent(viewRect, false);
            if (Vertical)
            {
                container.anchorMin = new Vector2(0f, 1f);
                container.anchorMax = Vector2.one;
                container.pivot = new Vector2(0.5f, 1f);
            }
            else
            {
                container.anchorMin = Vector2.zero;
                container.anchorMax = new Vector2(0f, 1f);
                container.pivot = new Vector2(0f, 0.5f);
            }
            container.sizeDelta = Vector2.zero;
            container.anchoredPosition3D = Vector3.zero;
            container.localRotation = Quaternion.identity;
            container.localScale = Vector3.one;
            scrollRect.content = container;
            scrollRect.horizontal = !Vertical;
            scrollRect.vertical = Vertical;

            var recycled = new GameObject("Recycled Cells", typeof(RectTransform));
            recycled.transform.SetParent(scrollRectTransform, false);
            recycled.SetActive(false);
            recycledContainer = recycled.transform;
        }

        // Recycles every cell, measures all cells again through the delegate and shows the range at scrollPositionFactor (0..1).
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            Init();
            reloadData = false;
            while (activeCellViews.Count > 0) RecycleCell(activeCellViews[0]);
            activeStart = activeEnd = -1;
            Resize();
            float old = scrollPosition;
            scrollPosition = Mathf.Clamp(scrollPositionFactor * ScrollSize, 0f, ScrollSize);
            WritePosition(scrollPosition);
            ResetVisibleCellViews();
            if (old != scrollPosition) scrollerScrolled?.Invoke(this, NormalizedValue(), scrollPosition);
        }

        public void RefreshActiveCellViews()
        {
            foreach (EnhancedScrollerCellView cv in activeCellViews.ToArray())
                if (cv != null) cv.RefreshCellView();
        }

        // A cell of this prefab: a recycled one of the same identifier, or a new copy, under the Container.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            Init();
            EnhancedScrollerCellView cv = TakeRecycled(cellPrefab);
            if (cv == null)
            {
                cv = Instantiate(cellPrefab);
                cv.transform.SetParent(container);
                cv.transform.localPosition = Vector3.zero;
                cv.transform.localRotation = Quaternion.identity;
            }
            else cv.transform.SetParent(container, false);
            return cv;
        }

        // Identifiers are set on prefabs in the editor; prefabs here may have none, so the cell's class must match too.
        private EnhancedScrollerCellView TakeRecycled(EnhancedScrollerCellView prefab)
        {
            recycledCellViews.RemoveAll(c => c == null);
            for (int i = 0; i < recycledCellViews.Count; i++)
            {
                EnhancedScrollerCellView cv = recycledCellViews[i];
                if (cv.cellIdentifier == prefab.cellIdentifier && cv.GetType() == prefab.GetType())
                {
                    recycledCellViews.RemoveAt(i);
                    return cv;
                }
            }
            return null;
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            Init();
            float cellOffsetPosition = 0f;
            if (cellOffset != 0f)
            {
                float cellSize = scrollerDelegate != null ? scrollerDelegate.GetCellViewSize(this, dataIndex) : 0f;
                if (useSpacing)
                {
                    cellSize += spacing;
                    if (dataIndex > 0 && dataIndex < NumberOfCells - 1) cellSize += spacing;
                }
                cellOffsetPosition = cellSize * cellOffset;
            }
            if (scrollerOffset == 1f) cellOffsetPosition += PadAfter;
            float offset = -(scrollerOffset * ScrollRectSize) + cellOffsetPosition;
            float limit = GetScrollPositionForCellViewIndex(sizes.Length - 1, CellViewPositionEnum.Before);
            float target = Mathf.Clamp(GetScrollPositionForDataIndex(dataIndex, CellViewPositionEnum.Before) + offset, 0f, limit);
            if (useSpacing) target = Mathf.Clamp(target - spacing, 0f, limit);
            target = Mathf.Clamp(target, 0f, ScrollSize);
            if (tweenRoutine != null) { StopCoroutine(tweenRoutine); tweenRoutine = null; EndTween(); }
            if (target == scrollPosition)
            {
                jumpComplete?.Invoke();
                return;
            }
            if (tweenType == TweenType.immediate || tweenTime <= 0f || !gameObject.activeInHierarchy)
            {
                ScrollPosition = target;
                jumpComplete?.Invoke();
                return;
            }
            tweenRoutine = StartCoroutine(TweenPosition(tweenType, tweenTime, scrollPosition, target, jumpComplete));
        }

        private IEnumerator TweenPosition(TweenType tweenType, float time, float start, float end, Action jumpComplete)
        {
            scrollRect.velocity = Vector2.zero;
            IsTweening = true;
            scrollerTweeningChanged?.Invoke(this, true);
            for (float elapsed = 0f; elapsed < time; elapsed += Time.unscaledDeltaTime)
            {
                ScrollPosition = start + (end - start) * Share(tweenType, elapsed, time);
                yield return null;
            }
            ScrollPosition = end;
            tweenRoutine = null;
            jumpComplete?.Invoke();
            EndTween();
        }

        private void EndTween()
        {
            if (!IsTweening) return;
            IsTweening = false;
            scrollerTweeningChanged?.Invoke(this, false);
        }

        private static float Share(TweenType type, float elapsed, float time)
        {
            float t = Mathf.Clamp01(elapsed / time);
            if (type == TweenType.spring)
                return (float)((Math.Sin(t * Math.PI * (0.2f + 2.5f * t * t * t)) * Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t)));
            DG.Tweening.Ease ease = type == TweenType.linear ? DG.Tweening.Ease.Linear
                : (DG.Tweening.Ease)Enum.Parse(typeof(DG.Tweening.Ease), type.ToString().Substring(4));
            return EaseManager.Evaluate(ease, t, 1f, 1.70158f, 0f);
        }

        // Destroys every cell, shown and recycled.
        public void ClearAll()
        {
            ClearActive();
            ClearRecycled();
        }

        public void ClearActive()
        {
            foreach (EnhancedScrollerCellView cv in activeCellViews) if (cv != null) DestroyImmediate(cv.gameObject);
            activeCellViews.Clear();
            activeStart = activeEnd = -1;
        }

        public void ClearRecycled()
        {
            foreach (EnhancedScrollerCellView cv in recycledCellViews) if (cv != null) DestroyImmediate(cv.gameObject);
            recycledCellViews.Clear();
        }

        // Where a cell's near edge (Before) or far edge (After) lies, as a scroll position.
        public float GetScrollPositionForCellViewIndex(int cellViewIndex, CellViewPositionEnum insertPosition)
        {
            if (sizes.Length == 0 || cellViewIndex < 0) return 0f;
            if (cellViewIndex == 0 && insertPosition == CellViewPositionEnum.Before) return 0f;
            if (cellViewIndex >= sizes.Length) cellViewIndex = sizes.Length - 1;
            float start = PadBefore + starts[cellViewIndex];
            return insertPosition == CellViewPositionEnum.Before ? start : start + sizes[cellViewIndex];
        }

        public float GetScrollPositionForDataIndex(int dataIndex, CellViewPositionEnum insertPosition) =>
            GetScrollPositionForCellViewIndex(dataIndex, insertPosition);

        // The cell whose span holds this scroll position (the first one ending past it).
        public int GetCellViewIndexAtPosition(float position)
        {
            int i = 0;
            while (i < sizes.Length - 1 && PadBefore + starts[i] + sizes[i] <= position) i++;
            return i;
        }

        private void Resize()
        {
            int n = NumberOfCells;
            sizes = new float[n];
            starts = new float[n];
            float acc = 0f;
            for (int i = 0; i < n; i++)
            {
                sizes[i] = scrollerDelegate.GetCellViewSize(this, i);
                starts[i] = acc;
                acc += sizes[i] + (i < n - 1 ? spacing : 0f);
            }
            float content = acc + PadBefore + PadAfter;
            Vector2 sd = container.sizeDelta;
            container.sizeDelta = Vertical ? new Vector2(sd.x, content) : new Vector2(content, sd.y);
        }

        private void CalculateRange(out int start, out int end)
        {
            int n = sizes.Length;
            if (n == 0) { start = 0; end = -1; return; }
            float far = scrollPosition + ScrollRectSize;
            start = GetCellViewIndexAtPosition(scrollPosition);
            end = start;
            while (end < n - 1 && PadBefore + starts[end + 1] < far) end++;
        }

        private void RefreshActive()
        {
            lastScrollRectSize = ScrollRectSize;
            CalculateRange(out int start, out int end);
            if (start == activeStart && end == activeEnd) return;
            ResetVisibleCellViews();
        }

        // Recycles the cells that left the range, asks the delegate for the ones that entered it, and places them all.
        private void ResetVisibleCellViews()
        {
            lastScrollRectSize = ScrollRectSize;
            CalculateRange(out int start, out int end);
            foreach (EnhancedScrollerCellView cv in activeCellViews.ToArray())
                if (cv == null) activeCellViews.Remove(cv);
                else if (cv.cellIndex < start || cv.cellIndex > end) RecycleCell(cv);
            if (activeCellViews.Count == 0)
            {
                for (int i = start; i <= end; i++) AddCellView(i, false);
            }
            else
            {
                int first = activeCellViews[0].cellIndex, last = activeCellViews[activeCellViews.Count - 1].cellIndex;
                for (int i = first - 1; i >= start; i--) AddCellView(i, true);
                for (int i = last + 1; i <= end; i++) AddCellView(i, false);
            }
            activeStart = start;
            activeEnd = end;
            foreach (EnhancedScrollerCellView cv in activeCellViews) if (cv != null) Place(cv);
        }

        private void AddCellView(int cellIndex, bool atFront)
        {
            if (scrollerDelegate == null || cellIndex < 0 || cellIndex >= sizes.Length) return;
            // The cell index is passed as the data index too, so this stub never loops, unlike the
            // real scroller, which when looping maps each cell index onto a data index by the
            // number of cells.
            EnhancedScrollerCellView cv = scrollerDelegate.GetCellView(this, cellIndex, cellIndex);
            if (cv == null) return;
            cv.cellIndex = cellIndex;
            cv.dataIndex = cellIndex;
            cv.active = true;
            cv.transform.SetParent(container, false);
            cv.transform.localScale = Vector3.one;
            if (atFront) { activeCellViews.Insert(0, cv); cv.transform.SetAsFirstSibling(); }
            else { activeCellViews.Add(cv); cv.transform.SetAsLastSibling(); }
            cellViewVisibilityChanged?.Invoke(cv);
        }

        // As the Container's layout group would: along the axis at its offset with its size, across it filling the Container less padding.
        private void Place(EnhancedScrollerCellView cv)
        {
            int i = cv.cellIndex;
            if (i < 0 || i >= sizes.Length) return;
            float along = PadBefore + starts[i];
            Rect c = container.rect;
            if (cv.transform is RectTransform rt)
            {
                if (Vertical)
                {
                    rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, along, sizes[i]);
                    rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, padding?.left ?? 0, c.width - (padding?.horizontal ?? 0));
                }
                else
                {
                    rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, along, sizes[i]);
                    rt.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, padding?.top ?? 0, c.height - (padding?.vertical ?? 0));
                }
            }
            else
            {
                Vector3 p = cv.transform.localPosition;
                cv.transform.localPosition = Vertical ? new Vector3(p.x, -along, p.z) : new Vector3(along, p.y, p.z);
            }
        }

        private void RecycleCell(EnhancedScrollerCellView cv)
        {
            activeCellViews.Remove(cv);
            if (cv == null) return;
            cellViewWillRecycle?.Invoke(cv);
            recycledCellViews.Add(cv);
            cv.transform.SetParent(recycledContainer, false);
            cv.dataIndex = 0;
            cv.cellIndex = 0;
            cv.active = false;
            cellViewVisibilityChanged?.Invoke(cv);
        }

        // The content's place: scrolled down moves it up (vertical), scrolled right moves it left (horizontal).
        private float ReadPosition() => Vertical ? container.anchoredPosition.y : -container.anchoredPosition.x;
        private void WritePosition(float p)
        {
            Vector2 a = container.anchoredPosition;
            container.anchoredPosition = Vertical ? new Vector2(a.x, p) : new Vector2(-p, a.y);
        }

        private Vector2 NormalizedValue()
        {
            float size = ScrollSize, n = size > 0f ? scrollPosition / size : 0f;
            return Vertical ? new Vector2(0f, 1f - n) : new Vector2(n, 0f);
        }

        private void OnScrollRectValueChanged(Vector2 value) => CheckPosition();

        // The content was moved from outside (a drag, a tween): follow it.
        private void CheckPosition()
        {
            if (!initialized || container == null) return;
            float p = ReadPosition();
            if (p == scrollPosition) return;
            scrollPosition = p;
            OnScrolled();
        }

        private void OnScrolled()
        {
            scrollerScrolled?.Invoke(this, NormalizedValue(), scrollPosition);
            RefreshActive();
        }
    }
}
