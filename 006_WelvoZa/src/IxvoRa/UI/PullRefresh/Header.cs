/*
 * Base for pull-to-refresh headers driven by PullRefreshView; a refresh starts only if the release
 * distance reaches Size.
 */
using UnityEngine;

namespace IxvoRa.UI.PullRefresh
{
    /// <summary>
    /// 下拉刷新的头部。PullRefreshView 依次调用：OnStart（开始下拉）、OnScroll（拉动中）、
    /// OnRefresh（松手开始刷新）、OnFinish（刷新结束，返回收起前的延时毫秒）、OnReset（收起）。
    /// </summary>
    public abstract class Header : MonoBehaviour
    {
        /// <summary>
        /// 触发刷新需要拉过的距离：头部自身的高度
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

        public abstract void OnRefresh();

        public abstract int OnFinish();

        public abstract void OnReset();
    }
}
