/// <summary>
/// 准备播放: the source is being requested and loaded. The player's prepare event moves the
/// theatre on to playing.
/// </summary>
public class PreparePlayState : IState<TheatreWindow>
{
    public TheatreWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        VideoControllerBar bar = StateReference.videoControllerBar;
        bar.playButton.gameObject.SetActive(false);
        bar.pauseButton.gameObject.SetActive(true);
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
    }
}
