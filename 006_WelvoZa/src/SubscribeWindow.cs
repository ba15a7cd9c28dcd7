/*
 * Runs a Unity UI page for booking a scheduled program: it shows the current item's name, cover
 * image, start time and a per-second countdown, and offers booking, sharing and going back. Data
 * comes from the SubscribeWindowBusinessManager singleton, whose request methods answer through
 * Action fields that the window attaches in OnWindowShow and detaches in OnWindowHide. The page's
 * booking state is held by a state machine keyed by SubscribeStateEnum, built in Awake and ticked
 * in Update. When the countdown reaches zero, the window opens the player page and hands it the
 * program's times and ids.
 */
using DG.Tweening;
using IxvoRa.Class;
using WelvoZa;
using LorroLin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubscribeWindow : WindowBase
{
    
    /// <summary>
    /// Shown when a Wi-Fi change message carries value 0, and hidden again by a Load that finds a
    /// connection and a current item.
    /// </summary>
    [Tooltip("无网")] public GameObject NoNet;

    [Tooltip("刷新按钮")] public Button RefeshButton;

    [Tooltip("返回按钮")] public Button BackButton;

    [Tooltip("标签节点")] public RectTransform TagContent;
    
    [Tooltip("节目图片")] public RawImage SubscribeProgramRaw;

    [Tooltip("节目名")]public Text NameText;

    [Tooltip("开始播放时间")] public Text StartTimeText;

    [Tooltip("倒计时天")] public Text DatText;

    [Tooltip("倒计时时")] public Text HourText;

    [Tooltip("倒计时分")] public Text MinuteText;

    [Tooltip("倒计时秒")] public Text SecondText;

    [Tooltip("立即预约")] public Button SubscribeButton;

    [Tooltip("立即付费预约")] public Button PaySubscribeButton;

    [Tooltip("预约成功")] public Button SubscribeDone;

    [Tooltip("分享按钮")] public Button shareButton;
    
    /// <summary>
    /// Must carry an MGVRSharePanel component, which ShareSubscribeAction looks up on each share.
    /// </summary>
    public GameObject sharePannelGameObject;
    //订阅界面状态
    private Dictionary<SubscribeStateEnum, IState<SubscribeWindow>> SubscribeStateDic;
    //订阅界面状态机
    private SubscribeStateMachine subscribeStateMachine;
    /// <summary>
    /// Handle of the running countdown, kept so that Load and OnWindowHide can stop it before a new
    /// one starts or the window hides.
    /// </summary>
    private Coroutine m_timeCor;
    /// <summary>
    /// The table and machine must exist before Init, so they are built first; the machine starts in
    /// None until Load or a callback moves it.
    /// </summary>
    private void Awake()
    {
        InitSubscribeShowUIStateMachineDic();
        subscribeStateMachine.Init(this, SubscribeStateDic, SubscribeStateEnum.None);
    }

    /// <summary>
    /// Empties the singleton's shared texture cache, so pictures are downloaded again the next time
    /// a window loads them.
    /// </summary>
    private void OnDestroy()
    {
        SubscribeWindowBusinessManager.Instance.SubscribeWindowPictures.Clear();
        subscribeStateMachine.Release();
    }
    private void Update()
    {
        subscribeStateMachine.Breathe();
    }

    public override void OnWindowDestory()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 窗口隐藏
    /// </summary>
    protected override void OnWindowHide()
    {
        // Each removal undoes one addition in OnWindowShow, and the two lists must stay paired; an
        // Action field joined with += twice would call the same handler twice after the next show.
        SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        RefeshButton.onClick.RemoveListener(Load);
        PaySubscribeButton.onClick.RemoveListener(SubscribePay);
        SubscribeButton.onClick.RemoveListener(SubscribeFree);
        BackButton.onClick.RemoveListener(BackChanelWindow);
        SubscribeDone.onClick.RemoveListener(SubscribeDoneToast);
        shareButton.onClick.RemoveListener(ShareSubscribeAction);
        SubscribeWindowBusinessManager.Instance.IsSubscribe -= CheckIsSubscribeCallBack;
        SubscribeWindowBusinessManager.Instance.AddSubscribeDone -= AddSubscribeDoneCallBack;
        SubscribeWindowBusinessManager.Instance.DelSubscribeDone -= DelSubscribeDoneCallBack;
        if(SingletonSuperMono<NotificationCenter>.Instance!=null)
        {
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("login_callback_message", LoginCallback);
        }

        // Stopping the countdown keeps it from reaching zero and opening the player while the
        // window is hidden.
        if (m_timeCor != null)
        {
            StopCoroutine(m_timeCor);
        }
        ChangeSubscribeShowUIState(SubscribeStateEnum.None);
    }

    /// <summary>
    /// 窗口恢复
    /// </summary>
    public override void OnWindowResume()
    {
    }

    /// <summary>
    /// 窗口显示
    /// </summary>
    protected override void OnWindowShow()
    {
        // The notch height is stored on the singleton, so it persists across shows; with no notch
        // and nothing stored before, it stays 0.
        if (MGVRRouter.HasNotchInScreen())
        {
            SubscribeWindowBusinessManager.Instance.offsetHeight = MGVRRouter.NotchHeight();
        }
       
        
        
        // With no notch offset, the back and share buttons are set to y -60 and the
        // LeftBottomAnchor child, found by name under this window, to y -68, keeping their x
        // positions.
        if(SubscribeWindowBusinessManager.Instance.offsetHeight == 0)
        {
            BackButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(BackButton.transform.GetComponent<RectTransform>().anchoredPosition.x, -60f);
            shareButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(shareButton.transform.GetComponent<RectTransform>().anchoredPosition.x, -60f);
            RectTransform rt = UiTools.getTransformRecursively(this.transform, "LeftBottomAnchor").GetComponent<RectTransform>();
            
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x,
                -68f);
        }


        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        RefeshButton.onClick.AddListener(Load);
        SubscribeButton.onClick.AddListener(SubscribeFree);
        PaySubscribeButton.onClick.AddListener(SubscribePay);
        BackButton.onClick.AddListener(BackChanelWindow);
        SubscribeDone.onClick.AddListener(SubscribeDoneToast);
        shareButton.onClick.AddListener(ShareSubscribeAction);
        SubscribeWindowBusinessManager.Instance.IsSubscribe += CheckIsSubscribeCallBack;
        SubscribeWindowBusinessManager.Instance.AddSubscribeDone += AddSubscribeDoneCallBack;
        SubscribeWindowBusinessManager.Instance.DelSubscribeDone += DelSubscribeDoneCallBack;
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("login_callback_message", LoginCallback);

        // Load runs after the hooks are attached, so the IsSubscribe reply it triggers reaches
        // CheckIsSubscribeCallBack.
        Load();

        // The share button is turned on only when the program's isShare is 1.
        if (SubscribeWindowBusinessManager.Instance.CurSubscribeProgram != null && SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.isShare == 1)
        {
            shareButton.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// 处理登录回调
    /// </summary>
    /// <param name="message">登录消息</param>
    void LoginCallback(AbstractNotificationMessage message)
    {
        // After a login, the page reloads so that the booking state is queried for the signed-in
        // account.
        if (message.messageName == "login_callback_message")
        {
            if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
            {
                Load();
            }
        }
    }
    
    /// <summary>
    /// 数据更新加载
    /// </summary>
    void Load()
    {
        // Without a connection Load does nothing, leaving the current state and the NoNet panel as
        // they are.
        if (!SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance.IsNetConnect) return;
        
        Debug.Log("CurSubscribeItem==="+SubscribeWindowBusinessManager.Instance.CurSubscribeItem);
        // The state drops to None before the item check, so a missing item leaves the page in None
        // rather than in an earlier booking state.
        ChangeSubscribeShowUIState(SubscribeStateEnum.None);
        if(SubscribeWindowBusinessManager.Instance.CurSubscribeItem == null)
        {
            MGPLogger.LogInfo("当前没有预约节目对象");
            return;
        }
        NoNet.SetActive(false);

        NameText.text = SubscribeWindowBusinessManager.Instance.CurSubscribeItem.name;

        //设置背景图片
        string picurl;
        // The vertical low-resolution picture is preferred and the horizontal one is used only
        // when it is null; with both null no picture is set.
        if(SubscribeWindowBusinessManager.Instance.CurSubscribeItem.pics.lowResolutionV != null)
            picurl = SubscribeWindowBusinessManager.Instance.CurSubscribeItem.pics.lowResolutionV;
        else
            picurl = SubscribeWindowBusinessManager.Instance.CurSubscribeItem.pics.lowResolutionH;
        if (picurl != null)
        {
            float width = 0f;
            float height = 0f;
            RectTransform rt = transform.root.GetComponent<RectTransform>();
            
            // A cached texture is used at once; otherwise it is downloaded, stored under its url
            // and sized the same way in the callback, which measures against the root canvas size
            // read here.
            if (!string.IsNullOrEmpty(picurl) &&
                SubscribeWindowBusinessManager.Instance.SubscribeWindowPictures.ContainsKey(picurl))
            {
                if (SubscribeProgramRaw != null)
                {
                    //图片赋值
                    SubscribeProgramRaw.texture = SubscribeWindowBusinessManager.Instance.SubscribeWindowPictures[picurl];
                    // Scales the picture to cover the root area while keeping its aspect ratio:
                    // the height is matched first, and a width that falls short is grown to the
                    // edge. With a 1080x1920 root and a 1000x2000 texture, width is 960, below
                    // 1080, so the size becomes 1080x2160.
                    if (SubscribeProgramRaw.texture.height > SubscribeProgramRaw.texture.width)
                    {
                        height = rt.sizeDelta.y;
                        width = SubscribeProgramRaw.texture.width * rt.sizeDelta.y / SubscribeProgramRaw.texture.height;
                        if (width < rt.sizeDelta.x)
                        {
                            float temp = width / height;
                            width = rt.sizeDelta.x;
                            height = rt.sizeDelta.x / temp;
                        }
                    }
                    else
                    {
                        // For landscape or square textures, width is matched first. With a
                        // 1080x1920 root and a 1920x1080 texture, height is 607.5, below 1920, so
                        // height becomes 1920 and width about 3413.
                        width = rt.sizeDelta.x;
                        height = SubscribeProgramRaw.texture.height * rt.sizeDelta.x / SubscribeProgramRaw.texture.width;
                        if (height < rt.sizeDelta.y)
                        {
                            float temp = width / height;
                            height = rt.sizeDelta.y;
                            width =rt.sizeDelta.y *temp;
                        }
                    }
                    SubscribeProgramRaw.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
                    SubscribeProgramRaw.enabled = true;
                }

            }
            else
            {
                RequestCenter.GetTexture(
                    picurl,
                    (Action<Texture2D>)(
                        pic =>
                        {
                            // The key is checked again because another Load can store the same url
                            // while this download is pending.
                            if (!string.IsNullOrEmpty(picurl) && !SubscribeWindowBusinessManager.Instance.SubscribeWindowPictures.ContainsKey(picurl))
                            {
                                SubscribeWindowBusinessManager.Instance.SubscribeWindowPictures.Add(
                                    picurl, pic);
                            }
                            Debug.LogErrorFormat("图片长:{0},图片高:{1}",pic.width,pic.height);
                            // The download finishes later, when the window may already be
                            // destroyed, and Unity reports destroyed objects as null.
                            if (SubscribeProgramRaw != null)
                            {
                                //图片赋值
                                SubscribeProgramRaw.texture = pic;
                                if (SubscribeProgramRaw.texture.height > SubscribeProgramRaw.texture.width)
                                {
                                    height = rt.sizeDelta.y;
                                    width = SubscribeProgramRaw.texture.width * rt.sizeDelta.y /
                                            SubscribeProgramRaw.texture.height;
                                    if (width < rt.sizeDelta.x)
                                    {
                                        float temp = width / height;
                                        width = rt.sizeDelta.x;
                                        height = rt.sizeDelta.x / temp;
                                    }
                                }

                                else
                                {
                                    width = rt.sizeDelta.x;
                                    height = SubscribeProgramRaw.texture.height * rt.sizeDelta.x /
                                             SubscribeProgramRaw.texture.width;
                                    if (height < rt.sizeDelta.y)
                                    {
                                        float temp = width / height;
                                        height = rt.sizeDelta.y;
                                        width = rt.sizeDelta.y * temp;
                                    }
                                }

                                SubscribeProgramRaw.GetComponent<RectTransform>().sizeDelta =
                                    new Vector2(width, height);
                                SubscribeProgramRaw.enabled = true;
                            }

                        }), null, true);
            }
        }

        //设置开播时间
        ShowStartTime(SubscribeWindowBusinessManager.Instance.CurSubscribeProgram != null? SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.startTime:0);

        //设置倒计时
        if (m_timeCor != null)
        {
            StopCoroutine(m_timeCor);
        }
        // The countdown runs only with a program; without one, the start time shows timestamp 0
        // and no countdown starts.
        if (SubscribeWindowBusinessManager.Instance.CurSubscribeProgram != null)
            m_timeCor = StartCoroutine(SetTimeFromNow(SubscribeWindowBusinessManager.Instance.CurSubscribeProgram != null ? SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.startTime : 0));
        
        
        //发送订阅状态请求
        if(SingletonSuperMono<AccountManager>.Instance.IsLogin && SubscribeWindowBusinessManager.Instance.CurSubscribeProgram != null && SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.pId != null)
        {
            // The reply arrives through IsSubscribe in CheckIsSubscribeCallBack, as false when the
            // query fails.
            SubscribeWindowBusinessManager.Instance.ReadyCheckSubscribeStatus(SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.pId);
        }
        else
        {
            MGPLogger.LogInfo("无法查询是否已经预约，无节目id");
            // Without a login or program id the booking status cannot be queried, so the page
            // offers booking.
            ChangeSubscribeShowUIState(SubscribeStateEnum.NeedSubscribe);
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// WiFi变化
    /// </summary>
    public void ChangeWifiState(AbstractNotificationMessage handler)
    {
        // Only a value of 0 shows the no-network panel; other values leave it untouched.
        if (handler.messageName == "Changed_state_wifi_PBRequest" && (handler as WelvoZa.NetWork.WiFiChangedMessage).value == 0)
        {
            NoNet.SetActive(true);
        }
    }

    /// <summary>
    /// Maps the server's answer, or false on a failed query, to SubscribeSucceed or NeedSubscribe.
    /// </summary>
    void CheckIsSubscribeCallBack(bool isSubscribe)
    {
        if (isSubscribe)
        {
            ChangeSubscribeShowUIState(SubscribeStateEnum.SubscribeSucceed);
        }
        else
        {
            ChangeSubscribeShowUIState(SubscribeStateEnum.NeedSubscribe);
        }
    }
    /// <summary>
    /// Without a login the user is sent to the login page and no request is made; LoginCallback
    /// reloads afterwards. Otherwise an add request of type "2" is sent for the current program,
    /// with null title and subtitle sent as empty strings, and its answer arrives in
    /// AddSubscribeDoneCallBack.
    /// </summary>
    void SubscribeFree()
    {
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            MGVRRouter.PushToLogin();
            return;
        }
        WelvoZa.AddSubscribeRequest addSubscribeRequest = new WelvoZa.AddSubscribeRequest(SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.pId);
        
        addSubscribeRequest.Type = "2";
        addSubscribeRequest.Title = SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.title != null ? SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.title : string.Empty;
        addSubscribeRequest.SubTitle = SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.subTitle != null ? SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.subTitle : string.Empty;
        SubscribeWindowBusinessManager.Instance.ReadyAddSubscribe(addSubscribeRequest);
    }
    void SubscribePay()
    {
    }
    void SubscribeDoneToast()
    {
        Singleton<WindowManager>.Instance.ShowToast("预约成功，请耐心等待", 3);
    }
    /// <summary>
    /// The manager reports false on request errors and calls nothing on a reply without a body,
    /// which leaves the state unchanged.
    /// </summary>
    void AddSubscribeDoneCallBack(bool done)
    {
        if (done)
        {
            ChangeSubscribeShowUIState(SubscribeStateEnum.SubscribeSucceed); 
        }
        else
        {
            ChangeSubscribeShowUIState(SubscribeStateEnum.SubscribeFailed);
        }
    }
    /// <summary>
    /// A failed delete is only logged, and the state stays as it was.
    /// </summary>
    void DelSubscribeDoneCallBack(bool delsuccessed)
    {
        if (delsuccessed)
        {
            ChangeSubscribeShowUIState(SubscribeStateEnum.NeedSubscribe);
        }
        else
        {
            MGPLogger.LogInfo("删除预约失败");
        }
    }
    void RemoveSubscribe()
    {
        SubscribeWindowBusinessManager.Instance.ReadyDelSubscribe(SubscribeWindowBusinessManager.Instance.CurSubscribeProgram.pId);
    }
    /// <summary>
    /// 初始化订阅界面状态机
    /// </summary>
    private void InitSubscribeShowUIStateMachineDic()
    {
        if (SubscribeStateDic == null)
        {
            SubscribeStateDic = new Dictionary<SubscribeStateEnum, IState<SubscribeWindow>>();
            SubscribeStateDic.Add(SubscribeStateEnum.NeedSubscribe, new SubscribeNeedSubscribeState());
            SubscribeStateDic.Add(SubscribeStateEnum.NeedPaySubscribe, new SubscribeNeedPaySubscribeState());
            SubscribeStateDic.Add(SubscribeStateEnum.SubscribeSucceed, new SubscribeSubscribeSucceedState());
            SubscribeStateDic.Add(SubscribeStateEnum.SubscribeFailed, new SubscribeSubscribeFailedState());
            SubscribeStateDic.Add(SubscribeStateEnum.None, new SubscribeNoneState());
        }
        if (subscribeStateMachine == null)
        {
            subscribeStateMachine = new SubscribeStateMachine();
        }
    }

    /// <summary>
    /// 切换订阅界面状态
    /// </summary>
    /// <param name="appState"></param>
    public void ChangeSubscribeShowUIState(SubscribeStateEnum appState)
    {
        subscribeStateMachine.ChangeState(appState);
    }
    
    /// <summary>
    /// 展示播放时间
    /// </summary>
    /// <param name="str"></param>
    public void ShowStartTime(string str)
    {
        StartTimeText.text = str;
    }

    /// <summary>
    /// Converts a millisecond timestamp to text with two-digit month and day and a 24-hour time.
    /// </summary>
    public void ShowStartTime(long timeStamp)
    {
        string timeStr = CommonUtils.ParseMilisecondsTimeStampToDateTime(timeStamp).ToString("MM月dd日 HH:mm");
        StartTimeText.text = timeStr;
    }
    
    
    

    /// <summary>
    /// Recomputes the remaining time from the clock every second instead of subtracting a second,
    /// so slow frames do not make it drift. For example, 90061000 ms left shows 1 day, 1 hour, 1
    /// minute and 1 second. Once the target time is reached, all fields show 0, the player opens
    /// and the coroutine ends.
    /// </summary>
    IEnumerator SetTimeFromNow(long timestamp)
    {
        while (true)
        {
            long ms = timestamp - CommonUtils.GetTimeStampMiliseconds() ;
            if (ms <= 0)
            {
                DatText.text = "0";
                HourText.text = "0";
                MinuteText.text = "0";
                SecondText.text = "0"; 
                EnterTheatreScene();
                yield break;
            }
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(ms);
            DatText.text = timeSpan.Days.ToString();
            HourText.text = timeSpan.Hours.ToString();
            MinuteText.text = timeSpan.Minutes.ToString();
            SecondText.text = timeSpan.Seconds.ToString();
            
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Opens ChanelWindow, then VideoPlayWindow with fade animations and a Bundle holding this
    /// window's own param plus the Loaded_Callback delegate.
    /// </summary>
    private void EnterTheatreScene()//预约影院时间到，切换到播放页面
    {
        IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage(PageID.ChanelWindow, null, null);
        // Handed to VideoPlayWindow under Loaded_Callback. It reads the singleton's program and
        // item when it is invoked, so both must still be set then, and saves a VideoSource with
        // the program's times and id and the item's asset id and name, using empty strings for
        // null.
        Action loaded_callback = delegate()
        {
            VideoSource vs = VideoSourceAdapter.Create();

            var startTime = IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeProgram.startTime;
            var endTime = IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeProgram.endTime;
            vs.SetStartTime(startTime).SetEndTime(endTime)
                .SetContId(IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeProgram.pId)
                .SetAssetId(IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID == null?"":IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID)
                .SetName(IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name==null?"":IxvoRa.Class.Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name).Save();
            MGPLogger.LogInfo("预约切换影院场景成功");
        };
        
        Bundle param = new Bundle();
        // This local Bundle hides the inherited param, so base.param refers to what this window
        // received.
        if (base.param != null)
        {
            param.Put(base.param);
        }
        
        param.Put("Loaded_Callback",loaded_callback);
        IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, param, new FadeInAnim(), new FadeOutAnim());
    }
    void BackChanelWindow()
    {
        IxvoRa.Class.Singleton<WindowManager>.Instance.ReturnToPrevious();
    }
                
    /// <summary>
    /// 分享当前的预约节目
    /// </summary>
    void ShareSubscribeAction()
    {
        PendantProgramModel curSubscribeModel = SubscribeWindowBusinessManager.Instance.CurSubscribeProgram;
        if (curSubscribeModel == null) return;
        // shareTitle is used unless it is null or empty, in which case title is used.
        string title = string.IsNullOrEmpty(curSubscribeModel.shareTitle) ? curSubscribeModel.title : curSubscribeModel.shareTitle;
        
        
        MGVRSharePanel mgvrSharePanel = sharePannelGameObject.GetComponent<MGVRSharePanel>();
        mgvrSharePanel.ConfigShareInfo(title, curSubscribeModel.viceTitle, curSubscribeModel.coverImg, curSubscribeModel.pId, curSubscribeModel.mgdbId, PlaySourceEnum.Live);
        mgvrSharePanel.ShowSharePannel();
    }
    
}

public class SubscribeWindowTag
{
    public string TagName;
}

public class SubscribeWindow_tag : ItemBase<SubscribeWindowTag>
{
    public Text Name;
    
    public RectTransform bg;

    /// <summary>
    /// The layout is rebuilt before measuring so the width reflects the new text; the background
    /// becomes the text width plus 80 and keeps its height, so a name 100 wide gives 180.
    /// </summary>
    public override void SetData(SubscribeWindowTag data)
    {
        Name.text = data.TagName;
        LayoutRebuilder.ForceRebuildLayoutImmediate(Name.rectTransform);
        float width = CommonUtils.CalculateLengthOfText(Name.text, Name);
        bg.sizeDelta = new Vector3(width+80,bg.sizeDelta.y);
    }
}
