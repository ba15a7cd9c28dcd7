/*
 * Serves as the player source for the MatchUndefine kind. It looks up the current video's mgdbId
 * through the living business layer, and it sets up the theatre with a TV skybox and a lowered,
 * shrunken screen. Playback uses the EasyMovieTexture player SDK. The next-source, seek, history
 * upload and end-of-video hooks do nothing, and the seek bar time methods return empty strings.
 */
using System;
using UnityEngine;

public class LivingMatchAndShowUndefinedPlayerSource : AbstractPlayerSource
{
	public override PlaySourceEnum GetSourceEnum()
	{
		return PlaySourceEnum.MatchUndefine;
	}

	public override void GetNextSource()
	{
	}

	public override void RequestCurrentSource()
	{
		// Reads the shared current video from VideoSourceAdapter; the mgdbId lookup result goes to
		// Reference.OnGetMatchMgdbIdInfo as its callback.
		VideoSource currentVideo = VideoSourceAdapter.currentVideo;
		base.LivingBusiness.GetMgdbIdInfoData(currentVideo.mgdbId, Reference.OnGetMatchMgdbIdInfo);
	}

	public override void SetUI()
	{
		SingletonMono<GlobalSceneManager>.Instance.canDark = false;
		// Ends the running skybox change before switching to the TV skybox, then sets exposure to
		// 1.
		SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkyboxEnd();
		SingletonMono<GlobalSceneManager>.Instance.ChangeTheatreSkybox(TheatreSkyboxEnum.TV);
		SingletonMono<GlobalSceneManager>.Instance.SetTheatreSkyboxExposure(1f);
		SingletonMono<TheatreWindow>.Instance.CheckPosters(false);
		SingletonMono<TheatreWindow>.Instance.lormeroTip.SetActive(true);
		Transform tvScaleTransform = Reference.tvScaleTransform;
		// Moves the screen 2.6 units down and scales it to 80% in x and y, leaving z at 1.
		tvScaleTransform.localPosition = new Vector3(0f, -2.6f, 0f);
		tvScaleTransform.localScale = new Vector3(0.8f, 0.8f, 1f);
		VideoControllerBar videoControllerBar = Reference.videoControllerBar;
		videoControllerBar.transform.localPosition = new Vector3(0f, -1.2f, 0.42f);
		// Seeking is a no-op here, so the play/pause, time texts, slider and download controls are
		// hidden; the resolution button is the one control turned on.
		videoControllerBar.playPauseContainer.SetActive(false);
		videoControllerBar.currentPlayTimeText.gameObject.SetActive(false);
		videoControllerBar.totalPlayTimeText.gameObject.SetActive(false);
		videoControllerBar.playTimeSlider.gameObject.SetActive(false);
		videoControllerBar.resolutionChangeButton.gameObject.SetActive(true);
		videoControllerBar.downloadButton.gameObject.SetActive(false);
		// The mode button takes the download image and its matching sprite state.
		videoControllerBar.modeButton.image.sprite = videoControllerBar.Downloadimage;
		videoControllerBar.modeButton.spriteState = videoControllerBar.DownloadSpriteState;
		videoControllerBar.returnToLiveContainer.gameObject.SetActive(false);
		videoControllerBar.downLoadBtn.gameObject.SetActive(false);
		MovieRecommendPage movieRecommendPage = Reference.movieRecommendPage;
		VideoDetailPage videoDetailPage = Reference.videoDetailPage;
		LivingRecommendPage livingRecommendPage = Reference.livingRecommendPage;
		LivingMatchAndShowPage livingMatchAndShowPage = Reference.livingMatchAndShowPage;
		LivingChangeChannelPage livingChangeChannelPage = Reference.livingChangeChannelPage;
		LivingProgramPage livingProgramPage = Reference.livingProgramPage;
		movieRecommendPage.gameObject.SetActive(false);
		videoDetailPage.gameObject.SetActive(false);
		livingRecommendPage.gameObject.SetActive(true);
		livingMatchAndShowPage.gameObject.SetActive(true);
		livingChangeChannelPage.gameObject.SetActive(false);
		livingProgramPage.gameObject.SetActive(false);
		// SelectDefault runs after the match page is activated.
		livingMatchAndShowPage.SelectDefault();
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
		// On Wi-Fi reconnect, the current video is analyzed again through Reference.
		Reference.AnalizeVideo();
	}

	public override string GetSeekBarCurrentTime()
	{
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
		// No beam is shown; any callback runs at once, so callers continue without waiting.
		if (ShowLightBeamComplete != null)
		{
			ShowLightBeamComplete();
		}
	}

	public override void OnVideoEnd()
	{
	}
}
