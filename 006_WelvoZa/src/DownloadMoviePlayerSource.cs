/*
 * Plays the current VideoSourceAdapter entry for the DownMovie source through the
 * EasyMovieTexturePlayer SDK, implementing the AbstractPlayerSource hooks that the shared
 * Reference object calls. RequestCurrentSource clears series play data, resolves play mode and
 * type, applies them to Reference and starts the URL; it sends no content-info or recommendation
 * requests. SetUI lowers the screen and hides the recommendation, detail and live pages. History
 * upload, seeking and seek-bar text all read Reference.mediaPlayer and scale its times by 0.001
 * into seconds.
 */
using System;
using UnityEngine;

public class DownloadMoviePlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.DownMovie;
    }

    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    public override void RequestCurrentSource()
    {
        // Only series play data is cleared here; other theatre data is left as it was before this
        // call.
        TheatreBusiness.ClearSeriesPlayData();

        //播放模式、播放链接
        VideoSource currentVideoSource = VideoSourceAdapter.GetCurrentVideo();
        // The chained setters store mode and type on the video source, and Reference reads them
        // back from there, so ApplyPlayMesh and PlayVideo run only after both are applied.
        PlayModeEnum mode = TheatreBusiness.OnGetPlayerMode(currentVideoSource);
        PlayTypeEnum type = TheatreBusiness.OnGetPlayerType(currentVideoSource);
        currentVideoSource.SetMode(mode).SetPlayType(type);
        Reference.ChangePlayMode(currentVideoSource.mode);
        Reference.ChangePlayType(currentVideoSource.playType);
        Reference.ApplyPlayMesh();
        string url = currentVideoSource.url;
        Reference.PlayVideo(url);
    }

    public override void SetUI()
    {
        Debug.Log("DownloadMovie SetUI");
        //场景
        GlobalSceneManager.Instance.canDark = true;
        GlobalSceneManager.Instance.ChangeTheatreSkyboxEnd();
        GlobalSceneManager.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        GlobalSceneManager.Instance.SetTheatreSkyboxExposure(1f);
        TheatreWindow.Instance.CheckPosters(true);

        //挂件
        TheatreWindow.Instance.lormeroTip.SetActive(false);
        Transform t = Reference.tvScaleTransform;
        // The screen is placed 6 units below its parent origin at unit scale.
        t.localPosition = new Vector3(0f, -6f, 0f);
        t.localScale = Vector3.one;
        VideoControllerBar bar = Reference.videoControllerBar;
        bar.playPauseContainer.SetActive(true);
        bar.currentPlayTimeText.gameObject.SetActive(true);
        bar.totalPlayTimeText.gameObject.SetActive(true);
        bar.playTimeSlider.gameObject.SetActive(true);
        bar.resolutionChangeButton.gameObject.SetActive(false);
        bar.downloadButton.gameObject.SetActive(false);
        bar.downLoadBtn.gameObject.SetActive(false);
        bar.modeButton.image.sprite = bar.Downloadimage;
        bar.modeButton.spriteState = bar.DownloadSpriteState;
        bar.returnToLiveContainer.gameObject.SetActive(false);
        // The recommendation and detail pages are hidden here, as well as the four live pages
        // below.
        Reference.movieRecommendPage.gameObject.SetActive(false);
        Reference.videoDetailPage.gameObject.SetActive(false);
        LivingRecommendPage livingPage = Reference.livingRecommendPage;
        LivingMatchAndShowPage matchPage = Reference.livingMatchAndShowPage;
        LivingChangeChannelPage changeChannelPage = Reference.livingChangeChannelPage;
        LivingProgramPage programPage = Reference.livingProgramPage;
        livingPage.gameObject.SetActive(false);
        matchPage.gameObject.SetActive(false);
        changeChannelPage.gameObject.SetActive(false);
        programPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Left empty, so asking this source for a next video does nothing.
    /// </summary>
    public override void GetNextSource()
    {
    }

    public override void WifiReconnect()
    {
    }

    public override void SeekPretreat()
    {
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    public override void UploadHistory()
    {
        Debug.Log("DownloadMovie Upload History");

        // Guests upload nothing. For a logged-in user, current and total times go out as
        // whole-second strings truncated by the (int) cast, so 61999 becomes "61"; only the
        // download history record is written here.
        if (LoginBusiness.IsLogin)
        {
            string contId = VideoSourceAdapter.currentVideo.contId;
            string name = VideoSourceAdapter.currentVideo.name;
            string assetId = VideoSourceAdapter.currentVideo.assetId;
            string currentTime = ((int) (Reference.mediaPlayer.GetCurrentTime() * 0.001f)).ToString();
            string totalTime = ((int) (Reference.mediaPlayer.GetTotalTime() * 0.001f)).ToString();

            Debug.LogError("UpLoadHistory playMode:" + TheatreBusiness.CurrentPlayMode.ToString());

            Debug.LogError("UpLoadHistory playType:" + TheatreBusiness.CurrentPlayType.ToString());
            HistoryBusiness.UpdateDownHistory(contId, name, assetId, currentTime,
                TheatreBusiness.CurrentPlayMode.ToString(),
                TheatreBusiness.CurrentPlayType.ToString(),
                totalTime);
        }
    }

    public override string GetSeekBarCurrentTime()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();
        if (totalTime == 0)
        {
            // A zero total is treated as no duration yet, so fixed zero text is returned.
            return "00:00:00";
        }

        // TimeSpan.ToString gives hh:mm:ss, so 3725000 scales to 3725 seconds and shows
        // "01:02:05".
        var ts = new TimeSpan(0, 0, (int) (currentTime * 0.001f));
        return ts.ToString();
    }

    public override string GetSeekBarTotalTime()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        return GlobalUtility.Instance.TransTimeSecondIntToString((long) (totalTime * 0.001f));
    }

    public override void Seek(float seekPosition)
    {
        // Fraction of the total: 0.5 of 90000 seeks to 45000.
        float position = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(position);
    }

    public override void SetSeekBarValue()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();

        // Avoids dividing by zero, which for floats yields NaN or infinity rather than an
        // exception.
        if (totalTime == 0)
        {
            Reference.videoControllerBar.SetSliderValue(0);
        }
        else
        {
            Reference.videoControllerBar.SetSliderValue(currentTime / totalTime);
        }
    }

    public override string GetSeekBarSliderTimeStamp(float value)
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float tempTimeValue = Reference.mediaPlayer.GetTotalTime() * value;
        // Rounding through Convert.ToInt32 can differ by one second from the truncated
        // current-time text, for example 95600 shows 96 rather than 95.
        return new TimeSpan(0, 0, Convert.ToInt32(tempTimeValue * 0.001f)).ToString();
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // Falls back to calling the callback directly when no theatre window exists, skipping it
        // if null.
        if (TheatreWindow.Instance != null)
        {
            TheatreWindow.Instance.SetLightBeam(ShowLightBeamComplete);
        }
        else
        {
            if (ShowLightBeamComplete != null)
            {
                ShowLightBeamComplete();
            }
        }
    }

    public override void OnVideoEnd()
    {
        VideoSource videoSource = VideoSourceAdapter.currentVideo;
        // The finished video's content id is the only value passed on.
        Reference.OnSetEnd(videoSource.contId);
    }
}
