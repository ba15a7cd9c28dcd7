/// <summary>
/// 搜索界面状态: the search page (input, history, hot words) and the results page.
/// </summary>
public enum SearchWindowStateEnum
{
    SearchState,
    SearchResourceState,
}
