/*
 * Directions of a swipe on the touchpad.
 */
namespace GSCommons.Electronic
{
    /// <summary>
    /// 触摸板滑动方向
    /// </summary>
    public enum SlideDirection
    {
        None,
        Left,
        Right,
        Up,
        Down,
    }
}
