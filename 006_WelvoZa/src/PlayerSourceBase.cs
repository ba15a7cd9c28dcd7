/*
 * Shared helpers for play sources that send each action to one of two targets. When Reference is
 * set, TheatreWindow plays, seeks and changes meshes; otherwise MediaPlayerManager and its player
 * do. For the theatre, RequestOnlineInTheatre asks TheatreBusiness for data and the play address,
 * and ApplyModeInTheatre writes mode and play type onto the current VideoSource and applies the
 * mesh. SetTheatreUI lays out the panels. ApplyModeInTheatre uses Reference without a check, so it
 * needs theatre playback, while SetTheatreUI returns outside the theatre.
 */
using System;
using IxvoRa.Class;
using UnityEngine;

/// <summary>
/// 影院与手机播放共用的播放源基类。Reference(影院)为空时播放源服务于手机播放(MediaPlayerManager)：
/// 此时播放地址已由播放窗口解析进 VideoSourceAdapter.currentVideo，播放源只负责播放、定位与进度。
/// </summary>
public abstract class PlayerSourceBase : AbstractPlayerSource
{
    /// <summary>
    /// 是否在影院中播放
    /// </summary>
    protected bool InTheatre
    {
        // A null Reference is the only sign of phone playback; most helpers below branch on it.
        get { return Reference != null; }
    }

    /// <summary>
    /// 当前使用的播放器
    /// </summary>
    protected JalreLiaPlayer Player
    {
        get { return InTheatre ? Reference.mediaPlayer : MediaPlayerManager.Instance.mediaPlayer; }
    }

    public override void SwitchPlayer()
    {
        // Outside the theatre nothing is switched; phone playback keeps MediaPlayerManager's
        // player.
        if (InTheatre)
        {
            Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
        }
    }

    public override void SeekPretreat()
    {
        // Applies the seek time queued on the current player, going through SeekTo so that theatre
        // playback seeks through Reference.Seek.
        SeekTo(Player.nextSeekTime);
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // Without a TheatreWindow instance the light beam is skipped, but the completion callback
        // still runs, so the caller's continuation is not lost.
        if (SingletonMono<TheatreWindow>.Instance != null)
        {
            SingletonMono<TheatreWindow>.Instance.SetLightBeam(ShowLightBeamComplete);
        }
        else
        {
            ShowLightBeamComplete?.Invoke();
        }
    }

    /// <summary>
    /// 播放地址: 影院交给 TheatreWindow，手机交给 MediaPlayerManager
    /// </summary>
    protected void PlayUrl(string url)
    {
        if (InTheatre)
        {
            Reference.PlayVideo(url);
        }
        else
        {
            MediaPlayerManager.Instance.PlayVideo(url);
        }
    }

    /// <summary>
    /// 定位到 time 毫秒
    /// </summary>
    protected void SeekTo(float time)
    {
        if (InTheatre)
        {
            Reference.Seek(time);
        }
        else
        {
            Player.Seek(time);
        }
    }

    /// <summary>
    /// 影院中按当前视频重新取详情、推荐、可下载码率与播放地址；地址取到后由 TheatreWindow 播放
    /// </summary>
    protected void RequestOnlineInTheatre(bool withContentInfo)
    {
        // With withContentInfo false, only GetPlayUrl follows the clear; details, recommendations
        // and download rates are not requested again.
        TheatreBusiness.ClearAllData();
        if (withContentInfo)
        {
            TheatreBusiness.GetContentInfoData();
            TheatreBusiness.GetMovieRecommend();
            TheatreBusiness.OnGetDownRate();
        }
        TheatreBusiness.GetPlayUrl();
    }

    /// <summary>
    /// 影院中按当前视频设置播放模式与画面类型并应用网格
    /// </summary>
    protected void ApplyModeInTheatre()
    {
        VideoSource videoSource = VideoSourceAdapter.GetCurrentVideo();
        // Mode and play type are stored on the current VideoSource first, and the theatre reads
        // both back from it; ApplyPlayMesh runs last, after both are set.
        videoSource.SetMode(TheatreBusiness.OnGetPlayerMode(videoSource)).SetPlayType(TheatreBusiness.OnGetPlayerType(videoSource));
        Reference.ChangePlayMode(videoSource.mode);
        Reference.ChangePlayType(videoSource.playType);
        Reference.ApplyPlayMesh();
    }

    /// <summary>
    /// 影院界面: 点播(onDemand)显示进度与详情页，直播显示直播页；withEpisodes 时详情页可选集
    /// </summary>
    protected void SetTheatreUI(bool onDemand, bool withEpisodes, TheatreSkyboxEnum skybox)
    {
        if (!InTheatre)
        {
            return;
        }

        SingletonMono<GlobalSceneManager>.Instance.canDark = onDemand;
        // The running skybox change is ended before the new skybox is set and its exposure is
        // reset to 1.
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
        SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(skybox);
        SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
        Reference.CheckPosters(onDemand);
        Reference.lormeroTip.SetActive(!onDemand);

        Transform tvTransform = Reference.tvScaleTransform;
        // On demand, the screen sits lower at full size (y -6, scale 1); live, it sits at y -2.6
        // with x and y scaled to 0.8.
        tvTransform.localPosition = onDemand ? new Vector3(0, -6f, 0) : new Vector3(0f, -2.6f, 0f);
        tvTransform.localScale = onDemand ? Vector3.one : new Vector3(0.8f, 0.8f, 1f);

        VideoControllerBar vcb = Reference.videoControllerBar;
        vcb.transform.localPosition = onDemand ? new Vector3(0f, -1.5f, 0.42f) : new Vector3(0f, -1.2f, 0.42f);
        // Play/pause, both time texts and the slider show only on demand, so live playback has no
        // timeline controls.
        vcb.playPauseContainer.SetActive(onDemand);
        vcb.currentPlayTimeText.gameObject.SetActive(onDemand);
        vcb.totalPlayTimeText.gameObject.SetActive(onDemand);
        vcb.playTimeSlider.gameObject.SetActive(onDemand);
        // Resolution change stays visible in both modes, while the download controls and the
        // return-to-live container are hidden.
        vcb.resolutionChangeButton.gameObject.SetActive(true);
        vcb.downloadButton.gameObject.SetActive(false);
        vcb.modeButton.image.sprite = vcb.Downloadimage;
        vcb.modeButton.spriteState = vcb.DownloadSpriteState;
        vcb.returnToLiveContainer.gameObject.SetActive(false);
        vcb.downLoadBtn.gameObject.SetActive(false);

        VideoDetailPage videoDetailPage = Reference.videoDetailPage;
        videoDetailPage.gameObject.SetActive(onDemand);
        videoDetailPage.selectEpisodeButton.gameObject.SetActive(withEpisodes);
        videoDetailPage.downloadButton.gameObject.SetActive(onDemand);
        // The movie recommendation page shows only on demand without episodes, so it never appears
        // together with the episode button.
        Reference.movieRecommendPage.gameObject.SetActive(onDemand && !withEpisodes);

        // For live playback only the live recommendation page is shown; the other live pages start
        // hidden.
        Reference.livingRecommendPage.gameObject.SetActive(!onDemand);
        Reference.livingMatchAndShowPage.gameObject.SetActive(false);
        Reference.livingChangeChannelPage.gameObject.SetActive(false);
        Reference.livingProgramPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 毫秒 -> "hh:mm:ss"
    /// </summary>
    protected static string FormatTime(float milliseconds)
    {
        // Negative times are shown as 00:00:00.
        if (milliseconds < 0)
        {
            milliseconds = 0;
        }
        // Milliseconds are truncated to whole seconds. For example, 3725900 gives 3725 s, shown as
        // 01:02:05; 90000000 gives 25 hours, which TimeSpan shows with a day prefix as 1.01:00:00.
        return new TimeSpan(0, 0, (int)(milliseconds * 0.001f)).ToString();
    }
}
