/*
 * Implements the player-source strategy for 8K on-demand playback. It selects the Svr8KPlayer SDK,
 * clears and re-requests play data through TheatreBusiness, and lays out the theatre scene with
 * the full seek bar visible and the download and live pages hidden. Media-player times are treated
 * as milliseconds and scaled by 0.001 to seconds for display. Seeking flows through
 * Reference.Seek. On reconnect, the last breakpoint is copied into the current video and into
 * nextSeekTime before re-analysis, so SeekPretreat can resume from it.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class Svr8KPlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.BrasaTor8k;
    }

    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.Svr8KPlayer);
    }

    /// <summary>
    /// Stale sequence data is cleared before the play URL and download rate are requested, so the
    /// new responses are not mixed with the previous source's data.
    /// </summary>
    public override void RequestCurrentSource()
    {
        //序列数据清除清空
        TheatreBusiness.ClearAllData();
        //播放源信息（接口）
        TheatreBusiness.GetPlayUrl(null);

        TheatreBusiness.OnGetDownRate();
    }

    public override void SetUI()
    {
        #region 顶部以下

        //天空盒相关
        SingletonMono<GlobalSceneManager>.Instance.canDark = true;
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        SingletonMono<TheatreWindow>.Instance.CheckPosters(true);
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(true);

        #region 影片UI、设备UI

        //视频、视频控制层Transform
        var tvTransform = Reference.tvScaleTransform;
        // The screen sits lower and at full scale here; the live TV source uses y = -2.6 and 0.8
        // scale.
        tvTransform.localPosition = new Vector3(0f, -6f, 0f);
        tvTransform.localScale = new Vector3(1f, 1f, 1f);

        //视频控制Bar相关
        var controllerBar = Reference.videoControllerBar;
        controllerBar.transform.localPosition = new Vector3(0f, -1.5f, 0.42f);
        // All on-demand timeline controls are shown: play/pause, current and total time, the
        // slider, and resolution.
        controllerBar.playPauseContainer.SetActive(true);
        controllerBar.currentPlayTimeText.gameObject.SetActive(true);
        controllerBar.totalPlayTimeText.gameObject.SetActive(true);
        controllerBar.playTimeSlider.gameObject.SetActive(true);
        controllerBar.resolutionChangeButton.gameObject.SetActive(true);
        controllerBar.downloadButton.gameObject.SetActive(false);
        // The mode button is given the download sprite and sprite state, even though both download
        // buttons are hidden.
        controllerBar.modeButton.image.sprite = controllerBar.Downloadimage;
        controllerBar.modeButton.spriteState = controllerBar.DownloadSpriteState;
        //返回直播
        controllerBar.returnToLiveContainer.gameObject.SetActive(false);
        controllerBar.downLoadBtn.gameObject.SetActive(false);

        //点播
        Reference.movieRecommendPage.gameObject.SetActive(false);
        //影视页相关
        var videoDetail = Reference.videoDetailPage;
        videoDetail.gameObject.SetActive(false);
        videoDetail.selectEpisodeButton.gameObject.SetActive(false);
        videoDetail.downloadButton.gameObject.SetActive(false);

        //直播
        LivingRecommendPage defaultLiving = Reference.livingRecommendPage;
        LivingMatchAndShowPage match = Reference.livingMatchAndShowPage;
        LivingChangeChannelPage change = Reference.livingChangeChannelPage;
        LivingProgramPage program = Reference.livingProgramPage;

        defaultLiving.gameObject.SetActive(false);
        match.gameObject.SetActive(false);
        change.gameObject.SetActive(false);
        program.gameObject.SetActive(false);

        #endregion

        #endregion
    }

    public override void GetNextSource()
    {

    }

    /// <summary>
    /// The steps run in this order: seek to the breakpoint, store it on the current video and in
    /// nextSeekTime, select the Seek pre-treatment, then re-analyze. This lets playback resume
    /// where it broke off.
    /// </summary>
    public override void WifiReconnect()
    {
        //视频时长状态偏移指针记录真实时间戳
        Reference.Seek(Reference.mediaPlayer.breakPointTime);
        //当前视频播放指针记录真实时间戳
        VideoSourceAdapter.currentVideo.seekTime = (int)Reference.mediaPlayer.breakPointTime;
        //播放指针记录真实时间戳
        Reference.mediaPlayer.nextSeekTime = Reference.mediaPlayer.breakPointTime;

        Reference.ChangePlayPreTreat(PreTreatTypeEnum.Seek);

        //解析源
        Reference.AnalizeVideo();
    }

    /// <summary>
    /// Reads nextSeekTime, which WifiReconnect sets just before selecting the Seek pre-treatment.
    /// </summary>
    public override void SeekPretreat()
    {
        //视频指针偏移
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    public override void UploadHistory()
    {

    }

    public override string GetSeekBarTotalTime()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        // Milliseconds are scaled to whole seconds before formatting, for example 7,200,000 ms
        // becomes 7200 s.
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long)(totalTime * 0.001f));
    }

    public override string GetSeekBarCurrentTime()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();
        // A zero total means no duration is known yet, so a fixed zero time is shown instead.
        if (totalTime == 0)
        {
            return "00:00:00";
        }
        // The (int) cast truncates to whole seconds, and TimeSpan formats as hh:mm:ss, for example
        // 3,661,500 ms becomes 3661 s, shown as "01:01:01".
        TimeSpan value = new TimeSpan(0, 0, (int)(currentTime * 0.001f));
        return value.ToString();
    }

    public override void Seek(float seekPosition)
    {
        // 尝试定位到滑块点击部位
        float positionTime = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(positionTime);
    }

    public override void SetSeekBarValue()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();

        // Guards the division below, because 0/0 in float would give NaN for the slider.
        if (totalTime == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
            return;
        }

        // Gives a fraction from 0 to 1, for example 30,000 / 120,000 = 0.25.
        Reference.videoControllerBar.SetSliderValue(currentTime / totalTime);
    }

    public override string GetSeekBarSliderTimeStamp(float value)
    {
        Reference.mediaPlayer.GetTotalTime();
        float sliderClikTime = Reference.mediaPlayer.GetTotalTime() * value;
        // Convert.ToInt32 rounds to the nearest second, while GetSeekBarCurrentTime truncates.
        return new TimeSpan(0, 0, Convert.ToInt32(sliderClikTime * 0.001f)).ToString();
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // With no TheatreWindow instance, the callback is invoked directly so the caller's
        // continuation still runs.
        if (SingletonMono<TheatreWindow>.Instance != null)
        {
            SingletonMono<TheatreWindow>.Instance.SetLightBeam(ShowLightBeamComplete);
        }
        else
        {
            ShowLightBeamComplete?.Invoke();
        }
    }

    public override void OnVideoEnd()
    {
        VideoSource descriptor = VideoSourceAdapter.currentVideo;
        // The current video's assetId tells Reference which asset has ended.
        Reference.OnSetEnd(descriptor.assetId);
    }
}
