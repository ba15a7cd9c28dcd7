/// <summary>
/// 应用详情页下载/安装状态。
/// </summary>
public enum AppDownUIStateEnum
{
    /// <summary>
    /// none is the first member, so it has the value 0 that an unset field holds.
    /// </summary>
    none,
    uninstalled,
    downloading,
    downloadingPause,
    downFinish,
    installed,
    needupdate,
    updating,
    updatingPause
}
