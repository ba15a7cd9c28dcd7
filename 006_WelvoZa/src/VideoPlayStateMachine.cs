/// <summary>
/// 影院视频播放状态机。
/// </summary>
public class VideoPlayStateMachine : StateMachineBase<TheatreWindow, VideoPlayStateEnum>
{
    /// <summary>
    /// 构造函数。
    /// </summary>
    public VideoPlayStateMachine()
    {

    }
}
