/// <summary>
/// 吉祥物帧动画的播放方向: None 表示当前没有动画在播放
/// </summary>
public enum PlayDirection
{
    None,
    PositivePlay,
    ReversePlay,
}
