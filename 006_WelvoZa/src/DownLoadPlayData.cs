/// <summary>
/// 开始下载一个视频所需的数据：下载地址、名称与海报、播放模式，剧集时还有总集数与第几集
/// （TheatreBusiness 取得下载地址后填好，交给 FileDownloadManager.LoadPlayData）
/// </summary>
public class DownLoadPlayData
{
    /// <summary>
    /// 下载地址
    /// </summary>
    public string playUrl;
    /// <summary>
    /// 下载的内容ID
    /// </summary>
    public string loadData;
    public string nickName;
    public string userId;
    public string name;
    public string picture;
    /// <summary>
    /// 剧集的总名称（用于推荐数据和按剧集归组）
    /// </summary>
    public string nameAll;
    public PlayModeEnum playMode;
    public PlayTypeEnum playType;
    /// <summary>
    /// 总集数
    /// </summary>
    public int TotalEps;
    /// <summary>
    /// 已更新集数
    /// </summary>
    public int SyncEps;
    public bool IsSerial;
    /// <summary>
    /// 第几集（从0开始）
    /// </summary>
    public int index;
}
