/// <summary>
/// 下载任务的文件类型
/// </summary>
public enum FileType
{
    VideoFile,
    ApkFile
}
