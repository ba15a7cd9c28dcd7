using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using BestHTTP;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;
#if UNITY_ANDROID
using KingdomIAP;
#endif
using WebP;

public class FileDownloadManager : Singleton<FileDownloadManager>
{
    private const string DOWNLOAD = "DOWNLOAD";


    /// <summary>
    /// 下载文件夹
    /// </summary>
    private static string persistentFilePath = Application.persistentDataPath;
    private FileDownloadTaskList fileDownloadTaskList = new FileDownloadTaskList();
    private Dictionary<FileDownloadTask, Texture2D> picDictionary = new Dictionary<FileDownloadTask, Texture2D>();
    private DownloadCallbackListenerProxy downlocadCallbackListener;
    private AndroidJavaClass mp4Downloader;
    public Action<FileDownloadTask> TaskStateChangedEvent;
    public Action<FileDownloadTask> TaskProcessChangedEvent;
    public Action<string> OnApkDownloadComplete;
    public Action OnApkDownloadFail;
    public Action<int> GetDowningNum;
    /// <summary>
    /// 当前正在下载视频
    /// </summary>
    public DownLoadVideoItem currentDownLoadVideo;
    private long currentDownloadFileTotalBytes;
    private long downloadedFileBytes;

    private StatisticBusiness statisticBusiness;
    private VideoDownloadSpeedQualityStatistic videoDownloadSpeedQualityStatistic;
    private int netSpeed;
    private bool hasAppear;

    private AndroidJavaClass Mp4Downloaders;
    private CancellationTokenSource downloadTokenSource;

    private LoginBusiness loginBusiness;
    private TheatreBusiness theatreBusiness;

    public void Init()
    {
        if (downlocadCallbackListener == null)
        {
            downlocadCallbackListener = new DownloadCallbackListenerProxy(OnDownloadComplete, OnDownloadError, OnDownloadProgress);
        }
        if (mp4Downloader == null)
        {
            mp4Downloader = JavaObjectContainer.Instance.Mp4Downloader;
        }
        if (statisticBusiness == null)
        {
            statisticBusiness = BusinessManager.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        if (loginBusiness == null)
        {
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (theatreBusiness == null)
        {
            theatreBusiness = BusinessManager.Instance.GetBusiness<TheatreBusiness>(BusinessName.TheatreBusiness);
        }
        Debug.Log("DEV SetDownload Listener ");
        mp4Downloader.CallStatic("SetDownloadCallbackListener", downlocadCallbackListener);

        //消息监听
        MessageCenter.Instance.RegistMessage("DOWNLOAD_COMPLETE", OnDownloadCallback);
        MessageCenter.Instance.RegistMessage("DOWNLOAD_ERROR", OnDownloadErrorMessage);
        MessageCenter.Instance.RegistMessage("DOWNLOAD_NONET", OnDownloadNoNetMessage);
        MessageCenter.Instance.RegistMessage("DOWNLOAD_DISK", OnDownloadDiskMessage);
        MessageCenter.Instance.RegistMessage("DOWNLOAD_NUM_CHANGE", OnDownloadNumChangeMessage);
        MessageCenter.Instance.RegistMessage("DOWNLOAD_TASK_PROGRESS_CHANGE", OnDownloadTaskProgressChangeMessage);
        MessageCenter.Instance.RegistMessage("DOWNLOAD_TASK_STATE_CHANGE", OnDownloadTaskStateChangeMessage);

        ReadDownloadedFile();
        DownloadNextFile(true);

    }

    public void OnRelease()
    {
        if (MessageCenter.Instance == null) return;
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_COMPLETE", OnDownloadCallback);
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_ERROR", OnDownloadErrorMessage);
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_NONET", OnDownloadNoNetMessage);
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_DISK", OnDownloadDiskMessage);
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_NUM_CHANGE", OnDownloadNumChangeMessage);
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_TASK_PROGRESS_CHANGE", OnDownloadTaskProgressChangeMessage);
        MessageCenter.Instance.UnRegistMessage("DOWNLOAD_TASK_STATE_CHANGE", OnDownloadTaskStateChangeMessage);
        WriteDownloadedFile();
    }


    /// <summary>
    /// 获取视频下载列表
    /// </summary>
    /// <returns></returns>
    public List<FileDownloadTask> GetVideoDownloadFile()
    {
        return fileDownloadTaskList.taskList.FindAll(item => item.fileType == FileType.VideoFile);
    }

    /// <summary>
    /// 获取Apk下载列表
    /// </summary>
    /// <returns></returns>
    public List<FileDownloadTask> GetApkDownloadFile()
    {
        return fileDownloadTaskList.taskList.FindAll(item => item.fileType == FileType.ApkFile);
    }

    //缓存Apk
    public void DownloadApkFile(string apkName, string downloadUrl)
    {
        string localPath = Path.Combine(persistentFilePath, apkName + ".apk");
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == localPath);
        if (task != null)
        {
            WindowManager.Instance.ShowToast(apkName + " 已经下载成功或已存在于下载列表中!", 3f);
            Debug.Log("DEV this url already downloaded or to be downlaod " + downloadUrl);
            if (task.state != FileDownloadState.loading)
            {
                ResumeDownload(task);
            }
            return;
        }

        task = new FileDownloadTask
        {
            fileType = FileType.ApkFile,
            contId = string.Empty,
            name = apkName,
            videoUrl = downloadUrl,
            videoPath = localPath,
            picUrl = string.Empty,
            state = FileDownloadState.tobeload,
            playMode = PlayModeEnum.Normal,
            playType = PlayTypeEnum.TwoD
        };

        fileDownloadTaskList.taskList.Add(task);
        WriteDownloadedFile();
        DownloadNextFile();
    }

    //缓存Video
    public void DownloadVideoFile(string name, string videoUrl, string picUrl, PlayModeEnum playMode, PlayTypeEnum playType, string contId,
        string assetId = null, string nameAll = null, bool isTV = false, int index = 0, string rateType = null)
    {
        videoDownloadSpeedQualityStatistic = statisticBusiness.StartRecordStatisticEvent<VideoDownloadSpeedQualityStatistic, VideoDownloadSpeedStatisticData>("VIDEO_DOWNLOAD_SPEED_QUALITY_STATISTIC");
        string videoPath = Path.Combine(persistentFilePath, name + ".mp4");
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == videoPath);
        if (task != null)
        {
            WindowManager.Instance.ShowToast(name + " 已经下载成功或已存在于下载列表中!", 3f);
            Debug.Log("DEV this url already downloaded or to be downlaod " + videoUrl);
            return;
        }

        task = new FileDownloadTask
        {
            fileType = FileType.VideoFile,
            contId = contId,
            assetId = assetId,
            name = name,
            videoUrl = videoUrl,
            videoPath = videoPath,
            picUrl = picUrl,
            state = FileDownloadState.tobeload,
            playMode = playMode,
            playType = playType,
            nameAll = nameAll,
            isTV = isTV,
            assetIndex = index,
            rateType = rateType,
        };

        MessageCenter.Instance.DispatchMessage(new DownloadNumChangeMessage(1), DispatchMessageType.Queued);
        Debug.Log("CreateDownload : " + task.name + task.state);
        new HTTPRequest(new Uri(picUrl), (req, resp) =>
        {
            if (resp == null) return;
            List<byte[]> fragments = resp.GetStreamedFragments();
            string picPath = Path.Combine(persistentFilePath, name + picUrl.Substring(picUrl.LastIndexOf('.'), picUrl.Length - picUrl.LastIndexOf('.')));
            using (FileStream fs = new FileStream(picPath, FileMode.Append))
            {
                foreach (byte[] data in fragments)
                {
                    fs.Write(data, 0, data.Length);
                }
            }
            if (resp.IsStreamingFinished)
            {
                task.picPath = picPath;
            }
        })
        {
            UseStreaming = true,
            StreamFragmentSize = 1 * 1024 * 1024,
            DisableCache = true
        }.Send();
        fileDownloadTaskList.taskList.Add(task);
        WriteDownloadedFile();
        DownloadNextFile();
        NetDelay(task);
    }

    /// <summary>
    /// 用取得的下载数据开始下载视频；剧集按 nameAll 归组，index 为第几集
    /// </summary>
    public void LoadPlayData(DownLoadPlayData downloadData, string name, string assetId, int index = 0)
    {
        DownloadVideoFile(name, downloadData.playUrl, downloadData.picture, downloadData.playMode, downloadData.playType, downloadData.loadData,
            assetId, downloadData.nameAll, downloadData.IsSerial, index);
    }

    //删除下载任务
    public void DeleteDownload(FileDownloadTask task)
    {
        Debug.Log("DeleteDownload : " + task.name);
        if (fileDownloadTaskList.taskList.Find(p => p == task) == null)
        {
            Debug.LogError("want to delete download fail,json dont exist:" + task.name);
            return;
        }
        bool wasLoaded = task.state == FileDownloadState.loaded;
        task.state = FileDownloadState.deleted;
        if (Mp4Downloaders == null)
        {
            Mp4Downloaders = JavaObjectContainer.Instance.Mp4Downloader;
        }
        MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(task), DispatchMessageType.Queued);
        fileDownloadTaskList.taskList.Remove(task);
        if (File.Exists(task.videoPath))
        {
            File.Delete(task.videoPath);
        }
        if (File.Exists(task.videoPath + ".temp"))
        {
            File.Delete(task.videoPath + ".temp");
        }
        if (File.Exists(task.picPath))
        {
            File.Delete(task.picPath);
        }
        if (task.fileType == FileType.VideoFile && !wasLoaded)
        {
            MessageCenter.Instance.DispatchMessage(new DownloadNumChangeMessage(-1), DispatchMessageType.Queued);
        }

        WriteDownloadedFile();
        DownloadNextFile();
        if (task != null)
        {
            Mp4Downloaders.CallStatic("CancelDownLoad", task.downloadId);
        }
    }

    //暂停下载
    public void PauseDownload(FileDownloadTask task)
    {
        Debug.Log("PauseDownload : " + task.name);
        if (fileDownloadTaskList.taskList.Find(p => p == task) == null)
        {
            Debug.LogError("want to pause download fail,json dont exist:" + task.name);
            return;
        }
        task.state = FileDownloadState.pause;
        MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(task), DispatchMessageType.Queued);
        AndroidJavaClass Mp4Downloader = JavaObjectContainer.Instance.Mp4Downloader;
        Debug.Log("PauseDownloadFile: " + task.name);
        Mp4Downloader.CallStatic("PauseDownLoad", task.downloadId);
        WriteDownloadedFile();
        DownloadNextFile();
    }
    //继续下载
    public void ResumeDownload(FileDownloadTask task)
    {
        Debug.Log("ResumeDownload : " + task.name);
        if (fileDownloadTaskList.taskList.Find(p => p == task) == null)
        {
            Debug.LogError("want to resume download fail,json dont exist:" + task.name);
            return;
        }
        task.state = FileDownloadState.tobeload;
        MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(task), DispatchMessageType.Queued);
        WriteDownloadedFile();
        DownloadNextFile();
        NetDelay(task);
    }

    private void DownloadNextFile(bool first = false)
    {
        FileDownloadTask curDownloading = fileDownloadTaskList.taskList.Find(p => p.state == FileDownloadState.loading);
        if (first)
        {
            if (curDownloading == null)
            {
                curDownloading = fileDownloadTaskList.taskList.Find(p => p.state == FileDownloadState.tobeload);
            }
            if (curDownloading == null) return;
        }
        else
        {
            if (curDownloading != null) return;
            curDownloading = fileDownloadTaskList.taskList.Find(p => p.state == FileDownloadState.tobeload);
            if (curDownloading == null) return;
        }
        
        curDownloading.state = FileDownloadState.loading;
        MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(curDownloading), DispatchMessageType.Queued);
        WriteDownloadedFile();

        AndroidJavaClass Mp4Downloader = JavaObjectContainer.Instance.Mp4Downloader;
        Debug.Log("DEV StartDownloadFile : " + curDownloading.videoUrl + " " + curDownloading.videoPath);
        curDownloading.downloadId = Mp4Downloader.CallStatic<int>("DownloadFile", curDownloading.videoUrl, curDownloading.videoPath);
    }

    private void OnDownloadCallback(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_COMPLETE")
        {
            DownloadCompleteMessage msg = message as DownloadCompleteMessage;
            if (msg.task.fileType == FileType.ApkFile)
            {
                if (OnApkDownloadComplete != null)
                {
                    Debug.Log("DEV OnApkDownloadComplete:" + msg.task.videoPath);
                    OnApkDownloadComplete(msg.task.videoPath);
                }
            }
            else
            {
                WindowManager.Instance.ShowToast(msg.task.name + "下载完成!");
            }
        }
    }

    private void OnDownloadComplete(string filePath)
    {
        Debug.Log("OnDownloadComplete " + filePath);
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == filePath); 
        MessageCenter.Instance.DispatchMessage(new DownloadCompleteMessage(task), DispatchMessageType.Queued);
        task.state = FileDownloadState.loaded;
        MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(task), DispatchMessageType.Queued);
        WriteDownloadedFile();
        DownloadNextFile();
        if (task.fileType == FileType.ApkFile)
        {
            return;
        }

        if (task.fileType == FileType.VideoFile)
        {
            MessageCenter.Instance.DispatchMessage(new DownloadNumChangeMessage(-1), DispatchMessageType.Queued);
        }

        if (videoDownloadSpeedQualityStatistic != null)
        {
            statisticBusiness.UploadStatisticEvent<VideoDownloadSpeedQualityStatistic, VideoDownloadSpeedStatisticData>(videoDownloadSpeedQualityStatistic, new VideoDownloadSpeedStatisticData
            {
                size = currentDownloadFileTotalBytes.ToString(),
                rateType = task.rateType,
                ContentID = task.contId,
                downloadUrl = task.videoUrl,
                cacheFileName = task.videoPath,
                result = "0",
                downloadSession = Guid.NewGuid().ToString(),
                account = string.IsNullOrEmpty(loginBusiness.SecondaryToken?.userInfo?.mobile) ? "0" : loginBusiness.SecondaryToken?.userInfo?.mobile,
                networkType = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ? "Mobi" : "Wifi",
            });
        }
    }

    private void OnDownloadErrorMessage(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_ERROR")
        {
            if (OnApkDownloadFail != null)
            {
                OnApkDownloadFail();
            }
        }
    }

    private void OnDownloadError(string videoPath)
    {
        Debug.Log("OnDownloadError " + videoPath);
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == videoPath);
        if (task == null) return;
        task.state = FileDownloadState.error;
        if (videoPath.Contains(".apk")) {
            Debug.Log("QA APK下载任务出错");
            MessageCenter.Instance.DispatchMessage(new DownloadErrorMessage(), DispatchMessageType.Queued);
            MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(task), DispatchMessageType.Queued);
        } else {
            MessageCenter.Instance.DispatchMessage(new DownloadTaskStateChangeMessage(task), DispatchMessageType.Queued);
        }
        if (netSpeed < 100)
        {
            task.failReason = "网络异常";
        }
        WriteDownloadedFile();
        DownloadNextFile();

        if (task.fileType == FileType.VideoFile)
        {
            InteractionDownloadStatistic interactionDownloadStatistic = statisticBusiness.StartRecordStatisticEvent<InteractionDownloadStatistic, InteractionDownloadStatisticData>("INTERACTION_DOWNLOAD_STATISTIC");
            DownloadStatisticParams downloadStatisticParams = new DownloadStatisticParams();
            downloadStatisticParams.contentID = task.contId;
            downloadStatisticParams.reason = task.failReason;
            downloadStatisticParams.location = "MY_LOCALCACHE";
            downloadStatisticParams.requiredspaceinbytes = currentDownloadFileTotalBytes.ToString();
            downloadStatisticParams.butfreespaceinbytes = downloadedFileBytes.ToString();
            downloadStatisticParams.breakpointinbytes = "0";
            downloadStatisticParams.index = "0";
            downloadStatisticParams.downloadSession = Guid.NewGuid().ToString();
            statisticBusiness.UploadStatisticEvent<InteractionDownloadStatistic, InteractionDownloadStatisticData>(interactionDownloadStatistic, new InteractionDownloadStatisticData { eventParams = downloadStatisticParams });
        }
    }
    private void OnDownloadProgress(string videoPath, long sofar, long total)
    {
        Debug.Log("OnDownloadProgress:" + videoPath + " " + sofar + "/" + total);
        currentDownloadFileTotalBytes = total;
        downloadedFileBytes = sofar;
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == videoPath);
        if (task == null) return;
        task.progress = (int)((sofar * 100) / total);
        MessageCenter.Instance.DispatchMessage(new DownloadTaskProgressChangeMessage(task), DispatchMessageType.Queued);

        if (Mp4Downloaders == null)
        {
            Mp4Downloaders = JavaObjectContainer.Instance.Mp4Downloader;
        }
        netSpeed = Mp4Downloaders.CallStatic<int>("GetSpeed", task.downloadId);
    }

    private void ReadDownloadedFile()
    {
        if (PlayerPrefs.HasKey(DOWNLOAD))
        {
            string json = PlayerPrefs.GetString(DOWNLOAD);
            LogUtils.Log("Read Download Data:" + json);
            fileDownloadTaskList = JsonUtility.FromJson<FileDownloadTaskList>(json);
            for (int i = 0; i < fileDownloadTaskList.taskList.Count; ++i)
            {
                FileDownloadTask task = fileDownloadTaskList.taskList[i];
                if (task.picPath == "" && !string.IsNullOrEmpty(task.picUrl))
                {
                    new HTTPRequest(new Uri(task.picUrl), (req, resp) =>
                    {
                        List<byte[]> fragments = resp.GetStreamedFragments();
                        string picPath = Path.Combine(persistentFilePath, task.name + task.picUrl.Substring(task.picUrl.LastIndexOf('.'), task.picUrl.Length - task.picUrl.LastIndexOf('.')));
                        using (FileStream fs = new FileStream(picPath, FileMode.Append))
                        {
                            foreach (byte[] data in fragments)
                            {
                                fs.Write(data, 0, data.Length);
                            }
                        }
                        if (resp.IsStreamingFinished)
                        {
                            task.picPath = picPath;
                        }
                    })
                    {
                        UseStreaming = true,
                        StreamFragmentSize = 1 * 1024 * 1024,
                        DisableCache = true
                    }.Send();
                }
            }
        }
    }

    private void WriteDownloadedFile()
    {
        string json = JsonUtility.ToJson(fileDownloadTaskList);
        PlayerPrefs.SetString(DOWNLOAD, json);
        PlayerPrefs.Save();
        LogUtils.Log("Write Download Data:" + json);
    }

    public void GetPicture(FileDownloadTask task, Action<Texture2D> action)
    {
        if (picDictionary.ContainsKey(task))
        {
            Debug.Log("GetPicture from cache");
            action?.Invoke(picDictionary[task]);
        }
        else if (!string.IsNullOrEmpty(task.picPath))
        {
            Debug.Log("GetPicture from local " + task.picPath);
            Stream fileStream = new FileStream(task.picPath, FileMode.Open);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, bytes.Length);
            fileStream.Close();
            Texture2D tex = null;
            try
            {
                if (task.picPath.EndsWith(".webp"))
                {
                    Debug.LogError("picPath.EndsWith webp");
                    Status status;
                    tex = bytes.CreateTexture2DFromWebP(false, true, out status);
                }
                else
                {
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(bytes);
                    tex.Apply();
                }

                picDictionary.Add(task, tex);
                action?.Invoke(tex);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message + string.Format(" picture path:{0}", task.picPath));
                action?.Invoke(null);
            }
        }
        else
        {
            Debug.Log("GetPicture from web");
            HTTPController.Instance.GetPicture(task.picUrl, (Texture2D tex) =>
            {
                picDictionary.Add(task, tex);
                action?.Invoke(tex);
            });
        }
    }

    private async void NetDelay(FileDownloadTask task)
    {
        int count = 0;
        while (task.state == FileDownloadState.loading)
        {
            if (!theatreBusiness.GetFreeDiskSpace())
            {
                MessageCenter.Instance.DispatchMessage(new DownloadFullDiskMessage(), DispatchMessageType.Queued);
            }
            await Task.Delay(1000);
            if (netSpeed < 100)
            {
                if (count < 10)
                {
                    count++;
                }
                else
                {
                    MessageCenter.Instance.DispatchMessage(new DownloadNoNetMessage(), DispatchMessageType.Queued);
                    count = 0;
                }
            }
        }
    }

    private void OnDownloadNoNetMessage(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_NONET")
        {
            WindowManager.Instance.ShowToast("网络较差!");
        }
    }

    private void OnDownloadDiskMessage(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_DISK")
        {
            WindowManager.Instance.ShowToast("内存仅剩5%，已暂停下载!");
            for (int i = 0; i < fileDownloadTaskList.taskList.Count; ++i)
            {
                if (fileDownloadTaskList.taskList[i].state != FileDownloadState.loaded && fileDownloadTaskList.taskList[i].state != FileDownloadState.error)
                {
                    PauseDownload(fileDownloadTaskList.taskList[i]);
                }
            }
        }
    }

    public CheckVideoExist OnDownVideoCheck(string name)
    {
        string videoPath = Path.Combine(persistentFilePath, name + ".mp4");
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == videoPath);
        CheckVideoExist resultEnum = CheckVideoExist.None;
        if (task != null)
        {
            resultEnum = task.state == FileDownloadState.loaded
                ? CheckVideoExist.Exist
                : CheckVideoExist.Downloading;
            return resultEnum;
        }

        return resultEnum;
    }

    public FileDownloadTask OnVideoExist(string videoName)
    {
        string videoPath = Path.Combine(persistentFilePath, videoName + ".mp4");
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == videoPath);
        if (task != null && task.state==FileDownloadState.loaded)
        {
            return task;
        }
        return null;
    }

    public FileDownloadTask OnVideoExistAllstate(string videoName)
    {
        string videoPath = Path.Combine(persistentFilePath, videoName + ".mp4");
        FileDownloadTask task = fileDownloadTaskList.taskList.Find(p => p.videoPath == videoPath);
        if (task != null)
        {
            return task; 
        }

        return null;
    }

    /// <summary>
    /// 返回所有的下载任务
    /// </summary>
    /// <returns></returns>
    public List<FileDownloadTask> FileDownloads()
    {
        return fileDownloadTaskList.taskList;
    }

    /// <summary>
    /// APK 除外，下载中的任务数量
    /// </summary>
    /// <returns></returns>
    public int FileDownloadsCount()
    {
        int downloadCount = 0;
        for (int i = 0; i < fileDownloadTaskList.taskList.Count; ++i)
        {
            if (fileDownloadTaskList.taskList[i].state != FileDownloadState.loaded &&
                fileDownloadTaskList.taskList[i].state != FileDownloadState.error &&
                fileDownloadTaskList.taskList[i].fileType != FileType.ApkFile)
            {
                downloadCount++;
            }
        }

        return downloadCount;
    }

    private void OnDownloadNumChangeMessage(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_NUM_CHANGE")
        {
            DownloadNumChangeMessage msg = message as DownloadNumChangeMessage;
            GetDowningNum?.Invoke(msg.num);
        }
    }

    private void OnDownloadTaskStateChangeMessage(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_TASK_STATE_CHANGE")
        {
            DownloadTaskStateChangeMessage msg = message as DownloadTaskStateChangeMessage;
            TaskStateChangedEvent?.Invoke(msg.task);
        }
    }

    private void OnDownloadTaskProgressChangeMessage(AbstractMessage message)
    {
        if (message.messageName == "DOWNLOAD_TASK_PROGRESS_CHANGE")
        {
            DownloadTaskProgressChangeMessage msg = message as DownloadTaskProgressChangeMessage;
            TaskProcessChangedEvent?.Invoke(msg.task);
        }
    }
}
