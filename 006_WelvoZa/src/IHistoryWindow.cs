/// <summary>
/// 历史类窗口（播放历史、收藏）：HistoryWindowBase 在窗口回到栈顶时让它刷新
/// </summary>
public interface IHistoryWindow
{
    void RefreshWindow();
}
