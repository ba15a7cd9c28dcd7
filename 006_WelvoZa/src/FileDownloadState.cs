/// <summary>
/// 下载任务的状态（随任务列表以数值存入 PlayerPrefs）
/// </summary>
public enum FileDownloadState
{
    /// <summary>等待下载</summary>
    tobeload,
    /// <summary>下载中</summary>
    loading,
    /// <summary>已暂停</summary>
    pause,
    /// <summary>已下载完成</summary>
    loaded,
    /// <summary>下载出错</summary>
    error,
    /// <summary>已删除</summary>
    deleted
}
