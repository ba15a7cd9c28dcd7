/*
 * Turns a downloaded video into a playable source instead of playing it directly.
 * RequestCurrentSource clears all theatre data and looks the current video up by name among the
 * download tasks. If a task is found, the video's url becomes the task's videoPath and the player
 * source becomes DownOnlineMovie; if not, the source becomes ErrorVideo with a null url. Unlike
 * the Movie and TV sources here, it never calls PlayVideo and hands over through
 * ChangePlayerSource and ApplyPlaySource. SetUI centres the screen and hides the detail and
 * recommend pages. Progress, seek and history members scale Reference.mediaPlayer times by 0.001
 * into seconds.
 */
using System;
using DG.Tweening;
using UnityEngine;
using IxvoRa.Class;


public class DownOnlinePlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.DownOnline;
    }

    //切换出自己的MediaPlayer
    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    //获取当前的播放源并播放
    public override void RequestCurrentSource()
    {
        // Everything is cleared before the lookup, not only series data as in
        // DownOnlineMoviePlayerSource.
        TheatreBusiness.ClearAllData();
        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        // The lookup key is the video's name, and a null task is treated as no download.
        FileDownloadTask downloadTask = TheatreBusiness.OnCheckVideoExist(videoSource.name);
        // Both ternaries test the same null, so a found task always pairs DownOnlineMovie with its
        // path, and a missing one pairs ErrorVideo with null.
        PlaySourceEnum source = downloadTask == null ? PlaySourceEnum.ErrorVideo : PlaySourceEnum.DownOnlineMovie;
        string url = downloadTask == null ? null : downloadTask.videoPath;
        // The url and source are stored on the VideoSource before ChangePlayerSource and
        // ApplyPlaySource run, so those calls run with both already set.
        videoSource.SetUrl(url).SetSourceEnum(source);
        Reference.ChangePlayerSource(source);
        Reference.ApplyPlaySource();
        Debug.Log("playSource=" + source + " videoSource.name=" + videoSource.name);
    }

    //设置UI
    public override void SetUI()
    {
        Debug.Log("DownOnline SetUI");
        SingletonMono<GlobalSceneManager>.Instance.canDark = true;
 SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        SingletonMono<TheatreWindow>.Instance.CheckPosters(true);
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(false);
        Transform tvTransform = Reference.tvScaleTransform;
        // The screen sits at the origin here, not at y = -6 as in the other sources of this
        // document.
        tvTransform.localPosition = new Vector3(0, 0, 0);
        tvTransform.localScale = new Vector3(1, 1, 1);

        VideoControllerBar vcb = Reference.videoControllerBar;
        // Play/pause, both time texts and the slider are switched on explicitly, as in both HR
        // sources.
        vcb.playPauseContainer.SetActive(true);
        vcb.currentPlayTimeText.gameObject.SetActive(true);
        vcb.totalPlayTimeText.gameObject.SetActive(true);
        vcb.playTimeSlider.gameObject.SetActive(true);
        vcb.resolutionChangeButton.gameObject.SetActive(false);
        vcb.downloadButton.gameObject.SetActive(false);
        vcb.modeButton.image.sprite = vcb.Downloadimage;
        vcb.modeButton.spriteState = vcb.DownloadSpriteState;
        vcb.returnToLiveContainer.gameObject.SetActive(false);
        // downLoadBtn is hidden here, while DownOnlineMoviePlayerSource shows it.
        vcb.downLoadBtn.gameObject.SetActive(false);
        Reference.movieRecommendPage.gameObject.SetActive(false);
        VideoDetailPage tmovicePage = Reference.videoDetailPage;
        // The whole detail page is hidden, and its two buttons are switched off as well.
        tmovicePage.gameObject.SetActive(false);
        tmovicePage.selectEpisodeButton.gameObject.SetActive(false);
        tmovicePage.downloadButton.gameObject.SetActive(false);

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

    }

    //wifi重新连接
    public override void WifiReconnect()
    {

    }


    //快进预处理
    public override void SeekPretreat()
    {
        // Seeking goes straight to the media player's own nextSeekTime.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    //上传历史纪录
    public override void UploadHistory()
    {
        Debug.Log("DownOnline Upload History");
        // Nothing is uploaded unless a user is logged in.
        if (LoginBusiness.IsLogin)
        {
            string contId = VideoSourceAdapter.currentVideo.contId;
            string episodeName = VideoSourceAdapter.currentVideo.name;
            string PID = VideoSourceAdapter.currentVideo.assetId;
            // Both times are sent as whole seconds: 3600999 becomes "3600", the fraction is
            // dropped.
            string specialTime = ((int) (Reference.mediaPlayer.GetCurrentTime() * 0.001f)).ToString();
            string totalTime = ((int) (Reference.mediaPlayer.GetTotalTime() * 0.001f)).ToString();
            HistoryBusiness.UpdateHistory(contId, episodeName, PID, specialTime, totalTime);
            // Mode and type are stored as their enum names via ToString.
            HistoryBusiness.UpdatePlayMode(contId, episodeName, PID, TheatreBusiness.CurrentPlayMode.ToString(), TheatreBusiness.CurrentPlayType.ToString());
        }
    }
	
    //获取进度条当前时间
    public override string GetSeekBarCurrentTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // A zero total returns the fixed zero string before current is used.
        if (total == 0)
        {
            return "00:00:00";
        }
        // Seconds are truncated, e.g. 61900 gives 61 seconds and prints 00:01:01.
        TimeSpan ts = new TimeSpan(0, 0, (int) (current * 0.001f));
        return ts.ToString();
    }

    //获取进度条总共时间
    public override string GetSeekBarTotalTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        // 90000 becomes 90 before GlobalUtility turns it into text.
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long) (total * 0.001f));
    }

    //快进
    public override void Seek(float seekPosition)
    {
        // The fraction is scaled by the full duration: 0.5 of 600000 seeks to 300000.
        float seekTime = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(seekTime);
    }

    //设置进度条
    public override void SetSeekBarValue()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // Without this guard current / total would divide by zero; the slider is set to 0 instead.
        if (total == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
            return;
        }

        // E.g. 150000 of 600000 sets the slider to 0.25.
        Reference.videoControllerBar.SetSliderValue(current / total);
    }

    //获取进度条快进时候的时间标志
    public override string GetSeekBarSliderTimeStamp(float value)
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float scrubtime = Reference.mediaPlayer.GetTotalTime() * value;
        // Rounds to the nearest second, so 59700 shows 00:01:00 while the current time label would
        // show 00:00:59.
        return new TimeSpan(0, 0, Convert.ToInt32(scrubtime * 0.001f)).ToString();
    }

    //设置光束显示
    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // With no TheatreWindow the completion callback is invoked directly, so it runs either
        // way.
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
        // Passes the current video's contId to OnSetEnd.
        Reference.OnSetEnd(videoSource.contId);
    }
}
