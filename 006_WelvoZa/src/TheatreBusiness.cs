/*
 * Business logic for the theatre screens. Init fetches the login, statistic and history businesses
 * and subscribes to DataManager's content-info and recommendation events. Requests go out through
 * HTTPController. Their callbacks store results (CurrentContentInfoData, CurrentSeriesPlayData)
 * and raise the public Action properties that the views listen to. When content info arrives, it
 * is stored, VideoSourceAdapter.currentVideo is aligned with it, listeners are notified and the
 * episode index is recomputed. Paging, episode-index and download methods read
 * CurrentContentInfoData, mostly without null checks. Content info, or the locally built download
 * list, must therefore be loaded first.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using DG.Tweening;
using UnityEngine;

using Debug = UnityEngine.Debug;
using System.Linq;
using IxvoRa.Class;
using IxbeTiaNet.Log.UITools.Search.GetReqTest;

/// <summary>
/// 戏院业务逻辑脚本 戏院相关基本的请求处理 戏院公共数据的部分处理 都可以写在这里
/// </summary>
public class TheatreBusiness : BusinessBase
{
    public Action<bool> ShowPosters;
    public Action<List<string>> GetPosterPictrueUrls;
    /// <summary>
    /// Defaults to Play until a caller changes it.
    /// </summary>
    public EpisodeItemClick episodeItemClick = EpisodeItemClick.Play;
    LoginBusiness loginBusiness;
    HistoryBusiness historyBusiness;
    StatisticBusiness statisticBusiness;

    // 电影播放返回自定义码
   // 电影播放返回自定义message映射
    Dictionary<string, string> errorCodeDic = new Dictionary<string, string>
    {
        {"401","请求参数已过期" },
        {"403","由于版权问题，该节目不可在当前地区播放" },
        {"404","缺少可用的煤体文件" },
        {"409","由于版权问题，请登录后观看" },
    };

    /// <summary>
    /// 清晰度类型
    /// </summary>
    public string CurrentRateType { get; set; }

    /// <summary>
    /// 编码类型 H264 以及 H265 
    /// </summary>
    public PlayModeEnum CurrentPlayMode { get; set; }

    /// <summary>
    /// 2D或者3D
    /// </summary>
    public PlayTypeEnum CurrentPlayType { get; set; }
    /// <summary>
    /// 电影详情数据
    /// </summary>
    public ContentInfoData CurrentContentInfoData { get; set; }
    /// <summary>
    /// 当前播放视频url数据
    /// </summary>
    public SeriesPlayData CurrentSeriesPlayData { get; set; }

    /// <summary>
    /// 开始下载剧集 点击开始下载回调
    /// </summary>
    public Action<string> OnStartDownloadVideo { get; set; }
    /// <summary>
    /// 推荐电影数据
    /// </summary>
    public Action<List<PortalContentVO>> OnMovieRecommendData { get; set; }
    /// <summary>
    /// 获取详情数据回调 用于刷新详情界面
    /// </summary>
    public Action<ContentInfoData> OnGetContentInfoData { get; set; }
    /// <summary>
    /// 获取播放地址 刷新auth播放链接
    /// </summary>
    public Action<SeriesPlayData> OnGetPlayUrlData { get; set; }
    /// <summary>
    /// 通过Id查找下标 通过contId 刷新集数下标
    /// </summary>
    public Action<int> OnGetEpisodeIndex { get; set; }

    /// <summary>
    /// 获取画质回调
    /// </summary>
    public Action<List<SeriesDownRateData>> OnGetDownRateData { get; set; }

    /// <summary>
    /// 观察正操作的是下载按钮还是离线按钮
    /// </summary>
    public Action<bool> IsDown { get; set; }

    /// <summary>
    ///  是否切换为离线状态 true为离线 第二个字段为当前剧集的信息 第三个字段为是否可以播放的回调 第四个字段为切换失败的回调
    /// </summary>
    public Action<bool, IndexSeriesData, Action<bool>, Action<string>> ToggleClick { get; set; }

    /// <summary>
    /// 检查当前点击的剧集是否已经在下载
    /// </summary>
    public Action<bool> OnDownVideoCheckState { get; set; }


    /// <summary>
    /// 获取下载剧集回调
    /// </summary>
    public Action<ContentInfoData> OnGetDownloadContentInfoData { get; set; }

    public Action<IndexSeriesData> ItemCallBack { get; set; }
    #region 生命周期
    public override void Init()
    {
        // The base setup runs first. Lookups only fill empty fields, but the two event
        // subscriptions below are added again on every Init call, which doubles the callbacks.
        base.Init();
        //获取账户信息
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }

        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }

        DataManager.Instance.OnContentInfoReveiced += OnGetContentInfoCallBack;

        DataManager.Instance.OnMovieRecommendReveiced += OnMovieRecommendRecieved;
    }
    #endregion
    #region 与服务器交互获得querydate

    /// <summary>
    /// 检查下载状态并获取下载链接
    /// </summary>
    /// <param name="failCallback"></param>
    public void GetDownloadData(string rateType, Action<string> failCallback, IndexSeriesData indexSeriesData = null)
    {

        // 电影详情数据
        string contId = indexSeriesData != null ? indexSeriesData.seriesData.contId : VideoSourceAdapter.currentVideo.contId;
        // Each value comes from the chosen episode when one is passed, otherwise from the current
        // video. The picture comes from picture_H_low for an episode but from pictureUrl for the
        // video.
        string name = indexSeriesData != null ? indexSeriesData.seriesData.name : VideoSourceAdapter.currentVideo.name;
        string assetId = indexSeriesData != null ? indexSeriesData.seriesData.assetId : VideoSourceAdapter.currentVideo.assetId;
        string picture = indexSeriesData != null ? indexSeriesData.seriesData.picture_H_low : VideoSourceAdapter.currentVideo.pictureUrl;

        // This is read before the login check, so CurrentContentInfoData must be set even when the
        // user turns out not to be logged in.
        string nameAll = CurrentContentInfoData.name;//用于推荐数据
        var contentInfo = CurrentContentInfoData;
        var isTv = this.CheckIsTV();

        // Stored one-based so that 0 can mean a movie. The episode at list position 4 gives 5
        // here.
        var index = indexSeriesData != null ? indexSeriesData.index + 1 : 0;

        // Captured before the request so the callback uses the modes chosen at click time, even if
        // the properties change while the request is pending.
        PlayModeEnum playMode = this.CurrentPlayMode;
        PlayTypeEnum playType = this.CurrentPlayType;


        // When the user is not logged in, only a toast is shown and failCallback is not called.
        if (!loginBusiness.IsLogin)
        {
            Singleton<WindowManager>.Instance.ShowToast("请先登录", 2, -20);
            return;
        }


        HTTPController.Instance.GetDownloadUri(contId, rateType, (data) =>
        {
            var play = new DownLoadPlayData();
            play.playUrl = data.url;
            play.loadData = data.contId;
            play.nickName = AccountManager.Instance.DetailUserInfo?.sname;
            // Read when the response arrives, so the user must still have a secondary token then.
            play.userId = loginBusiness.SecondaryToken.userInfo.userId;
            play.name = name;
            play.picture = picture;
            play.nameAll = nameAll;
            play.playMode = playMode;
            play.playType = playType;
            // For a series, TotalEps is first set to 0 and then overwritten below with the episode
            // count. SyncEps keeps the series_num from the content stats.
            if (!isTv)
                play.TotalEps = contentInfo.stat.episode;
            else
            {
                play.TotalEps = 0;
                play.SyncEps = contentInfo.stat.series_num;
                play.IsSerial = true;
            }
            if (isTv)
            {
                play.TotalEps = contentInfo.seriesDatas.Count;
                // Converts back to zero-based: 5 becomes 4. The one-based value is still passed to
                // __Download.
                play.index = index - 1;
                statisticBusiness.SetStatisticSeriesLoadEvent(playType == PlayTypeEnum.ThreeD);
                __Download(play, name, assetId, index);
            }
            else
            {
                // A movie download is recorded with its own statistic event and uses __Download's
                // default index of 0.
                statisticBusiness.SetStatisticMovieLoadEvent(playType == PlayTypeEnum.ThreeD);
                __Download(play, name, assetId);
            }
        },
        failCallback);
    }

    /// <summary>
    /// 获取猜你喜欢
    /// </summary>
    public void GetGuessYouLikeData()
    {

        HTTPController.Instance.GetGuessYouLike("", 3);
    }

    /// <summary>
    /// 获取影片推荐信息
    /// </summary>
    public void GetMovieRecommend()
    {
        VideoSource video = VideoSourceAdapter.GetCurrentVideo();
        String contId = video.contId;
        // The source kind is sent as the enum member's name. The result comes back through
        // MovieReconmmendCallback.
        HTTPController.Instance.MovieRecommend(contId, video.sourceEnum.ToString(), MovieReconmmendCallback);
    }


    /// <summary>
    /// 获取推荐电影回调
    /// </summary>
    /// <param name="jsonDate"></param>
    private void MovieReconmmendCallback(string jsonDate)
    {
        // Expects the response to be a JSON object holding the list under a data key.
        JsonData obj = JsonMapper.ToObject(jsonDate);
        List<PortalContentVO> dataList = JsonMapper.ToObject<List<PortalContentVO>>(obj["data"].ToJson());
        // Goes through the DataManager event that Init subscribed to, which in turn reaches
        // OnMovieRecommendData.
        DataManager.Instance.OnMovieRecommendReveiced?.Invoke(dataList);
    }

    #endregion

    #region 与服务器交互获取播放地址
    /// <summary>
    /// 获取播放地址
    /// </summary>
    public void GetPlayUrl(string rateType = null)
    {
        VideoSource video = VideoSourceAdapter.GetCurrentVideo();

        string contId = video.contId;
        string assetId = video.assetId;
        Debug.Log("GetPlayUrl " + contId + " " + assetId);
        // An explicit rateType always wins. Otherwise new content, or a different assetId, resets
        // to "6". The same asset keeps the previous rate and falls back to "6" only if there was
        // none. Example: null argument, same assetId and stored "4" leaves "4".
        if (CurrentContentInfoData == null)
        {
            CurrentRateType = rateType != null ? rateType : "6";
        }
        else
        {
            if (CurrentContentInfoData.assetId != assetId)
            {
                CurrentRateType = rateType != null ? rateType : "6";
            }
            else
            {
                CurrentRateType = rateType != null ? rateType : CurrentRateType != null ? CurrentRateType : "6";
            }
        }


        // Success stores the play data and raises OnGetPlayUrlData. Failure shows a toast mapped
        // from the returned code.
        HTTPController.Instance.GetPlayRate(contId,
            CurrentRateType, OnGetPlayUrlDataCallback, OnFailGetPlayUrlDataCallback);
    }
    /// <summary>
    /// 获取详情
    /// </summary>
    public void GetContentInfoData()
    {

        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        Debug.Log("videoSource=" + VideoSourceAdapter.GetCurrentVideo().sourceEnum);
        //从视频来源数据中获取数据
        string contId = videoSource.contId;

        // No callback is passed. The result is picked up through
        // DataManager.OnContentInfoReveiced, which Init routed to OnGetContentInfoCallBack.
        HTTPController.Instance.GetContentInfo(contId);
    }

    /// <summary>
    /// 设置播放下一对应剧集视频数据
    /// isFromDownload:从下载列表进入
    /// </summary>
    public void SetOnlineNextVideoData(bool isFromDownload = false)
    {
        UnityEngine.Debug.Log("XJW Set Next Video Data");
        // Nothing happens without content info or for a movie. Only a series advances.
        if (CurrentContentInfoData == null)
            return;

        if (CheckIsTV())
        {
            string currentContId = VideoSourceAdapter.currentVideo.contId;
            UnityEngine.Debug.Log("XJW Set Next Video Data " + (currentContId));

            for (int index = 0; index < CurrentContentInfoData.seriesDatas.Count; index++)
            {
                Debug.Log(CurrentContentInfoData.seriesDatas[index].contId);
                if (currentContId == CurrentContentInfoData.seriesDatas[index].contId)
                {
                    // On the last episode the current video is left unchanged.
                    if (index == CurrentContentInfoData.seriesDatas.Count - 1)
                    {
                        return;
                    }
                    string contId = CurrentContentInfoData.seriesDatas[index + 1].contId;
                    string picture_H_low = CurrentContentInfoData.seriesDatas[index + 1].picture_H_low;
                    string name = CurrentContentInfoData.seriesDatas[index + 1].name;
                    // The next episode is looked up by name in the download queue. Absent gives
                    // OnlineTV; present gives DownAssetsTV when entered from the download list and
                    // DownOnlineTV otherwise.
                    PlaySourceEnum sourceEnum = (OnCheckVideoExist(name)==null ?PlaySourceEnum.OnlineTV:isFromDownload?PlaySourceEnum.DownAssetsTV:PlaySourceEnum.DownOnlineTV);
                    VideoSourceAdapter.currentVideo.SetContId(contId).SetName(name).SetPictrue(picture_H_low).SetSourceEnum(sourceEnum).Save();
                    // Tells listeners the new episode position through OnGetEpisodeIndex.
                    CaculateEpisodeIndexAsync();
                    return;
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// 清除SeriesPlayData
    /// </summary>
    public void ClearSeriesPlayData()
    {
        CurrentSeriesPlayData = null;
    }

    /// <summary>
    /// 清除播放相关数据
    /// </summary>
    public void ClearPlayerData()
    {
        // With the rate cleared, the next GetPlayUrl uses "6" unless one is passed.
        CurrentRateType = null;
        CurrentSeriesPlayData = null;
    }
    /// <summary>
    /// 清除详情界面数据
    /// </summary>
    public void ClearAllData()
    {
        // Clearing content info as well makes the next GetPlayUrl treat the video as new content.
        CurrentContentInfoData = null;
        ClearPlayerData();
    }

    /// <summary>
    /// 是否需要显示开通vip弹窗
    /// </summary>
    public TrialType IsNeedToShowVipNotification()
    {
        var type = TrialType.none;
        // No trial prompt is possible until play data has been fetched.
        if (CurrentSeriesPlayData == null)
            return type;

        if (CurrentContentInfoData != null)
        {
            // A trial is marked by preview=1 in the play URL. USE_TICKET gives ticket; VIP and any
            // other tip code give vip. Without preview=1 the result is none.
            switch (CurrentContentInfoData.tip_code)
            {
                case "USE_TICKET":
                    type = CurrentSeriesPlayData.playUrl.Contains("preview=1") ? TrialType.ticket : TrialType.none;
                    break;
                case "VIP":
                    type = CurrentSeriesPlayData.playUrl.Contains("preview=1") ? TrialType.vip : TrialType.none;
                    break;
                default:
                    type = CurrentSeriesPlayData.playUrl.Contains("preview=1") ? TrialType.vip : TrialType.none;
                    break;
            }
        }
        else
        {
            if (CurrentSeriesPlayData.playUrl.Contains("preview=1"))
            {
                type = TrialType.vip;
            }
            else
            {
                type = TrialType.none;
            }
        }
        return type;

    }

    #region 业务逻辑获取数据
    /// <summary>
    /// 根据下标获取剧集数据
    /// </summary>
    public List<IndexSeriesData> GetIndexSeriesData(int pageIndex, bool isDownload = false)
    {
        List<SeriesData> allListData = CurrentContentInfoData.seriesDatas;
        // Pages hold 36 episodes. With 80 episodes, page 2 has (2+1)*36=108 > 80, so it takes
        // GetRange(72, 80%36=8). With 72 episodes, page 2 takes GetRange(72, 0), which is an empty
        // list.
        List<SeriesData> listData = (pageIndex + 1) * 36 > allListData.Count ?
            allListData.GetRange(pageIndex * 36, allListData.Count % 36) :
            allListData.GetRange(pageIndex * 36, 36);
        List<IndexSeriesData> listIndexData = new List<IndexSeriesData>();
        for (int j = 0; j < listData.Count; j++)
        {
            IndexSeriesData indexData = new IndexSeriesData();
            (indexData.index, indexData.seriesData) = isDownload ? (listData[j].assetIndex - 1, listData[j]) : (pageIndex * 36 + j, listData[j]);
            listIndexData.Add(indexData);
        }
        return listIndexData;
    }

    /// <summary>
    /// 得到集数范围组件分页数据
    /// </summary>
    /// <returns></returns>
    public List<EpisodeRangeData> GetEpisodeRangeData()
    {
        int TotalCount = CurrentContentInfoData.seriesDatas.Count;
        // Page count rounds up: 80 episodes give 3 pages, and 0 episodes give an empty list.
        int page = Mathf.CeilToInt(TotalCount / 36f);
        List<EpisodeRangeData> rangeDataList = new List<EpisodeRangeData>();
        for (int i = 0; i < page; i++)
        {
            EpisodeRangeData data = new EpisodeRangeData();
            data.index = i;
            data.totalCount = TotalCount;
            rangeDataList.Add(data);
        }
        return rangeDataList;
    }

    /// <summary>
    /// 判断当前是否是连续剧
    /// </summary>
    /// <returns></returns>
    private bool CheckIsTV()
    {
        if (CurrentContentInfoData == null)
        {
            return false;
        }
        // More than one entry counts as a series, so single-episode content is handled as a movie.
        if (CurrentContentInfoData.seriesDatas.Count > 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 拓展视频详情数据
    /// </summary>
    private void FillMoreMovieInfo()
    {
        if (CurrentContentInfoData == null)
            return;
        var sourceEnum = VideoSourceAdapter.currentVideo.sourceEnum;
        if (CurrentContentInfoData.seriesDatas.Count > 1)
        {
            string contId = VideoSourceAdapter.currentVideo.contId;
            // The current episode is kept if it belongs to this content. Otherwise the first
            // episode is used. Name and picture are rewritten either way.
            SeriesData seriesData = CurrentContentInfoData.seriesDatas.Find(item => item.contId == contId);
            if (seriesData == null)
            {
                Debug.Log("XJW DataNotFound");
                SeriesData data = CurrentContentInfoData.seriesDatas[0];
                VideoSourceAdapter.currentVideo.SetContId(data.contId).SetPictrue(data.picture_H_low).SetName(data.name).Save();
            }
            else
            {
                Debug.Log("XJW DataFound");
                VideoSourceAdapter.currentVideo.SetContId(seriesData.contId).SetPictrue(seriesData.picture_H_low).SetName(seriesData.name).Save();
            }
            // Download-related sources become DownOnlineTV. The enum's zero value is kept as is,
            // and every other source becomes OnlineTV.
            if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.DownAssetsOnline || VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.DownOnlineTV)
            {
                sourceEnum = PlaySourceEnum.DownOnlineTV;
            }
            else
            {
                sourceEnum = VideoSourceAdapter.currentVideo.sourceEnum == 0 ? 0 : PlaySourceEnum.OnlineTV;
            }
            VideoSourceAdapter.currentVideo.SetSourceEnum(sourceEnum).Save();
        }
        else
        {
            // The movie case follows the same rule with DownOnlineMovie and OnlineMovie, and
            // always takes name and picture from the first entry.
            if (VideoSourceAdapter.currentVideo.sourceEnum == PlaySourceEnum.DownAssetsOnline||VideoSourceAdapter.currentVideo.sourceEnum==PlaySourceEnum.DownOnlineMovie)
            {
                sourceEnum = PlaySourceEnum.DownOnlineMovie;
            }
            else
            {
                sourceEnum = VideoSourceAdapter.currentVideo.sourceEnum == 0 ? 0 : PlaySourceEnum.OnlineMovie;
            }
            SeriesData data = CurrentContentInfoData.seriesDatas[0];
            VideoSourceAdapter.currentVideo.SetSourceEnum(sourceEnum).SetPictrue(data.picture_H_low).SetName(data.name).Save();
        }
    }

    /// <summary>
    /// 通过contId找到剧集下标
    /// </summary>
    public int CaculateEpisodeIndex(bool isDownload = false)
    {
        string contId = VideoSourceAdapter.currentVideo.contId;
        // A download list is searched even if it holds a single episode.
        bool isTv = isDownload || this.CheckIsTV();
        int index = -1;
        Debug.Log("XJW DataCountId CaculateEpisodeIndex: " + contId);

        if (isTv)
        {
            string currentContId = VideoSourceAdapter.currentVideo.contId;
            // The loop does not stop at a match, so the last matching position wins. The result
            // stays -1 for no match or for a movie.
            for (int i = 0; i < CurrentContentInfoData.seriesDatas.Count; i++)
            {
                if (currentContId == CurrentContentInfoData.seriesDatas[i].contId)
                {
                    index = i;
                }
            }
        }
        return index;
    }
    /// <summary>
    /// Same search, but the result goes to OnGetEpisodeIndex, and only for a series. A movie raises
    /// nothing.
    /// </summary>
    private void CaculateEpisodeIndexAsync(bool isDownload = false)
    {
        string contId = VideoSourceAdapter.currentVideo.contId;
        bool isTv = isDownload || this.CheckIsTV();
        int index = -1;
        Debug.Log("XJW DataCountId CaculateEpisodeIndexAsync: " + contId);

        if (isTv)
        {
            string currentContId = VideoSourceAdapter.currentVideo.contId;
            for (int i = 0; i < CurrentContentInfoData.seriesDatas.Count; i++)
            {
                if (currentContId == CurrentContentInfoData.seriesDatas[i].contId)
                {
                    index = i;
                }
            }
            OnGetEpisodeIndex?.Invoke(index);
        }
    }

    private void OnGetContentInfoCallBack(ContentInfoData content)
    {
        CurrentContentInfoData = content;
        // The current video is aligned before listeners run, so the refreshed views see the
        // matching contId, name and source.
        FillMoreMovieInfo();

        // The delegate is copied to a local so a listener that unsubscribes meanwhile cannot null
        // it between the check and the call.
        var action = OnGetContentInfoData;
        action?.Invoke(content);

        // The index is computed last, from the current video as FillMoreMovieInfo left it.
        CaculateEpisodeIndexAsync();
    }

    private void OnMovieRecommendRecieved(List<PortalContentVO> dataList)
    {
        if (OnMovieRecommendData != null)
        {
            OnMovieRecommendData(dataList);
        }
    }

    /// <summary>
    /// 获取播放地址成功回调
    /// </summary>
    private void OnGetPlayUrlDataCallback(SeriesPlayData seriesPlayData)
    {
        CurrentSeriesPlayData = seriesPlayData;
        var action = OnGetPlayUrlData;
        action?.Invoke(seriesPlayData);
    }


    /// <summary>
    /// 获取播放地址失败回调
    /// </summary>
    private void OnFailGetPlayUrlDataCallback(string s)
    {
        Debug.Log("OnFailGetPlayUrlDataCallback:" + s);
        if (errorCodeDic.ContainsKey(s))
        {

            Singleton<WindowManager>.Instance.ShowPlayTypeToast(errorCodeDic[s],2);
        }
        else
        {
            Singleton<WindowManager>.Instance.ShowPlayTypeToast("获取播放地址错误:" + s,2);
        }
    }
    #endregion
    #region 业务逻辑获取数据
    /// <summary>
    /// 获取海报图片
    /// </summary>
    /// <param name="successCallback"></param>
    public void GetPostersPictures(List<string> successCallback)
    {
        // The list is passed straight to GetPosterPictrueUrls listeners; nothing is requested
        // here.
        GetPosterPictrueUrls?.Invoke(successCallback);
    }
    #endregion
    #region 与服务器交互获得清晰度
    /// <summary>
    /// 获取画质
    /// </summary>
    public void OnGetDownRate()
    {
        //从视频来源数据中获取数据

        string contId = VideoSourceAdapter.currentVideo.contId;

        // The rate list reaches views through OnGetDownRateData.
        HTTPController.Instance.GetDownloadRate(contId, OnGetDownloadRateCallback);
    }

    /// <summary>
    /// 获取画质回调
    /// </summary>
    private void OnGetDownloadRateCallback(List<SeriesDownRateData> seriesDownRateDataList)
    {
        if (OnGetDownRateData != null)
            OnGetDownRateData(seriesDownRateDataList);
    }

    /// <summary>
    /// 检测拟下载影片是否已经在下载队列
    /// </summary>
    /// <param name="videoName"></param>
    /// <returns></returns>
    public FileDownloadTask OnCheckVideoExist(string videoName)
    {
        // Looks a video up by name and returns null when it is not queued, as
        // SetOnlineNextVideoData relies on.
        return Singleton<FileDownloadManager>.Instance.OnVideoExist(videoName);
    }



    public void GetTips(Action<string> action)
    {
        HTTPController.Instance.GetLoadingTips(action);

    }

    #endregion
    #region 历史观看记录

    /// <summary>
    /// 得到当前视频的播放模式
    /// </summary>
    /// <returns></returns>
    public PlayModeEnum OnGetPlayerMode(VideoSource video)
    {

        // Normal is the result when the user is logged out, when no stored row matches, or when
        // the stored text is not a member name.
        PlayModeEnum playMode = PlayModeEnum.Normal;
        if (loginBusiness.IsLogin == true)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;

            string assetId = video.assetId;
            string contId = video.contId;

            // Both the contId and the userId must exist somewhere in the playMode table.
            // A result that is not a PlayModeEnum name leaves the mode as Normal.
            bool isExistContId = SingletonMono<SQLManager>.Instance.IsExistField("playMode", "contId", "playMode", contId);
            bool isExistUserId = SingletonMono<SQLManager>.Instance.IsExistField("playMode", "userID", "playMode", userId);
            if (isExistContId && isExistUserId && Enum.TryParse(historyBusiness.SeletSqlData(userId, "contId", contId, "playMode", "playMode", "playMode"), out PlayModeEnum storedMode))
            {
                playMode = storedMode;
            }
        }

        return playMode;
    }
    /// <summary>
    /// 得到当前视频的播放模式类型2D3D
    /// </summary>
    /// <returns></returns>
    public PlayTypeEnum OnGetPlayerType(VideoSource video)
    {
        // Same lookup as OnGetPlayerMode but reading the playType column; TwoD is the default.
        PlayTypeEnum playType = PlayTypeEnum.TwoD;
        if (loginBusiness.IsLogin == true)
        {
            string userId = loginBusiness.SecondaryToken.userInfo.userId;

            string assetId = video.assetId;
            string contId = video.contId;

            bool isExistContId = SingletonMono<SQLManager>.Instance.IsExistField("playMode", "contId", "playMode", contId);
            bool isExistUserId = SingletonMono<SQLManager>.Instance.IsExistField("playMode", "userID", "playMode", userId);
            if (isExistContId && isExistUserId && Enum.TryParse(historyBusiness.SeletSqlData(userId, "contId", contId, "playType", "playType", "playMode"), out PlayTypeEnum storedType))
            {
                playType = storedType;
            }
        }

        return playType;
    }
    #endregion
    #region 本地交互下载


    public void GetDownloadContentInfoData()
    {
        // Only series from the download list are rebuilt. Movies return without changing any
        // state.
        if (!VideoSourceAdapter.GetCurrentVideo().isTV)
            return;

        UnityEngine.Debug.Log("获取下载剧集信息");
        DownLoadVideoItem dataItem = Singleton<FileDownloadManager>.Instance.currentDownLoadVideo;
        List<SeriesData> dataList = new List<SeriesData>();
        List<FileDownloadTask> videoDataList = dataItem.VideoDownloadTasks;
        string name = dataItem.Name;
        for (int i = 0; i < videoDataList.Count; i++)
        {
            SeriesData item = new SeriesData() {
                name = videoDataList[i].name,
                contId = videoDataList[i].contId,
                assetId = videoDataList[i].assetId,
                assetIndex = videoDataList[i].assetIndex,
                tip_code = null,
                tip_msg = null
            };
            dataList.Add(item);
        }
        // Sorting by assetIndex puts episodes in their real order whatever order the tasks are in,
        // and GetIndexSeriesData later uses assetIndex-1 as the position.
        dataList.Sort(delegate (SeriesData x, SeriesData y) { return x.assetIndex.CompareTo(y.assetIndex); });
        ContentInfoData content = new ContentInfoData()
        {
            name = name,
            seriesDatas = dataList
        };

        DownloadContentInfoDataCallBack(content);
    }

    private void DownloadContentInfoDataCallBack(ContentInfoData content)
    {
        // Replaces the online content info, so later paging and episode lookups see only the
        // downloaded episodes.
        CurrentContentInfoData = content;
        /// 刷新在线视频列表
        OnGetDownloadContentInfoData?.Invoke(content);

        // True forces the index search even when just one episode has been downloaded.
        CaculateEpisodeIndexAsync(true);

    }


    #endregion
    #region 业务逻辑获取数据
    /// <summary>
    /// 这个方法是在选择完清晰度，最后正式开始下载时调用
    /// </summary>
    /// <param name="downloadData"></param>
    private void __Download(DownLoadPlayData downloadData, string name, string assetId, int index = 0)
    {

        // index is one-based for a series and 0 for a movie. OnStartDownloadVideo is then told
        // which asset started.
        Singleton<FileDownloadManager>.Instance.LoadPlayData(downloadData, name, assetId, index);
        OnStartDownloadVideo(assetId);


    }
    /// <summary>
    /// 文件下载失败在界面上提示
    /// </summary>
    /// <param name="code"></param>
    public void OnFailloadVideo(string code)
    {
        string message;
        // A code that is missing from the table leaves message null, which selects the fallback
        // text.
        GlobalReturnCode.downloadCodeDic.TryGetValue(code, out message);
        if (message == null)
        {
            message = "未知原因不能下载";
        }
        Singleton<WindowManager>.Instance.ShowToast(message, 2, -20);
    }
    #endregion

    #region 其他操作
    /// <summary>
    /// 获取剩余空间
    /// </summary>
    /// <returns></returns>
    public bool GetFreeDiskSpace()
    {
        AndroidJavaObject java = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        long freeSpace = (Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<long>("GetFreeDiskSpace", java));
        long totalSpace = Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<long>("GetTotalDiskSpace", java);
        UnityEngine.Debug.Log("总空间大小为：" + totalSpace + " 剩余空间大小为：" + freeSpace);
        // True only when free space exceeds 5% of the total. With 100 GB total, the threshold is 5
        // GB, so 4 GB free returns false.
        return freeSpace > totalSpace * 0.05f;
        
    }
    #endregion
}
