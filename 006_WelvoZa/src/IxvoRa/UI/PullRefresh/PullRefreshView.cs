/*
 * Watches drags on the attached EnhancedScroller. Between OnBeginDrag and OnEndDrag, each
 * scrollerScrolled event measures how far the content is pulled past the top or bottom and passes
 * that to the header or footer. On release, a pull at least Size long sets IsRefreshing or
 * IsLoadingMore and calls the page's event. Either flag blocks both kinds of pull until the page
 * calls RefreshComplete or LoadMoreComplete. Those ask the header or footer for a delay, then run
 * its OnReset either at once or after a coroutine wait.
 */
using System.Collections;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxvoRa.UI.PullRefresh
{
    /// <summary>
    /// 给 EnhancedScroller 加下拉刷新和上拉加载：拖动中列表拉过顶部（或底部）的距离交给
    /// Header（或 Footer）显示，松手时拉过其高度就开始刷新（或加载）并通知 PullRefreshEvent
    /// （或 LoadMoreEvent）；数据回来后由页面调用 RefreshComplete / LoadMoreComplete 收起。
    /// </summary>
    [RequireComponent(typeof(EnhancedScroller))]
    public class PullRefreshView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public Header header;

        public Footer footer;

        [SerializeField]
        private bool supportRefresh = true;

        [SerializeField]
        private bool supportLoadMore = false;

        /// <summary>
        /// Resolved lazily by Bind, so the Scroller property works even if used before Awake.
        /// </summary>
        private EnhancedScroller scroller;
        private bool dragging;
        /// <summary>
        /// Set when a drag first crosses an edge; OnEndDrag acts only on a side that started during
        /// this drag.
        /// </summary>
        private bool headerStarted;
        private bool footerStarted;

        public IPullRefreshEvent PullRefreshEvent { get; set; }

        public ILoadMoreEvent LoadMoreEvent { get; set; }

        public bool IsRefreshing { get; private set; }

        public bool IsLoadingMore { get; private set; }

        public bool SupportRefresh
        {
            get { return supportRefresh; }
            set { supportRefresh = value; }
        }

        public bool SupportLoadMore
        {
            get { return supportLoadMore; }
            set { supportLoadMore = value; }
        }

        private EnhancedScroller Scroller
        {
            get
            {
                Bind();
                return scroller;
            }
        }

        private void Awake()
        {
            Bind();
        }

        private void Bind()
        {
            if (scroller == null)
            {
                scroller = GetComponent<EnhancedScroller>();
                // Subscribes only once, since scroller stays set afterwards; OnDestroy removes the
                // handler.
                scroller.scrollerScrolled += OnScrollerScrolled;
            }
        }

        private void OnDestroy()
        {
            if (scroller != null)
            {
                scroller.scrollerScrolled -= OnScrollerScrolled;
            }
        }

        /// <summary>
        /// How far the content is pulled down past its top (positive while pulled).
        /// </summary>
        private float PulledDown()
        {
            // A content anchored y below zero means the list is pulled down, e.g. y = -80 gives
            // 80.
            return -Scroller.ScrollRect.content.anchoredPosition.y;
        }

        /// <summary>
        /// How far the content is pulled up past its bottom (positive while pulled).
        /// </summary>
        private float PulledUp()
        {
            // Any y beyond ScrollSize counts as pulled up, e.g. y 1080 with ScrollSize 1000 gives
            // 80.
            return Scroller.ScrollRect.content.anchoredPosition.y - Scroller.ScrollSize;
        }

        private bool CanRefresh()
        {
            // Either operation in progress blocks both, so a refresh and a load never overlap.
            return supportRefresh && !IsRefreshing && !IsLoadingMore && header != null;
        }

        private bool CanLoadMore()
        {
            return supportLoadMore && !IsRefreshing && !IsLoadingMore && footer != null;
        }

        private void OnScrollerScrolled(EnhancedScroller s, Vector2 val, float scrollPosition)
        {
            // Inertial scrolling after release neither starts nor moves the header or footer.
            if (!dragging)
            {
                return;
            }
            float down = PulledDown();
            if (down > 0 && CanRefresh())
            {
                // OnStart runs once per drag, before the first OnScroll.
                if (!headerStarted)
                {
                    headerStarted = true;
                    header.OnStart(false);
                }
                // The distance is truncated to int, e.g. 80.6 becomes 80.
                header.OnScroll(false, (int)down);
            }
            float up = PulledUp();
            if (up > 0 && CanLoadMore())
            {
                if (!footerStarted)
                {
                    footerStarted = true;
                    footer.OnStart(false);
                }
                footer.OnScroll(false, (int)up);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = true;
            // Cleared so that each new drag starts its header or footer afresh.
            headerStarted = false;
            footerStarted = false;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
            // The distances are read at release, not the farthest point reached during the drag.
            float down = PulledDown();
            float up = PulledUp();
            if (headerStarted && CanRefresh())
            {
                // Passing finished as true tells the header the drag is over before it refreshes
                // or resets.
                header.OnScroll(true, (int)down);
                // Example: with a header 100 high, releasing at 120 refreshes, while releasing at
                // 60 resets the header.
                if (down >= header.Size())
                {
                    IsRefreshing = true;
                    header.OnRefresh();
                    // With no event set, IsRefreshing still stays true until RefreshComplete is
                    // called.
                    PullRefreshEvent?.OnRefresh(this, Scroller);
                }
                else
                {
                    header.OnReset();
                }
            }
            if (footerStarted && CanLoadMore())
            {
                footer.OnScroll(true, (int)up);
                // Example: with a footer 80 high, releasing 90 past the bottom loads more.
                if (up >= footer.Size())
                {
                    IsLoadingMore = true;
                    footer.OnLoadMore();
                    LoadMoreEvent?.OnLoadMore(this, Scroller);
                }
            }
            // Cleared so that a later drag must cross the edge again.
            headerStarted = false;
            footerStarted = false;
        }

        /// <summary>
        /// 下拉刷新的数据已回来：头部收起，尾部的"没有更多"提示也一并清掉
        /// </summary>
        public void RefreshComplete()
        {
            // Cleared before the header is told, so a new pull can start at once.
            IsRefreshing = false;
            if (header != null)
            {
                int delay = header.OnFinish();
                Collapse(delay, header.OnReset);
            }
            if (footer != null)
            {
                // The footer is reset at once, with no delay, which clears any "no more" hint.
                footer.OnReset();
            }
        }

        /// <summary>
        /// 上拉加载的数据已回来：hasMore 为 false 时尾部保持"没有更多"的提示
        /// </summary>
        public void LoadMoreComplete(bool hasMore)
        {
            IsLoadingMore = false;
            if (footer != null)
            {
                int delay = footer.OnFinish(hasMore);
                // With no more data, the footer keeps what OnFinish showed and gets no reset.
                if (hasMore)
                {
                    Collapse(delay, footer.OnReset);
                }
            }
        }

        // The delay returned by OnFinish is in milliseconds; 0 collapses at once.
        private void Collapse(int delay, System.Action reset)
        {
            // A coroutine cannot start on an inactive object, so in that case the reset happens at
            // once.
            if (delay <= 0 || !gameObject.activeInHierarchy)
            {
                reset();
                return;
            }
            StartCoroutine(CollapseLater(delay, reset));
        }

        private IEnumerator CollapseLater(int delay, System.Action reset)
        {
            // Example: 500 ms waits 0.5 seconds of scaled time, so the wait runs longer while
            // Time.timeScale is low.
            yield return new WaitForSeconds(delay / 1000f);
            reset();
        }
    }
}
