/// <summary>
/// 暂停: the play button is shown in place of the pause button.
/// </summary>
public class PausePlayState : IState<TheatreWindow>
{
    public TheatreWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        VideoControllerBar bar = StateReference.videoControllerBar;
        bar.playButton.gameObject.SetActive(true);
        bar.pauseButton.gameObject.SetActive(false);
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
