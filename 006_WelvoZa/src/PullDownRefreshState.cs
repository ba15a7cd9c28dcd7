/// <summary>
/// 列表当前的拉取方式：普通加载、下拉刷新、上拉加载更多
/// </summary>
public enum PullDownRefreshState
{
    DEFAULT,
    PULLREFRESH,
    LOADMORE
}
