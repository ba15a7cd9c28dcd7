/*
 * Plays the current VideoSourceAdapter entry for the DownTV source through the
 * EasyMovieTexturePlayer SDK, implementing the AbstractPlayerSource hooks that the shared
 * Reference object calls. RequestCurrentSource clears series play data, resolves play mode and
 * type, applies them to Reference and starts the URL. SetUI lowers the screen and shows the detail
 * page with its first menu button and its download button hidden. GetNextSource asks
 * TheatreBusiness to prepare the next video. History upload records both download history and play
 * mode, and the seek-bar methods scale Reference.mediaPlayer times by 0.001 into seconds.
 */
using System;
using UnityEngine;

public class DownloadTVPlayerSource : AbstractPlayerSource
{
    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.DownTV;
    }

    public override void SwitchPlayer()
    {
        Reference.ChangePlayerSDK(PlayerSDKEnum.EasyMovieTexturePlayer);
    }

    public override void RequestCurrentSource()
    {
        // Series play data is cleared before the source is read; no other theatre data is reset
        // here.
        TheatreBusiness.ClearSeriesPlayData();

        //播放模式、播放链接
        VideoSource currentVideoSource = VideoSourceAdapter.GetCurrentVideo();
        // Mode and type are written onto the source and read back into Reference, so ApplyPlayMesh
        // and PlayVideo run with this source's settings.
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
        Debug.Log("DownloadTV SetUI");
        //场景
        GlobalSceneManager.Instance.canDark = true;
        GlobalSceneManager.Instance.ChangeTheatreSkyboxEnd();
        GlobalSceneManager.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.Theatre);
        GlobalSceneManager.Instance.SetTheatreSkyboxExposure(1f);
        TheatreWindow.Instance.CheckPosters(true);

        //挂件
        TheatreWindow.Instance.lormeroTip.SetActive(false);
        Transform t = Reference.tvScaleTransform;
        // The screen sits 6 units below its parent origin at unit scale.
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
        Reference.movieRecommendPage.gameObject.SetActive(false);
        VideoDetailPage detailPage = Reference.videoDetailPage;
        detailPage.gameObject.SetActive(true);
        // groupBtns must hold at least one entry or this index throws. Only the first button is
        // hidden; the rest keep whatever state they had.
        detailPage.videoDetailMenuGroup.groupBtns[0].gameObject.SetActive(false);
        detailPage.myDownloadBtn.gameObject.SetActive(false);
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
        // Asks TheatreBusiness to prepare the next video's data, passing true; what the flag
        // selects is decided inside SetOnlineNextVideoData.
        TheatreBusiness.SetOnlineNextVideoData(true);
    }

    public override void WifiReconnect()
    {
    }

    public override void SeekPretreat()
    {
        // Seeks straight to the player's queued nextSeekTime.
        Reference.Seek(Reference.mediaPlayer.nextSeekTime);
    }

    public override void UploadHistory()
    {
        Debug.Log("DownloadTV Upload History");

        // Only logged-in users upload. Times are truncated to whole seconds, so 1800500 becomes
        // "1800".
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
            
            // Mode and type are reported a second time through UpdatePlayMode after the history
            // record.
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
        // Returns zero text until a total length is known.
        if (totalTime == 0)
        {
            return "00:00:00";
        }

        // Truncated to whole seconds, so 59999 scales to 59.999 and shows "00:00:59".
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
        // The fraction scales the total, so 0.1 of 2400000 seeks to 240000.
        float position = Reference.mediaPlayer.GetTotalTime() * seekPosition;
        Reference.Seek(position);
    }

    public override void SetSeekBarValue()
    {
        float totalTime = Reference.mediaPlayer.GetTotalTime();
        float currentTime = Reference.mediaPlayer.GetCurrentTime();

        // A zero total would make the float division NaN or infinite, so the slider is pinned at
        // 0.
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
        // Convert.ToInt32 rounds to the nearest whole second, so 95600 shows 96 seconds where the
        // truncating current-time text would give 95.
        return new TimeSpan(0, 0, Convert.ToInt32(tempTimeValue * 0.001f)).ToString();
    }

    public override void ShowLightBeam(Action ShowLightBeamComplete)
    {
        // With no theatre window the callback is invoked directly; a null callback is skipped.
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
        // Hands the ended video's content id to Reference.OnSetEnd.
        Reference.OnSetEnd(videoSource.contId);
    }
}
