/*
 * Polls Unity input every frame and turns key presses and the Horizontal/Vertical axes into static
 * callbacks that other code assigns. Update raises triggerClick, touchPadClick and escapeClick on
 * key-down. It then passes both axis values to GetSlideDir, which rate-limits swipes through
 * touchTimer and hands at most one SlideDirection per frame to touchEvent. The actions are static
 * delegates, so assigning one with = replaces any handler set earlier.
 */
using UnityEngine;

using UnityEngine.Events;
using GSCommons.Electronic;

public class HIDController : MonoBehaviour {
    /// <summary>
    /// 按下触发事件
    /// </summary>
    public static UnityAction triggerClick;

    /// <summary>
    /// 触摸板按下事件
    /// </summary>
    public static UnityAction touchPadClick;

    /// <summary>
    /// 取消键按下事件
    /// </summary>
    public static UnityAction escapeClick;

    /// <summary>
    /// 触摸板滑动事件
    /// </summary>
    public static UnityAction<SlideDirection> touchEvent;

    /// <summary>
    /// 横向或纵向移动较大值
    /// </summary>
    private float thresholdMoveValue = 0.5f;

    /// <summary>
    /// 滑动停止值
    /// </summary>
    private float thresholdStopValue = 0.2f;

    /// <summary>
    /// 滑动时间范围
    /// </summary>
    private float thresholdTimer = 0.2f;
    /// <summary>
    /// Time.time of the last accepted swipe. GetSlideDir reports a new direction only after
    /// thresholdTimer seconds have passed since it, and sets it back to 0 when both axes return to
    /// rest.
    /// </summary>
    private float touchTimer = 0f;

    private KeyCode triggerCode = KeyCode.JoystickButton0;

    /// <summary>
    /// Trigger and touchpad share JoystickButton0, so one press of that button raises triggerClick
    /// and touchPadClick in the same frame.
    /// </summary>
    private KeyCode touchPadCode = KeyCode.JoystickButton0;

    private KeyCode escapeCode = KeyCode.Escape;

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        // Scans every KeyCode and logs the first one pressed this frame as a diagnostic.
        CatchKeyDown();
        // catch trigger keydown
        if (Input.GetKeyDown(triggerCode) && triggerClick != null) {
            triggerClick();
        }
        // catch touchpad keydown
        if (Input.GetKeyDown(touchPadCode) && touchPadClick != null) {
            touchPadClick();
        }
        // catch escape keydown
        if (Input.GetKeyDown(escapeCode) && escapeClick != null) {
            escapeClick();
        }
        // catch Horizontal Axis
        float horizontalValue = Input.GetAxis("Horizontal");
        // catch Vertical Axis
        float verticalValue = Input.GetAxis("Vertical");
        // catch touchpad event
        SlideDirection dir = GetSlideDir(horizontalValue, verticalValue);
        // Subscribers are called only for real swipes. None comes back on throttled frames and
        // when neither axis reaches ±0.5.
        if (dir != SlideDirection.None) {
            Debug.Log("dbg 滑动方向有效：" + dir);
            if (touchEvent != null) {
                touchEvent(dir);
            }
        }
    }

    /// <summary>
    /// 捕获按键
    /// </summary>
    /// <returns></returns>
    private KeyCode CatchKeyDown()
    {
        KeyCode keyCode = KeyCode.None;
        // The loop stops at the first match, so when several keys go down in one frame, the order
        // of Enum.GetValues decides which one is logged.
        foreach (KeyCode item in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(item))
            {
                Debug.LogError("dbg: KeyCode down: " + item);
                keyCode = item;
                break;
            }
        }
        return keyCode;
    }

    /// <summary>
    /// 触摸
    /// </summary>
    /// <returns>触摸的类型</returns>
    private SlideDirection GetSlideDir(float horizontalValue, float verticalValue)
    {
        SlideDirection dir = SlideDirection.None;
        // Throttle example: with thresholdTimer at 0.2, a swipe accepted at Time.time 3.0 blocks
        // further swipes until 3.2, unless the axes return to rest first and touchTimer is
        // cleared.
        if (Time.time - touchTimer >= thresholdTimer)
        {
            
            // 横坐标向右偏移足够大时，向右
            if (horizontalValue >= thresholdMoveValue)
            {
                dir = SlideDirection.Right;
                touchTimer = Time.time;
            }
            // 横坐标向左偏移足够大时，向左
            else if(horizontalValue <= -thresholdMoveValue)
            {
                dir = SlideDirection.Left;
                touchTimer = Time.time;
            }
            
            // 纵坐标向上偏移足够大时，向上
            if (verticalValue >= thresholdMoveValue)
            {
                // Vertical is tested after horizontal and overwrites it, so h=0.6 with v=0.7
                // yields Up, not Right.
                dir = SlideDirection.Up;
                touchTimer = Time.time;
            }
            // 纵坐标向下偏移足够大时，向下
            else if(verticalValue <= -thresholdMoveValue)
            {
                dir = SlideDirection.Down;
                touchTimer = Time.time;
            }
            
        }
        
        // 滑动值都足够小
        if ((horizontalValue >= 0f && horizontalValue <= float.Epsilon) ||
            (horizontalValue <= 0f && horizontalValue >= -float.Epsilon))
        {
            // Both axes must lie within ±float.Epsilon, which is effectively zero, for the stick
            // to count as released.
            if ((verticalValue >= 0 && verticalValue <= float.Epsilon) ||
                (verticalValue <= 0 && verticalValue >= -float.Epsilon))
            {
                // Clearing the timer lets the next flick be reported at once instead of waiting
                // out the 0.2 s window. A stick held past 0.5 still repeats its direction every
                // 0.2 s.
                touchTimer = 0;
            }
        }

        return dir;
    }
}
