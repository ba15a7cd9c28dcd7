/// <summary>
/// 视频在下载列表中的情况：FileDownloadManager.OnDownVideoCheck 给出 None/Exist/Downloading，
/// 选集条目以 Downed/Downing 读同一个值
/// </summary>
public enum CheckVideoExist
{
    None,
    Exist,
    Downloading,
    Downed = Exist,
    Downing = Downloading
}
