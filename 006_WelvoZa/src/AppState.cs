/// <summary>
/// 本地应用列表显示状态：普通或删除（卸载）模式。
/// </summary>
public enum AppState
{
    normalStete = 0,
    deleteState = 1
}
