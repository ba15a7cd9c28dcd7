/*
 * Plain data grouping downloaded video tasks under one shared name.
 */
using System.Collections.Generic;

public class DownLoadVideoItem
{
    public string Name;
    public List<FileDownloadTask> VideoDownloadTasks;
    public int Count;
    public bool IsTV;
}
