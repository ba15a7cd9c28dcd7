/*
 * Implements the player-source strategy for live TV channels that have no fixed on-demand source.
 * It selects the EasyMovieTexturePlayer SDK and requests the channel list plus today's program
 * list, with Reference methods as callbacks. It also lays out the TV skybox, a smaller screen, and
 * the channel and program pages. Live playback has no timeline, so every seek-bar method does
 * nothing or returns an empty string, and the light-beam callback fires at once.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TVChannelUndefinePlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.TVChannelUndefine;
    }

    public override void GetNextSource()
    {
    }

    public override void RequestCurrentSource()
    {
        VideoSource descriptor = VideoSourceAdapter.currentVideo;

        // Both requests report back through Reference: channel data goes to
        // OnGetTVStationLiveData, and the program list goes to OnGetTodayProgramData.
        LivingBusiness.GetChannelListData(Reference.OnGetTVStationLiveData, null);

        // DateTime.Now is local time, so "today" follows the device clock.
        LivingBusiness.GetProgramListData(Reference.OnGetTodayProgramData, DateTime.Now);
    }

    public override void SetUI()
    {
        //天空盒相关
        SingletonMono<GlobalSceneManager>.Instance.canDark = false;
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.TV);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        SingletonMono<TheatreWindow>.Instance.CheckPosters(false);
        SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(true);

        #region 影片UI、设备UI

        //视频、视频控制层Transform
        var tvTransform = Reference.tvScaleTransform;
        tvTransform.localPosition = new Vector3(0f, -2.6f, 0f);
        // The screen is scaled to 0.8 and placed higher than in the 8K theatre layout.
        tvTransform.localScale = new Vector3(0.8f, 0.8f, 1f);

        //视频控制Bar相关
        var controllerBar = Reference.videoControllerBar;
        controllerBar.transform.localPosition = new Vector3(0f, -1.2f, 0.42f);
        // Play/pause, both time labels and the slider are hidden because a live stream has no
        // seekable timeline; only resolution change stays visible.
        controllerBar.playPauseContainer.SetActive(false);
        controllerBar.currentPlayTimeText.gameObject.SetActive(false);
        controllerBar.totalPlayTimeText.gameObject.SetActive(false);
        controllerBar.playTimeSlider.gameObject.SetActive(false);
        controllerBar.resolutionChangeButton.gameObject.SetActive(true);
        controllerBar.downloadButton.gameObject.SetActive(false);
        controllerBar.modeButton.image.sprite = controllerBar.Downloadimage;
        controllerBar.modeButton.spriteState = controllerBar.DownloadSpriteState;
        //返回直播
        controllerBar.returnToLiveContainer.gameObject.SetActive(false);
        controllerBar.downLoadBtn.gameObject.SetActive(false);

        //点播
        MovieRecommendPage recommend = Reference.movieRecommendPage;
        //影视页相关
        VideoDetailPage videoDetail = Reference.videoDetailPage;

        //直播
        LivingRecommendPage defaultLiving = Reference.livingRecommendPage;
        LivingMatchAndShowPage match = Reference.livingMatchAndShowPage;
        LivingChangeChannelPage change = Reference.livingChangeChannelPage;
        LivingProgramPage program = Reference.livingProgramPage;

        recommend.gameObject.SetActive(false);
        videoDetail.gameObject.SetActive(false);

        defaultLiving.gameObject.SetActive(false);
        match.gameObject.SetActive(false);
        // The channel-change and program pages are the only content pages left active.
        change.gameObject.SetActive(true);
        program.gameObject.SetActive(true);
        
        // Selects index 6 of the program date group after the page is activated.
        program.livingProgramDateGroup.HardClickByIndex(6);

        #endregion
    }

    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    public override void UploadHistory()
    {

    }

    public override void WifiReconnect()
    {
        // Reconnecting only re-analyzes the stream, with no breakpoint restore, because live
        // playback has no seek position to resume.
        Reference.AnalizeVideo();
    }

    public override string GetSeekBarCurrentTime()
    {
        // Empty strings leave the hidden time labels blank.
        return string.Empty;
    }

    public override string GetSeekBarTotalTime()
    {
        return string.Empty;
    }

    public override void Seek(float seekPosition)
    {
    }

    public override void SeekPretreat()
    {
    }

    public override void SetSeekBarValue()
    {
    }

    public override string GetSeekBarSliderTimeStamp(float value)
    {
        return string.Empty;
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // No light beam is shown for live TV; the callback runs immediately so callers are not
        // left waiting.
        ShowLightBeamComplete?.Invoke();
    }
    public override void OnVideoEnd()
    {

    }
}
