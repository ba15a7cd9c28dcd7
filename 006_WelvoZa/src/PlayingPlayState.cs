using System;
using UnityEngine;

/// <summary>
/// 播放中: on entering, the pre-treatment (a queued seek) is applied. Each frame the seek bar
/// follows the player; the first time the play time moves for a video, PlayingAction gets the time
/// playing was entered (ms), for the load time statistic. When the play time stands still for
/// StallSeconds the theatre goes to loading.
/// </summary>
public class PlayingPlayState : IState<TheatreWindow>
{
    /// <summary>
    /// Seconds without progress before playing counts as buffering.
    /// </summary>
    private const float StallSeconds = 1f;

    public TheatreWindow StateReference { get; set; }

    public Action<long> PlayingAction { get; set; }

    private long enterTime;
    private float stallTime;
    private bool hasProgressed;
    private VideoSource reportedVideo;

    public void OnStateEnter()
    {
        enterTime = CommonUtils.GetTimeStampMiliseconds();
        stallTime = 0;
        hasProgressed = false;
        VideoControllerBar bar = StateReference.videoControllerBar;
        bar.playButton.gameObject.SetActive(false);
        bar.pauseButton.gameObject.SetActive(true);
        StateReference.ApplyPlayPreTreatSeek();
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
        JalreLiaPlayer player = StateReference.mediaPlayer;
        AbstractPlayerSource source = StateReference.currentPlayerSource;
        if (source != null)
        {
            source.SetSeekBarValue();
        }

        if (player.mCurrentPlayTime != player.mLastPlayTime)
        {
            stallTime = 0;
            if (!hasProgressed)
            {
                hasProgressed = true;
                // Reported once per video, not again after a pause or a buffering stop.
                if (reportedVideo != VideoSourceAdapter.currentVideo)
                {
                    reportedVideo = VideoSourceAdapter.currentVideo;
                    PlayingAction?.Invoke(enterTime);
                }
            }
            return;
        }

        if (!hasProgressed)
        {
            return;
        }

        stallTime += Time.deltaTime;
        if (stallTime >= StallSeconds)
        {
            StateReference.ChangeVideoPlayState(VideoPlayStateEnum.loading);
        }
    }
}
