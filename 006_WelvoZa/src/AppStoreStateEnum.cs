/// <summary>
/// 应用市场界面状态。
/// </summary>
public enum AppStoreStateEnum
{
    none,
    notready,
    ready
}
