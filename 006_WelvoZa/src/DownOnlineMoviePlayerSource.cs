/*
 * Plays a video that has already been downloaded, as the DownOnlineMovie source on the
 * EasyMovieTexturePlayer SDK. RequestCurrentSource clears series data and starts recommendation
 * and rate lookups. It then works out the play mode and type for the current VideoSource, passes
 * them to the shared Reference, applies the mesh and plays the source's url. SetUI sets up the
 * theatre scene and switches off controls this source does not use. The seek bar members read
 * Reference.mediaPlayer times, scale them by 0.001 into whole seconds and check for a zero total.
 */
using System;
using DG.Tweening;
using UnityEngine;
using IxvoRa.Class;


public class DownOnlineMoviePlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.DownOnlineMovie;
    }

    //切换出自己的video player
    public override void SwitchPlayer()
    {
        // Uses the same SDK as the other two DownOnline sources in this document.
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    //获取当前的播放源并播放
    public override void RequestCurrentSource()
    {
        // Only series play data is cleared here, where DownOnline and DownOnlineTV call
        // ClearAllData.
        TheatreBusiness.ClearSeriesPlayData();
        TheatreBusiness.GetMovieRecommend();
        TheatreBusiness.OnGetDownRate();
        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        // Mode and type are derived from the video itself, then written back onto it with the
        // chained setters, so videoSource.mode and playType hold them before they reach Reference.
        PlayModeEnum mode = TheatreBusiness.OnGetPlayerMode(videoSource);
        PlayTypeEnum playType = TheatreBusiness.OnGetPlayerType(videoSource);
        videoSource.SetMode(mode).SetPlayType(playType);
        Reference.ChangePlayMode(videoSource.mode);
        Reference.ChangePlayType(videoSource.playType);
        // Comes after both ChangePlayMode and ChangePlayType, so the mesh is applied with the new
        // mode and type already in place.
        Reference.ApplyPlayMesh();

        // The url is read from the VideoSource as it stands; DownOnlinePlayerSource in this
        // document sets it to a downloaded file's path and tags the video DownOnlineMovie when the
        // file is found.
        string url = videoSource.url;
        Reference.PlayVideo(url);
    }

    //设置UI
    public override void SetUI()
    {
        Debug.Log("DownOnlineMovie SetUI");
        SingletonMono<GlobalSceneManager>.Instance.canDark = true;
 SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        SingletonMono<TheatreWindow>.Instance.CheckPosters(true);
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(false);
        Transform tvTransform = Reference.tvScaleTransform;
        // The screen is lowered to y = -6 at unit scale; DownOnlinePlayerSource puts it at the
        // origin instead.
        tvTransform.localPosition = new Vector3(0, -6f, 0);
        tvTransform.localScale = new Vector3(1, 1, 1);
        VideoDetailPage tmovicePage = Reference.videoDetailPage;
        tmovicePage.selectEpisodeButton.gameObject.SetActive(false);
        tmovicePage.downloadButton.gameObject.SetActive(false);
        VideoControllerBar vcb = Reference.videoControllerBar;
        vcb.resolutionChangeButton.gameObject.SetActive(false);
        vcb.downloadButton.gameObject.SetActive(false);
        vcb.modeButton.image.sprite = vcb.Downloadimage;
        vcb.modeButton.spriteState = vcb.DownloadSpriteState;
        vcb.returnToLiveContainer.gameObject.SetActive(false);
        // Of the sources in this document, only this one turns downLoadBtn on, while
        // downloadButton stays hidden.
        vcb.downLoadBtn.gameObject.SetActive(true);

        LivingRecommendPage livingRecommondPage = Reference.livingRecommendPage;
        LivingMatchAndShowPage livingMatchAndShowPage = Reference.livingMatchAndShowPage;
        LivingChangeChannelPage livingChangeChannelPage = Reference.livingChangeChannelPage;
        LivingProgramPage livingProgramPage = Reference.livingProgramPage;
        // The four live pages are hidden so none of them shows during this playback.
        livingRecommondPage.gameObject.SetActive(false);
        livingMatchAndShowPage.gameObject.SetActive(false);
        livingChangeChannelPage.gameObject.SetActive(false);
        livingProgramPage.gameObject.SetActive(false);
    }

    //获取下一个播放源
    public override void GetNextSource()
    {
    }

    //wifi重新连接
    public override void WifiReconnect()
    {

    }


    //快进预处理
    public override void SeekPretreat()
    {
        // Seeks to the target the media player already holds in nextSeekTime instead of computing
        // one here.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    //上传历史纪录
    public override void UploadHistory()
    {
        Debug.Log("DownloadVideo Upload History");
        // History is sent only for logged-in users; otherwise the method just logs.
        if (LoginBusiness.IsLogin)
        {
            string contId = VideoSourceAdapter.currentVideo.contId;
            string episodeName = VideoSourceAdapter.currentVideo.name;
            string PID = VideoSourceAdapter.currentVideo.assetId;
            // Player times are scaled by 0.001 and truncated to whole seconds, e.g. 95999 becomes
            // "95".
            string specialTime = ((int) (Reference.mediaPlayer.GetCurrentTime() * 0.001f)).ToString();
            string totalTime = ((int) (Reference.mediaPlayer.GetTotalTime() * 0.001f)).ToString();
            HistoryBusiness.UpdateHistory(contId, episodeName, PID ,specialTime, totalTime);
            // Mode and type come from TheatreBusiness here, not from the VideoSource fields set in
            // RequestCurrentSource.
            HistoryBusiness.UpdatePlayMode(contId, episodeName, PID, TheatreBusiness.CurrentPlayMode.ToString(), TheatreBusiness.CurrentPlayType.ToString());
        }
    }

    //获取进度条当前时间
    public override string GetSeekBarCurrentTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // With a zero total, a fixed zero string is returned whatever value current holds.
        if (total == 0)
        {
            return "00:00:00";
        }
        // Truncated seconds go into a TimeSpan: 125999 gives 125 seconds and prints 00:02:05.
        TimeSpan ts = new TimeSpan(0, 0, (int) (current * 0.001f));
        return ts.ToString();
    }

    //获取进度条总共时间
    public override string GetSeekBarTotalTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        // The total is scaled and cast to long, e.g. 5400000 becomes 5400, before GlobalUtility
        // formats it.
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long) (total * 0.001f));
    }

    //快进
    public override void Seek(float seekPosition)
    {
        // seekPosition is a fraction of the duration: 0.25 of 7200000 seeks to 1800000.
        float seekTime = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(seekTime);
    }

    //设置进度条
    public override void SetSeekBarValue()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // The zero check keeps current / total from dividing by zero and handing the slider NaN or
        // infinity.
        if (total == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
            return;
        }

        // The slider gets a ratio, e.g. 1800000 / 7200000 = 0.25, which lies between 0 and 1 while
        // current stays within total.
        Reference.videoControllerBar.SetSliderValue(current / total);
    }

    //获取进度条快进时候的时间标志
    public override string GetSeekBarSliderTimeStamp(float value)
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float scrubtime = Reference.mediaPlayer.GetTotalTime() * value;
        // Convert.ToInt32 rounds instead of truncating, so 125600 gives 126 seconds (00:02:06),
        // where GetSeekBarCurrentTime would show 00:02:05.
        return new TimeSpan(0, 0, Convert.ToInt32(scrubtime * 0.001f)).ToString();
    }

    //设置光束显示
    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // Without a TheatreWindow the callback still runs at once, so the caller's continuation is
        // not lost.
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
        // The end is reported by the current video's contId.
        Reference.OnSetEnd(videoSource.contId);
    }
}
