/// <summary>
/// 触摸板滑动方向, as HandController codes a swipe (2 up, 3 down).
/// </summary>
public enum NoloC1ControllerTouchPad
{
    DirctionUp = 2,
    DirctionDown = 3,
}
