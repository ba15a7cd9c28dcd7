/*
 * The page loads its next data, then calls LoadMoreComplete, which clears IsLoadingMore.
 */
using EnhancedUI.EnhancedScroller;

namespace IxvoRa.UI.PullRefresh
{
    /// <summary>
    /// 上拉加载回调：列表被拉过底部高度并松手时由 PullRefreshView 调用
    /// </summary>
    public interface ILoadMoreEvent
    {
        void OnLoadMore(PullRefreshView refreshView, EnhancedScroller scroller);
    }
}
