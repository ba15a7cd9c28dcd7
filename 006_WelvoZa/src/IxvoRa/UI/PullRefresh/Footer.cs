/*
 * Base for load-more footers that PullRefreshView drives through the abstract callbacks; OnFinish
 * returns the milliseconds to wait before OnReset when more data remains.
 */
using UnityEngine;

namespace IxvoRa.UI.PullRefresh
{
    /// <summary>
    /// 上拉加载的尾部。PullRefreshView 依次调用：OnStart（开始上拉）、OnScroll（拉动中）、
    /// OnLoadMore（松手开始加载）、OnFinish（加载结束，hasMore 为 false 表示没有更多数据）、OnReset（收起）。
    /// </summary>
    public abstract class Footer : MonoBehaviour
    {
        /// <summary>
        /// 触发加载需要拉过的距离：尾部自身的高度
        /// </summary>
        public virtual int Size()
        {
            RectTransform rectTransform = transform as RectTransform;
            // The height is truncated, e.g. 99.7 gives 99; without a RectTransform it is 0, so any
            // pull qualifies.
            return rectTransform != null ? (int)rectTransform.rect.height : 0;
        }

        public abstract void OnStart(bool automatic);

        public abstract void OnScroll(bool finished, int scrolled);

        public abstract void OnLoadMore();

        public abstract int OnFinish(bool hasMore);

        public abstract void OnReset();
    }
}
