using System;

/// <summary>
/// 缓冲中: playing stopped moving on. As soon as the play time moves again the theatre goes back to
/// playing, and LoadingAction gets the time buffering began (ms, as text) for the buffer statistic.
/// </summary>
public class LoadingState : IState<TheatreWindow>
{
    public TheatreWindow StateReference { get; set; }

    public Action<string> LoadingAction { get; set; }

    private long startTime;
    private bool resumed;

    public void OnStateEnter()
    {
        startTime = CommonUtils.GetTimeStampMiliseconds();
        resumed = false;
    }

    public void OnStateExit()
    {
        // Only a buffering that ended in playing again is reported; leaving for the end or another
        // video is not.
        if (resumed)
        {
            LoadingAction?.Invoke(startTime.ToString());
        }
    }

    public void OnStateBreathe()
    {
        JalreLiaPlayer player = StateReference.mediaPlayer;
        if (player.mCurrentPlayTime != player.mLastPlayTime)
        {
            resumed = true;
            StateReference.ChangeVideoPlayState(VideoPlayStateEnum.playing);
        }
    }
}
