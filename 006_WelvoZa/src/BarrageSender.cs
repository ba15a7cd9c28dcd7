/*
 * A bottom-docked input bar for sending barrage comments over a playing video. The static Show
 * creates it from a prefab only when the user is logged in, hides the video UI and fixes the
 * screen orientation, and Init lays out the bar and its controls for a portrait or landscape
 * canvas, running again whenever an orientation notification arrives. Typing keeps the text to 40
 * characters and enables the send button only when there is text. Sending, hiding the keyboard, or
 * losing focus while the pointer is outside the bar all lead to Dismiss, which runs once, hands
 * the final text to the caller's callback, destroys the bar and posts the current rotation state.
 */
using System;
using Mopsicus.Plugins;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BarrageSender : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    //发送弹幕字数限制
    private const int maxCharCount = 40;
    /// <summary>
    /// 输入栏
    /// </summary>
    [SerializeField]
    private MobileInputField inputField;
    /// <summary>
    /// 发送按钮
    /// </summary>
    [SerializeField]
    private Button sendButton;
    /// <summary>
    /// 剩余字数显示
    /// </summary>
    [SerializeField]
    private Text remainCharCount;
    /// <summary>
    /// 弹幕输入界面的ReactTransform
    /// </summary>
    private RectTransform rectTransform;
    //弹幕输入界面关闭的时候执行的操作
    private Action<string> onDismissEvent;
    //输入界面原始高度
    private float originHeight = 96;
    //指针是否停留在弹幕输入界面上
    private bool isPointerIn;
    //输入界面是否已经关闭
    private bool isDismissed;
    private ScreenOrientation orientation;
    private bool isPortrait;

    private void Start()
    {
        //发送按钮点击事件
        sendButton.onClick.AddListener(OnSendButtonClicked);
        //输入框响应回车的事件
        inputField.OnReturnPressed += OnSendButtonClicked;
        //输入文本改变时事件
        inputField.InputField.onValueChanged.AddListener(OnTextChanged);
        //输入框弹出和隐藏之后的回调事件
        MobileInput.OnShowKeyboard+= OnDidShowKeyboard;
        //注册 横竖屏切换监听
        IxvoRa.Class.SingletonSuperMono<NotificationCenter>.Instance.AddObsever(
            "change_moive_ui_direction", OnScreenOrientationChanged);
        inputField.OnFocusChanged += OnFocusChanged;
        inputField.IsManualHideControl = true;
        rectTransform = (RectTransform)transform;
        // Focus is requested through Loom's main-thread queue instead of directly in Start, so the
        // keyboard opens after the bar has been set up.
        Loom.QueueOnMainThread(() => {
            inputField.SetFocus(true);
        },50);
    }
    /// <summary>
    /// Removes every handler that Start added. MobileInput.OnShowKeyboard is reached through the
    /// type rather than an instance, so a handler left on it would outlive this object. The
    /// NotificationCenter null check covers the case where that singleton is already gone.
    /// </summary>
    private void OnDestroy()
    {
        //删除发送按钮点击事件
        sendButton.onClick.RemoveListener(OnSendButtonClicked);
        //删除回车监听
        inputField.OnReturnPressed -= OnSendButtonClicked;
        //删除输入框文本监听值
        inputField.InputField.onValueChanged.RemoveListener(OnTextChanged);
        //删除横竖屏切换监听
        if (IxvoRa.Class.SingletonSuperMono<NotificationCenter>.Instance != null)
        {
            IxvoRa.Class.SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever(
                "change_moive_ui_direction", OnScreenOrientationChanged);
        }

        MobileInput.OnShowKeyboard -= OnDidShowKeyboard;
        inputField.OnFocusChanged -= OnFocusChanged;
    }
    /// <summary>
    /// 弹幕文本内容发生变化时执行的函数
    /// </summary>
    /// <param name="txt"></param>
    private void OnTextChanged(string txt)
    {
        // Empty text resets the counter to the limit and disables sending.
        if (string.IsNullOrEmpty(txt))
        {
            OnInputEmpty();
            return;
        }

        //文本长度大于零的时候，将发送按钮设置为可交互的，并设置字数显示
        int charCount = maxCharCount - txt.Length;
        sendButton.interactable = true;
        if (charCount < 0)
        {
            charCount = 0;
            //超过字数限制的强制截取40个字符
            inputField.Text = txt.Substring(0, maxCharCount);
        }

        remainCharCount.text = charCount.ToString();
    }

    /// <summary>
    /// 输入框为空执行的方法
    /// </summary>
    private void OnInputEmpty() {
        //输入框为空的时候，显示限制字数，禁用发送按钮
        remainCharCount.text = maxCharCount.ToString();
        sendButton.interactable = false;
    }

    /// <summary>
    /// 发送按钮点击响应
    /// </summary>
    private void OnSendButtonClicked() {
        // Empty text sends nothing but still dismisses, so both Return and the button always close
        // the bar.
        string txt = inputField.Text;
        if (!string.IsNullOrEmpty(txt)) {
            //发送弹幕消息
            SingletonMono<BarrageManager>.Instance.SendBarrageMsg(txt);
        }

        Dismiss();
    }
    /// <summary>
    /// 输入框弹起来或者隐藏的时候执行事件
    /// </summary>
    /// <param name="isShow">是否弹出</param>
    /// <param name="height">弹出键盘高度</param>
    private void OnDidShowKeyboard(bool isShow, int height) {
        // When the keyboard shows, its screen height is converted into this rect's local space (a
        // null camera, as for an overlay canvas), and the bar grows to 96 plus that local y,
        // lifting the input above the keyboard. Heights over 2000 are halved first: 2400 becomes
        // 1200, while 900 stays 900.
        Vector2 delta = rectTransform.sizeDelta;
        if (isShow) {
            height = height > 2000 ? height / 2 : height;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, new Vector2(0f, height), null,
                    out var localPoint);
            delta.y = originHeight + localPoint.y;
        }
        else
        {
            // Hiding the keyboard restores the original height and closes the bar, which is how a
            // tap on empty space exits.
            delta.y = originHeight;
            //通过点击空白处退出输入框
            Dismiss();
        }
        rectTransform.sizeDelta = delta;
    }
    /// <summary>
    /// 輸入框是否獲取到焦點
    /// </summary>
    /// <param name="isFocus"></param>
    private void OnFocusChanged(bool isFocus) {
        // Closes only when focus is lost, the pointer is not over the bar (tracked by
        // OnPointerEnter and OnPointerExit), and the bar is back at its original height. While the
        // keyboard is raised, closing goes through OnDidShowKeyboard instead.
        LorroLin.MGPLogger.LogInfo("BarrageSender--OnFocusChanged to {0} isPointerIn {1}", isFocus,isPointerIn);
        //失去焦點，並且指針不是處於輸入界面上，關閉輸入界面
        if (!isFocus&&!isPointerIn&&rectTransform.sizeDelta.y==originHeight)
        {
            Dismiss();
        }
    }
    /// <summary>
    /// 关闭弹幕输入界面
    /// </summary>
    public void Dismiss() {
        // Send, keyboard hide and focus loss can each call Dismiss one after another; this flag
        // makes the callback, the destruction and the notification happen only once.
        if (isDismissed)
        {
            return;
        }
        isDismissed = true;
        LorroLin.MGPLogger.LogInfo("BarrageSender--Dismiss");
        // The callback gets the text before the input field is destroyed on the next line.
        onDismissEvent?.Invoke(inputField.Text);
        // The input component is removed at once, while the whole object is only destroyed at the
        // end of the frame.
        DestroyImmediate(inputField);
        Destroy(gameObject);
        // Broadcasts the rotation state held by ScreenChangeManager so listeners can restore
        // orientation after Show changed it.
        IxvoRa.Class.SingletonSuperMono<NotificationCenter>.Instance.PostNotification(
            new ChangeScreenRotationMessage(IxvoRa.Class.SingletonSuperMono<ScreenChangeManager>.Instance
                .RotationState));
    }
    /// <summary>
    /// 显示弹幕输入界面
    /// </summary>
    public static BarrageSender Show(Action<string> onDismissEvent = null) {
        //如果以前未登录，跳转到登录页面
        if (!IxvoRa.Class.SingletonSuperMono<AccountManager>.Instance.IsLogin) {
            // When not logged in, the app opens the login page, pauses playback and returns null,
            // so callers must handle a null sender.
            MGVRRouter.PushToLogin();
            //跳转到登录界面之后，暂时先暂停视频
            MediaPlayerManager.Instance.Pause();
            return null;
        }
        BarrageSender sender = CreateSender();
        sender.onDismissEvent = onDismissEvent;
        //隐藏视频UI
        VideoWindowManager.Instance.ChangeVideoUIState(VideoUIStateEnum.hide);
        // In landscape the current orientation is assigned back to itself; in portrait, Portrait
        // is forced.
        if (IxvoRa.Class.SingletonSuperMono<ScreenChangeManager>.Instance.IsLandscape()) //如果是横屏，保持当前方向
        {
            Screen.orientation = Screen.orientation;
        }
        else
        {
            //如果是竖屏，强制竖屏
            Screen.orientation = ScreenOrientation.Portrait;
        }

        return sender;
    }
    /// <summary>
    /// 创建弹幕输入界面
    /// </summary>
    private static BarrageSender CreateSender()
    {
        // Loads the prefab from Resources and lays it out as portrait whenever the screen is not
        // landscape.
        GameObject go = (GameObject) Instantiate(Resources.Load("Prefab/Barrage/BarrageSender"));
        var sender = go.GetComponent<BarrageSender>();
        sender.Init(!IxvoRa.Class.SingletonSuperMono<ScreenChangeManager>.Instance.IsLandscape());
        return sender;
    }
    /// <summary>
    /// 弹幕输入界面的实例化
    /// </summary>
    /// <param name="isPortrait"></param>
    private void Init(bool isPortrait)
    {
        // Parents the bar under the vertical or horizontal video canvas, or under DialogRoot when
        // there is no VideoWindowManager. It then resets the local transform.
        rectTransform = (RectTransform) transform;
        if (VideoWindowManager.Instance != null)
        {
            transform.SetParent(isPortrait
                ? VideoWindowManager.Instance.CanvasVertical.transform
                : VideoWindowManager.Instance.CanvasHorizontal.transform);
        }
        else
        {
            transform.SetParent(ApplicationInit.DialogRoot);
        }
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        // Anchors from (0,0) to (1,0) with a bottom-left pivot and offsets from zero to (0,96)
        // give a full-width strip 96 units tall at the bottom edge.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = new Vector2(1, 0);
        rectTransform.pivot = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = new Vector2(0,96);

        RectTransform sendbtnRec = (RectTransform) sendButton.transform;
        Vector2 offset = sendbtnRec.offsetMax;
        // Portrait gives the send button a fixed 130 by 96 size, 32 in from its anchor. Landscape
        // only moves its right edge to -120 and keeps its y offset.
        if (isPortrait) //竖屏
        {
            sendbtnRec.sizeDelta = new Vector2(130, 96);
            sendbtnRec.anchoredPosition = new Vector2(-32, 0);
        }
        else //横屏
        {
            sendbtnRec.offsetMax = new Vector2(-120, offset.y);
        }
        RectTransform inputRec = (RectTransform) inputField.transform;
        offset = inputRec.offsetMin;
        // Portrait makes the input 64 tall, lowered by 16, inset 32 on the left and 186 on the
        // right to leave room for the button.
        if (isPortrait) //竖屏
        {
            //输入框相关设置
            inputRec.anchoredPosition = new Vector2(inputRec.anchoredPosition.x, -16);
            inputRec.sizeDelta = new Vector2(inputRec.sizeDelta.x, 64);
            inputRec.offsetMin = new Vector2(32, inputRec.offsetMin.y);
            inputRec.offsetMax = new Vector2(-186, inputRec.offsetMax.y);
        }
        else //横屏
        {
            // Landscape only sets the input's left inset to 152.
            inputRec.offsetMin = new Vector2(152, offset.y);
        }
    }

    /// <summary>
    /// Rebuilds the layout with the orientation carried by the message. The as-cast expects any
    /// message with this name to be a ChangeMoiveUIDirectionMessage.
    /// </summary>
    private void OnScreenOrientationChanged(AbstractNotificationMessage message) {
        if (message.messageName == "change_moive_ui_direction") {
            ChangeMoiveUIDirectionMessage m = message as ChangeMoiveUIDirectionMessage;
            Init(m.IsPortrait);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Read by OnFocusChanged, so a tap inside the bar, such as on the send button, does not
        // close it when focus is lost.
        isPointerIn = true;
        LorroLin.MGPLogger.LogInfo("BarrageSender--OnPointerEnter");
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerIn = false;
        LorroLin.MGPLogger.LogInfo("BarrageSender--OnPointerExit");
    }
}
