/*
 * Reads the NOLO C1 controller each frame and maps its buttons and touchpad to app actions. Update
 * keeps this object's rotation matched to the controller pose and records Unity touch counts. When
 * NoloC1Manager reports C1 control, it routes the Back button by the page on top of the
 * WindowManager stack, recenters on a system long press and forwards the volume keys. It also
 * turns a touchpad press-and-release into a direction message posted through NotificationCenter.
 * The Is* helpers each wrap one controller query so other code can poll the same inputs.
 */
using IxvoRa.Class;
using UnityEngine;
using NOLO;
using UnityEngine.Events;

public class HandController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance that runs Start; later instances leave it unchanged.
    /// </summary>
    public static HandController Instance;

    private static bool triggerClick = false;

    // 触摸类型
    private TriggerType triggerType = TriggerType.None;
    /// <summary>
    /// Static, so shared by every instance. lastTouchCount holds the value from the previous
    /// Update, and GetTouchCount returns it.
    /// </summary>
    private static int touchCount = 0,lastTouchCount = 0;
    /// <summary>
    /// Nullable so the code can tell whether a gesture has a start point. It is set on the first
    /// touch-down of a gesture and cleared on release.
    /// </summary>
    private Vector2? touchStart = null;
    private Vector2 touchEnd = new Vector2();
    private bool clicked = false;
    private float timer = 0.0f;

    private NoloVR_InputModule inputModule;
    public static int GetTouchCount()
    {
        return lastTouchCount;
    }

    // Use this for initialization
    void Start()
    {
        if (Instance == null) {
            Instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Once clicked is true, it goes back to false after a little over one second of summed
        // frame time.
        if (clicked) {
            timer += Time.deltaTime;
            if (timer > 1.0f) {
                timer = 0.0f;
                clicked = false;
            }
        }
        
        // Shifting the old value before reading the new one leaves GetTouchCount one frame behind
        // Input.touchCount.
        lastTouchCount = touchCount;
        touchCount = Input.touchCount;
        // Copies only the controller's rotation onto this transform and leaves position untouched.
        transform.rotation = NoloVR_Controller.GetInstance.GetPose().rot;
        
        // 以下数据是真实C1的数据
        if (NoloC1Manager.Instance.IsSetC1Controll )
        {
            //返回键监听 单击后退处理，返回主页
            if (IsBackClick() && LANMETO.Engine.LanmetoManager.SDK.IsVRMode)
            {
                // On the home page, Back posts a ControllerCallbackMessage instead of navigating.
                // On the search page it first closes the result view or the voice panel, and
                // returns to the previous window only when neither is active.
                if (Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.HomeWindow)
                {
                    SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ControllerCallbackMessage());
                }
                else if (Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.CardBoardSearchWindow)
                {
                    SearchWindowManagerCB sw = Singleton<WindowManager>.Instance.GetCurrentWindow().gameObject.GetComponent<SearchWindowManagerCB>();
                    // If the current window has no SearchWindowManagerCB component, Back does
                    // nothing on that page.
                    if (sw != null)
                    {
                        if (sw.SearchResultState.gameObject.activeSelf)
                        {
                            sw.SearchResultState.OnBackBtn();
                        }
                        else if (sw.VoicePanel.gameObject.activeSelf)
                        {
                            sw.OnCloseVoiceButtonClick();
                        }
                        else
                        {
                            Singleton<WindowManager>.Instance.ReturnToPrevious();
                        }
                    }
                }
                else
                {
                    Singleton<WindowManager>.Instance.ReturnToPrevious();
                }
            }
            
            if (IsSystemLongPress())
            {
                // Recenters the gyro, resets the hand's position and rotation, then notifies any
                // onResetHandPos listeners.
                LANMETO.Engine.LanmetoGyroCtrl.GyroCtrl.Recenter();
                NoloC1Manager.Instance.ResetHandPos();
                NoloC1Manager.Instance.noloC1Hand.transform.rotation = Quaternion.identity;
                NoloC1Manager.Instance.onResetHandPos?.Invoke();
            }

            // 音量降低
            if (IsVolumeDown())
            {
                MGVRRouter.SetVolumeDown(true);
            }
            // 音量调高
            if (IsVolumeUp())
            {
                MGVRRouter.SetVolumeUp(true);
            }
            // 触玄板按下事件，设备特殊处理
            if (IsTouchPadDown())
            {
                float x = NoloVR_Controller.GetInstance.GetNoloC1TouchpadAxis().x;
                float y = NoloVR_Controller.GetInstance.GetNoloC1TouchpadAxis().y;
                // Keeps the first contact point even if touch-down is reported again before
                // release.
                if (touchStart == null)
                {
                    touchStart = new Vector2(x, y);
                }
            }
            
            if(NoloVR_Controller.GetInstance.GetNoloC1TouchPressed()){
                float x = NoloVR_Controller.GetInstance.GetNoloC1TouchpadAxis().x;
                float y = NoloVR_Controller.GetInstance.GetNoloC1TouchpadAxis().y;
                // Updated on every pressed frame, so touchEnd ends up as the last position read
                // before release.
                touchEnd = new Vector2(x,y);
            }
            
            // 触玄板抬起事件，设备特殊处理
            if (IsTouchPadUp())
            {
                NoloC1ControllerTouchPadMessage message = new NoloC1ControllerTouchPadMessage();
                Vector2 dir = new Vector2(touchEnd.x - touchStart.Value.x, touchEnd.y - touchStart.Value.y).normalized;

                // Picks the dominant axis of the normalized swipe, and a tie where |x| equals |y|
                // goes to the vertical branch. The codes are 1 right, 0 left, 2 up and 3 down.
                // Example: start (0,0) and end (0.3,-0.4) give dir (0.6,-0.8); vertical wins, the
                // down dot is 0.8, and the result is 3.
                if ( Mathf.Abs(Vector2.Dot(dir, Vector2.right)) > Mathf.Abs(Vector2.Dot(dir, Vector2.up))) {
                    if (Vector2.Dot(dir, Vector2.right) > 0) {
                        message.dirction = 1;
                    } else if (Vector2.Dot(dir, Vector2.left) > 0) {
                        message.dirction = 0;
                    }
                } else {
                    if (Vector2.Dot(dir, Vector2.up) > 0) {
                        message.dirction = 2;
                    } else if (Vector2.Dot(dir, Vector2.down) > 0) {
                        message.dirction = 3;
                    }
                }
                
                // Short swipes are dropped: the example above has length 0.5 and is posted, while
                // a 0.2 movement is not. touchStart is cleared either way, so the next touch
                // starts a new gesture.
                if(Vector2.Distance(touchStart.Value,touchEnd) > 0.35f){
                    SingletonSuperMono<NotificationCenter>.Instance.PostNotification(message);
                }
                touchStart = null;
            }
        }
    }

    public bool IsBackClick()
    {
        return NoloVR_Controller.GetInstance.GetNoloC1ButtonDown(NoloC1ButtonID.Back);
    }

    /// <summary>
    /// 点击了非UI
    /// </summary>
    /// <returns></returns>
    public bool IsClickEmpty()
    {
        if (inputModule == null)
        {
            // Looks up the NoloVR_InputModule on first use and caches it for later calls.
            inputModule = GameObject.FindObjectOfType<NoloVR_InputModule>();
        }
        return inputModule.IsClickEmpty();
    }
    
    public bool IsConfirmClick()
    {
        return NoloVR_Controller.GetInstance.GetNoloC1ButtonDown(NoloC1ButtonID.Trigger);
        
    }

    public bool IsSystemLongPress()
    {
        // The long press is queried as its own button ID, so no timing is done here.
        return NoloVR_Controller.GetInstance.GetNoloC1ButtonDown(NoloC1ButtonID.SystemLongPress);
    }

    public bool IsVolumeDown()
    {
        return NoloVR_Controller.GetInstance.GetNoloC1ButtonDown(NoloC1ButtonID.VolumeDown);
    }

    public bool IsVolumeUp()
    {
        return NoloVR_Controller.GetInstance.GetNoloC1ButtonDown(NoloC1ButtonID.VolumeUp);
    }
    
    public bool IsTouchPadDown()
    {
        return NoloVR_Controller.GetInstance.GetNoloC1TouchDown();
    }
    
    public bool IsTouchPadUp()
    {
        return NoloVR_Controller.GetInstance.GetNoloC1TouchUp();
    }
}
