/*
 * Defines serializable records for downloads: each FileDownloadTask holds one download's source
 * URLs, local paths, progress, state and playback settings, and two identically shaped wrapper
 * classes each hold a list of them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DownloadTaskJson
{
    public List<FileDownloadTask> taskList = new List<FileDownloadTask>();
}
[Serializable]
public class FileDownloadTask
{
    public string contId;
    public string name;
    public string videoUrl;
    public string videoPath;
    public string picUrl;
    public string picPath;
    public int progress;
    public FileDownloadState state;
    public PlayModeEnum playMode;
    public PlayTypeEnum playType;
    public int downloadId;
    public string failReason;
    public string assetId;
    public int assetIndex;
    public string nameAll;
    public bool isTV;
    /// <summary>
    /// Tasks created without setting this field count as video files.
    /// </summary>
    public FileType fileType = FileType.VideoFile;
    public string rateType;
}
[Serializable]
public class FileDownloadTaskList
{
    public List<FileDownloadTask> taskList = new List<FileDownloadTask>();
}
