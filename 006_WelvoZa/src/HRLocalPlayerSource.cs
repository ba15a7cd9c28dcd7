/*
 * Plays a local video as an 8K panorama on the BitPlayer SDK. RequestCurrentSource always sets the
 * mode to _8K_Panorama and the type to TwoD without reading the video's own fields or asking
 * TheatreBusiness, then applies the mesh and plays the current video's url. SetUI moves the
 * controller bar, hides its settings button and closes the recommend, detail and live pages. The
 * seek bar members share the 0.001 time scaling and zero-total guards used by every other source
 * in this document.
 */
using System;
using DG.Tweening;
using UnityEngine;
using IxvoRa.Class;


public class HRLocalPlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum._8KLocal;
    }

    public override void SwitchPlayer()
    {
        // BitPlayer is chosen, where the DownOnline sources use EasyMovieTexturePlayer.
        Reference.ChangePlayerSDK(PlayerSDKEnum.BitPlayer);
    }

    //获取当前的播放源并播放
    public override void RequestCurrentSource()
    {
        TheatreBusiness.ClearAllData();
        // Mode and type are fixed before the video is fetched, and no field of the video changes
        // them.
        Reference.ChangePlayMode(PlayModeEnum._8K_Panorama);
        Reference.ChangePlayType(PlayTypeEnum.TwoD);
        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        // Applied once mode and type are both set, so the mesh uses the panorama mode with TwoD.
        Reference.ApplyPlayMesh();

        string url = videoSource.url;
        Reference.PlayVideo(url);
    }

    //设置UI
    public override void SetUI()
    {
        SingletonMono<GlobalSceneManager>.Instance.canDark = true;
 SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        SingletonMono<TheatreWindow>.Instance.CheckPosters(true);
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(false);
        Transform tvTransform = Reference.tvScaleTransform;
        // Screen at y = -6 and unit scale.
        tvTransform.localPosition = new Vector3(0, -6f, 0);
        tvTransform.localScale = new Vector3(1, 1, 1);
        VideoControllerBar vcb = Reference.videoControllerBar;
        // The controller bar is moved to (0, -1.5, 0.42); only the two HR sources set this
        // position.
        vcb.transform.localPosition = new Vector3(0f, -1.5f, 0.42f);
        vcb.playPauseContainer.SetActive(true);
        vcb.currentPlayTimeText.gameObject.SetActive(true);
        vcb.totalPlayTimeText.gameObject.SetActive(true);
        vcb.playTimeSlider.gameObject.SetActive(true);
        vcb.resolutionChangeButton.gameObject.SetActive(false);
        vcb.downloadButton.gameObject.SetActive(false);
        // The settings button is hidden here and in HRPlayerSource; the DownOnline sources do not
        // touch it.
        vcb.settingsButton.gameObject.SetActive(false);
        vcb.modeButton.image.sprite = vcb.Downloadimage;
        vcb.modeButton.spriteState = vcb.DownloadSpriteState;
        vcb.returnToLiveContainer.gameObject.SetActive(false);
        Reference.movieRecommendPage.gameObject.SetActive(false);
        Reference.videoDetailPage.gameObject.SetActive(false);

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
        // Seeks to nextSeekTime as stored on the media player.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    //上传历史纪录
    public override void UploadHistory()
    {
    }

    //获取进度条总共时间
    public override string GetSeekBarTotalTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        // 7200000 becomes 7200 seconds before formatting.
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long) (total * 0.001f));
    }

    //获取进度条当前时间
    public override string GetSeekBarCurrentTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // The fixed zero string is returned when the total is zero.
        if (total == 0)
        {
            return "00:00:00";
        }
        // E.g. 3599999 truncates to 3599 seconds and prints 00:59:59.
        TimeSpan ts = new TimeSpan(0, 0, (int) (current * 0.001f));
        return ts.ToString();
    }

    //快进
    public override void Seek(float seekPosition)
    {
        // 0.75 of 4000000 seeks to 3000000.
        float seekTime = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(seekTime);
    }

    //设置进度条
    public override void SetSeekBarValue()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // Guards the division below; with a zero total the slider is set to 0.
        if (total == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
            return;
        }

        // E.g. 1000000 of 4000000 sets the slider to 0.25.
        Reference.videoControllerBar.SetSliderValue(current / total);
    }

    //获取进度条快进时候的时间标志
    public override string GetSeekBarSliderTimeStamp(float value)
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float scrubtime = Reference.mediaPlayer.GetTotalTime() * value;
        // Uses rounding, so 3599600 shows 01:00:00 where the current time label would show
        // 00:59:59.
        return new TimeSpan(0, 0, Convert.ToInt32(scrubtime * 0.001f)).ToString();
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // If TheatreWindow is absent, the callback is invoked right away instead of after the
        // beam.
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
    }
}
