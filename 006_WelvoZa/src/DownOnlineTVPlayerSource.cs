/*
 * Plays a downloaded episode of a series as the DownOnlineTV source on the EasyMovieTexturePlayer
 * SDK. RequestCurrentSource clears all theatre data and fetches content info, recommendations and
 * a rate. It then derives play mode and type from the current VideoSource, passes them to
 * Reference, applies the mesh and plays the video's url. SetUI shows the detail page with its
 * episode and download buttons, and GetNextSource asks TheatreBusiness for the next online video.
 * Seek bar, history and end handling read Reference.mediaPlayer times scaled by 0.001 into
 * seconds.
 */
using System;
using UnityEngine;
using IxvoRa.Class;


public class DownOnlineTVPlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.DownOnlineTV;
    }

    //切换出自己的video player
    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    //获取当前的播放源并播放
    public override void RequestCurrentSource()
    {
        // Unlike DownOnlineMoviePlayerSource, all data is cleared and content info is fetched too,
        // ahead of the same recommendation and rate calls.
        TheatreBusiness.ClearAllData();
        TheatreBusiness.GetContentInfoData();
        TheatreBusiness.GetMovieRecommend();
        TheatreBusiness.OnGetDownRate();
        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        PlayModeEnum mode = TheatreBusiness.OnGetPlayerMode(videoSource);
        PlayTypeEnum playType = TheatreBusiness.OnGetPlayerType(videoSource);
        // The derived mode and type are written onto the video first, and the Reference calls then
        // read them back from it.
        videoSource.SetMode(mode).SetPlayType(playType);
        Reference.ChangePlayMode(videoSource.mode);
        Reference.ChangePlayType(videoSource.playType);
        // Runs after mode and type have both been changed, so the mesh is applied with both
        // already in place.
        Reference.ApplyPlayMesh();

        string url = videoSource.url;
        // The url is used as the VideoSource already holds it; nothing here resolves a file path.
        Reference.PlayVideo(url);
    }

    //设置UI
    public override void SetUI()
    {
        Debug.Log("DownOnlineTV SetUI");
        SingletonMono<GlobalSceneManager>.Instance.canDark = true;
 SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        SingletonMono<TheatreWindow>.Instance.CheckPosters(true);
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(false);
        Transform tvTransform = Reference.tvScaleTransform;
        // The screen goes to y = -6 at unit scale.
        tvTransform.localPosition = new Vector3(0, -6f, 0);
        tvTransform.localScale = new Vector3(1, 1, 1);
        VideoDetailPage tmovicePage = Reference.videoDetailPage;
        // Of the sources in this document, only this one turns the detail page and its episode and
        // download buttons on.
        tmovicePage.gameObject.SetActive(true);
        tmovicePage.selectEpisodeButton.gameObject.SetActive(true);
        tmovicePage.downloadButton.gameObject.SetActive(true);
        VideoControllerBar vcb = Reference.videoControllerBar;
        vcb.resolutionChangeButton.gameObject.SetActive(false);
        vcb.downloadButton.gameObject.SetActive(false);
        vcb.modeButton.image.sprite = vcb.Downloadimage;
        vcb.modeButton.spriteState = vcb.DownloadSpriteState;
        vcb.returnToLiveContainer.gameObject.SetActive(false);
        // downLoadBtn on the controller bar stays hidden while the detail page's downloadButton is
        // shown.
        vcb.downLoadBtn.gameObject.SetActive(false);

        LivingRecommendPage livingRecommondPage = Reference.livingRecommendPage;
        LivingMatchAndShowPage livingMatchAndShowPage = Reference.livingMatchAndShowPage;
        LivingChangeChannelPage livingChangeChannelPage = Reference.livingChangeChannelPage;
        LivingProgramPage livingProgramPage = Reference.livingProgramPage;
        livingRecommondPage.gameObject.SetActive(false);
        livingMatchAndShowPage.gameObject.SetActive(false);
        livingChangeChannelPage.gameObject.SetActive(false);
        livingProgramPage.gameObject.SetActive(false);
    }

    //获取下一个播放源
    public override void GetNextSource()
    {
        // The one GetNextSource in this document with a body; it passes false to
        // SetOnlineNextVideoData.
        TheatreBusiness.SetOnlineNextVideoData(false);
    }

    //wifi重新连接
    public override void WifiReconnect()
    {
    }

    //快进预处理
    public override void SeekPretreat()
    {
        // The seek target comes from the media player's nextSeekTime.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    //上传历史纪录
    public override void UploadHistory()
    {
        Debug.Log("DownOnlineTV Upload History");
        // Logged-out users get no history update.
        if (LoginBusiness.IsLogin)
        {
            string contId = VideoSourceAdapter.currentVideo.contId;
            string episodeName = VideoSourceAdapter.currentVideo.name;
            string PID = VideoSourceAdapter.currentVideo.assetId;
            // Times are truncated to whole seconds as strings, e.g. 42500 becomes "42".
            string specialTime = ((int) (Reference.mediaPlayer.GetCurrentTime() * 0.001f)).ToString();
            string totalTime = ((int) (Reference.mediaPlayer.GetTotalTime() * 0.001f)).ToString();
            HistoryBusiness.UpdateHistory(contId, episodeName, PID, specialTime, totalTime);
            HistoryBusiness.UpdatePlayMode(contId, episodeName, PID, TheatreBusiness.CurrentPlayMode.ToString(), TheatreBusiness.CurrentPlayType.ToString());
        }
    }

    //获取进度条当前时间
    public override string GetSeekBarCurrentTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // A zero total short-circuits to the fixed zero string.
        if (total == 0)
        {
            return "00:00:00";
        }
        // 3725000 truncates to 3725 seconds and prints 01:02:05.
        TimeSpan ts = new TimeSpan(0, 0, (int) (current * 0.001f));
        return ts.ToString();
    }

    //获取进度条总共时间
    public override string GetSeekBarTotalTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        // The total is cast to long seconds, e.g. 2700000 to 2700, and then formatted.
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long) (total * 0.001f));
    }

    //快进
    public override void Seek(float seekPosition)
    {
        // A slider fraction of 0.1 over 3000000 seeks to 300000.
        float seekTime = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(seekTime);
    }

    //设置进度条
    public override void SetSeekBarValue()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // A zero total would make current / total divide by zero, so the slider is set to 0
        // instead.
        if (total == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
            return;
        }

        // E.g. 750000 of 3000000 sets the slider to 0.25.
        Reference.videoControllerBar.SetSliderValue(current / total);
    }

    //获取进度条快进时候的时间标志
    public override string GetSeekBarSliderTimeStamp(float value)
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float scrubtime = Reference.mediaPlayer.GetTotalTime() * value;
        // Rounded, not truncated: 3000000 × 0.0333 gives 99900, which becomes 100 seconds
        // (00:01:40).
        return new TimeSpan(0, 0, Convert.ToInt32(scrubtime * 0.001f)).ToString();
    }

    //设置光束显示
    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // Falls back to calling the callback at once when no TheatreWindow exists.
        if (SingletonMono<TheatreWindow>.Instance != null)
        {
            SingletonMono<TheatreWindow>.Instance.SetLightBeam(ShowLightBeamComplete);
        }
        else
        {
            ShowLightBeamComplete?.Invoke();
        }
    }

    //视频播放完毕
    public override void OnVideoEnd()
    {
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        // The current video's contId is what OnSetEnd receives.
        Reference.OnSetEnd(videoSource.contId);
    }
}
