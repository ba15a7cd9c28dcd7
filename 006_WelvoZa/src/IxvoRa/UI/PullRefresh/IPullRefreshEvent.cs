/*
 * The page reloads its data, then calls RefreshComplete, which clears IsRefreshing.
 */
using EnhancedUI.EnhancedScroller;

namespace IxvoRa.UI.PullRefresh
{
    /// <summary>
    /// 下拉刷新回调：列表被拉过头部高度并松手时由 PullRefreshView 调用
    /// </summary>
    public interface IPullRefreshEvent
    {
        void OnRefresh(PullRefreshView refreshView, EnhancedScroller scroller);
    }
}
