using System;

/// <summary>
/// 播放结束: EndPlayAction runs once on entering (the play end statistic) and the play button is
/// shown again.
/// </summary>
public class EndPlayState : IState<TheatreWindow>
{
    public TheatreWindow StateReference { get; set; }

    public Action EndPlayAction { get; set; }

    public void OnStateEnter()
    {
        VideoControllerBar bar = StateReference.videoControllerBar;
        bar.playButton.gameObject.SetActive(true);
        bar.pauseButton.gameObject.SetActive(false);
        EndPlayAction?.Invoke();
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
