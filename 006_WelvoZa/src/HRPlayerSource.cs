/*
 * Plays an 8K panorama video as the _8K source on the BitPlayer SDK. RequestCurrentSource clears
 * theatre data and fixes the mode to _8K_Panorama, but takes the play type from the current
 * VideoSource. It then applies the mesh and plays the video's url. SetUI matches
 * HRLocalPlayerSource except that lormeroTip is switched on. Seek bar members convert
 * Reference.mediaPlayer times by 0.001 into seconds and guard against a zero total.
 */
using System;
using UnityEngine;
using IxvoRa.Class;


public class HRPlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum._8K;
    }

    //切换出自己的MediaPlayer
    public override void SwitchPlayer()
    {
        // Same SDK as HRLocalPlayerSource.
        Reference.ChangePlayerSDK(PlayerSDKEnum.BitPlayer);
    }

    //获取下一个播放源
    public override void GetNextSource()
    {
    }

    //获取当前的播放源并播放
    public override void RequestCurrentSource()
    {
        TheatreBusiness.ClearAllData();
        // The mode is fixed, while the type is taken from the video below, unlike
        // HRLocalPlayerSource, which always uses TwoD.
        Reference.ChangePlayMode(PlayModeEnum._8K_Panorama);
        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        // The source's type and the panorama mesh are applied for every video, so nothing stays
        // from the one before.
        Reference.ChangePlayType(videoSource.playType);
        Reference.ApplyPlayMesh();

        string url = videoSource.url;
        // Plays whatever url the current VideoSource holds.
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
        // The only source in this document that turns lormeroTip on.
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(true);
        Transform tvTransform = Reference.tvScaleTransform;
        tvTransform.localPosition = new Vector3(0, -6f, 0);
        tvTransform.localScale = new Vector3(1, 1, 1);
        VideoControllerBar vcb = Reference.videoControllerBar;
        // The bar goes to the same raised position HRLocalPlayerSource uses.
        vcb.transform.localPosition = new Vector3(0f, -1.5f, 0.42f);
        vcb.playPauseContainer.SetActive(true);
        vcb.currentPlayTimeText.gameObject.SetActive(true);
        vcb.totalPlayTimeText.gameObject.SetActive(true);
        vcb.playTimeSlider.gameObject.SetActive(true);
        vcb.resolutionChangeButton.gameObject.SetActive(false);
        vcb.downloadButton.gameObject.SetActive(false);
        // The settings button stays hidden for this source.
        vcb.settingsButton.gameObject.SetActive(false);
        vcb.modeButton.image.sprite = vcb.Downloadimage;
        vcb.modeButton.spriteState = vcb.DownloadSpriteState;
        vcb.returnToLiveContainer.gameObject.SetActive(false);
        Reference.movieRecommendPage.gameObject.SetActive(false);
        // Recommend and detail pages are closed, along with the live pages below.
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

    //上传历史记录
    public override void UploadHistory()
    {
    }

    //wifi重新连接
    public override void WifiReconnect()
    {

    }

    //快进预处理
    public override void SeekPretreat()
    {
        // Seeks to the media player's nextSeekTime.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    //获取进度条总共时间
    public override string GetSeekBarTotalTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        // 1800000 becomes 1800 seconds before GlobalUtility formats it.
        return Singleton<GlobalUtility>.Instance.TransTimeSecondIntToString((long) (total * 0.001f));
    }

    //获取进度条当前时间
    public override string GetSeekBarCurrentTime()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // A zero total gives the fixed zero string.
        if (total == 0)
        {
            return "00:00:00";
        }
        // 600500 truncates to 600 seconds and prints 00:10:00.
        TimeSpan ts = new TimeSpan(0, 0, (int) (current * 0.001f));
        return ts.ToString();
    }

    //快进
    public override void Seek(float seekPosition)
    {
        // 0.2 of 5000000 seeks to 1000000.
        float seekTime = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(seekTime);
    }

    //设置进度条
    public override void SetSeekBarValue()
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float current = Reference.mediaPlayer.GetCurrentTime();
        // Protects the division below; the slider gets 0 when the total is zero.
        if (total == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
            return;
        }

        // E.g. 2500000 of 5000000 sets the slider to 0.5.
        Reference.videoControllerBar.SetSliderValue(current / total);
    }

    //获取进度条快进时候的时间标志
    public override string GetSeekBarSliderTimeStamp(float value)
    {
        float total = Reference.mediaPlayer.GetTotalTime();
        float scrubtime = Reference.mediaPlayer.GetTotalTime() * value;
        // Rounds to the nearest second, e.g. 12700 shows 00:00:13.
        return new TimeSpan(0, 0, Convert.ToInt32(scrubtime * 0.001f)).ToString();
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // The callback always runs, through the beam when TheatreWindow exists and directly
        // otherwise.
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
