/*
 * Plays the current VideoSourceAdapter entry through the EasyMovieTexturePlayer SDK and fills in
 * the AbstractPlayerSource hooks that act on the shared Reference object. RequestCurrentSource
 * resets theatre data and starts the content-info, recommendation and rate requests. It then
 * resolves the play mode and type, applies them to Reference and starts the URL. SetUI sets up the
 * theatre scene and controller bar, showing the recommendation and detail pages and hiding the
 * four live pages. The seek-bar, seek and history methods read Reference.mediaPlayer and scale its
 * times by 0.001 into seconds.
 */
using System;
using UnityEngine;

public class DownAssetsOnlinePlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.DownAssetsOnline;
    }

    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    public override void RequestCurrentSource()
    {
        Debug.Log("DownAssetsOnline RequestCurrentSource");

        // Both clears run before the three requests below, so those requests start only after the
        // stored theatre and series data have been cleared.
        TheatreBusiness.ClearAllData();
        TheatreBusiness.ClearSeriesPlayData();
        
       
        TheatreBusiness.GetContentInfoData();
        TheatreBusiness.GetMovieRecommend();
        TheatreBusiness.OnGetDownRate();

        //播放模式、播放链接
        VideoSource currentVideoSource = VideoSourceAdapter.GetCurrentVideo();
        // Mode and type are derived from the current source and stored back on it through the
        // chained setters. They are then handed to Reference before ApplyPlayMesh and PlayVideo,
        // so the mesh and playback start with this video's settings in place.
        PlayModeEnum mode = TheatreBusiness.OnGetPlayerMode(currentVideoSource);
        PlayTypeEnum type = TheatreBusiness.OnGetPlayerType(currentVideoSource);
        currentVideoSource.SetMode(mode).SetPlayType(type);
        Reference.ChangePlayMode(currentVideoSource.mode);
        Reference.ChangePlayType(currentVideoSource.playType);
        Reference.ApplyPlayMesh();
        string url = currentVideoSource.url;
        Reference.PlayVideo(url); 
        Debug.Log("url=" + url + "   " +Reference.currentPlayerSource + "   " +currentVideoSource.sourceEnum);
    }

    public override void SetUI()
    {
        Debug.Log("DownAssetsOnline SetUI");
        //场景
        GlobalSceneManager.Instance.canDark = true;
        GlobalSceneManager.Instance.ChangeTheatreSkyboxEnd();
        GlobalSceneManager.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        GlobalSceneManager.Instance.SetTheatreSkyboxExposure(1f);
        TheatreWindow.Instance.CheckPosters(true);

        //挂件
        TheatreWindow.Instance.lormeroTip.SetActive(false);
        // This source puts the screen at its parent origin at unit scale; the two download sources
        // move it to y = -6.
        Transform t = Reference.tvScaleTransform;
        t.localPosition = new Vector3(0f, 0f, 0f);
        t.localScale = new Vector3(1, 1, 1);
        VideoControllerBar bar = Reference.videoControllerBar;
        bar.playPauseContainer.SetActive(true);
        bar.currentPlayTimeText.gameObject.SetActive(true);
        bar.totalPlayTimeText.gameObject.SetActive(true);
        bar.playTimeSlider.gameObject.SetActive(true);
        bar.resolutionChangeButton.gameObject.SetActive(false);
        bar.downloadButton.gameObject.SetActive(false);
        bar.modeButton.image.sprite = bar.Downloadimage;
        bar.modeButton.spriteState = bar.DownloadSpriteState;
        bar.returnToLiveContainer.gameObject.SetActive(false);
        bar.downLoadBtn.gameObject.SetActive(false);
        Reference.movieRecommendPage.gameObject.SetActive(true);
        Reference.videoDetailPage.gameObject.SetActive(true);
        LivingRecommendPage livingPage = Reference.livingRecommendPage;
        LivingMatchAndShowPage matchPage = Reference.livingMatchAndShowPage;
        LivingChangeChannelPage changeChannelPage = Reference.livingChangeChannelPage;
        LivingProgramPage programPage = Reference.livingProgramPage;
        livingPage.gameObject.SetActive(false);
        matchPage.gameObject.SetActive(false);
        changeChannelPage.gameObject.SetActive(false);
        programPage.gameObject.SetActive(false);
    }

    public override void GetNextSource()
    {
    }

    public override void WifiReconnect()
    {
    }

    public override void SeekPretreat()
    {
        // Seeks to the position the media player has queued in nextSeekTime, with no conversion.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    public override void UploadHistory()
    {
        Debug.Log("DownloadVideo Upload History");

        // Nothing is uploaded for a guest. When logged in, positions are sent as whole-second
        // strings: a current time of 95999 scales to 95.999 and truncates to "95".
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
            
            // After the download history record, the same content, mode and type are reported a
            // second time through UpdatePlayMode.
            HistoryBusiness.UpdatePlayMode(
                contId,
                name,
                assetId,
                TheatreBusiness.CurrentPlayMode.ToString(),
                TheatreBusiness.CurrentPlayType.ToString());
        }
    }

    public override string GetSeekBarCurrentTime()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();
        // A zero total is treated as no known duration, so fixed zero text is returned without
        // reading the current time.
        if (totalTime == 0)
        {
            return "00:00:00";
        }

        // The (int) cast truncates to seconds and TimeSpan.ToString formats hh:mm:ss, so 95000
        // gives 95 and "00:01:35". Past a day, a day count is prefixed, as in "1.00:00:00".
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
        // seekPosition is a fraction of the length, so 0.25 of 120000 seeks to 30000 in the
        // player's own units.
        float position = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(position);
    }

    public override void SetSeekBarValue()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();

        // The guard pins the slider at 0 when the total is zero, since float division would give
        // NaN or infinity instead of throwing.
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
        // Convert.ToInt32 rounds to the nearest integer instead of truncating. A slider value
        // landing on 95600 therefore shows 96 seconds, while the current-time text for the same
        // point would show 95.
        return new TimeSpan(0, 0, Convert.ToInt32(tempTimeValue * 0.001f)).ToString();
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // Without a theatre window the callback runs at once, so whatever waits on the light beam
        // still continues; a null callback is skipped.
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
        // Passes only the finished video's content id to Reference.OnSetEnd.
        Reference.OnSetEnd(videoSource.contId);
    }
}
