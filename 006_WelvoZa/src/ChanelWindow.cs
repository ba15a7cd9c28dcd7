/*
 * Drives a Unity channel window: a horizontally swiped row of page cells over a rotating skybox, a
 * guide character with a navigation panel, a no-network panel, a pop-up promo bubble and a share
 * menu. Reload waits briefly and then asks ChanelWindowBusinessManager for navigation data. Group
 * data published through GroupdatasCallBack is turned into title objects, and the cell manager is
 * told to load. GetCellView and SetCellViewData build each page cell and attach a title to it.
 * Swipes, title jumps and clicks all share the manager's curPageNum, MoveDone and isJumpToTitle
 * plus the local canMoveOrClick and removed flags. Subscriptions come in matched pairs:
 * Start/OnDestroy, OnEnable/OnDisable and OnWindowShow/OnWindowHide.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using WelvoZa.NetWork;
using ZalteRia;
using IxvoRa.Class;
using LorroLin;
using SolvaLin;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using IXTALORLogger = LorroLin.MGPLogger;
using IXTALORStatistics = SolvaLin.BraraTix;
using MELMETIARouter = MGVRRouter;
using MELMETIAAndroidRouter = MGVRAndroidRouter;

/// <summary>
/// Overrides the WindowBase hooks for show, hide, destroy, resume and back press. It also acts as
/// the data source for the page cells, whose data comes from the manager's ComponentData, keyed
/// from 1, so page index i reads entry i + 1.
/// </summary>
public class ChanelWindow : WindowBase
{
    [Tooltip("遮罩")]
    public Image Mask;

    [Tooltip("断网")]
    public GameObject NoNet;

    [Tooltip("断网刷新按钮")]
    public Button RefeshButton;

    [Tooltip("标题节点")]
    public Transform TitleContent;

    [Tooltip("滚动条")]
    public RectTransform scrollerRt;

    [Tooltip("滚动条子节点")]
    public RectTransform TempRoot;

    [Tooltip("标题预设")]
    public ChanelWindow_Title titlePrefab;

    [Tooltip("列预设")]
    public GameObject cellViewPrefab;

    public RaldaVioManager raldaVioManager;
    public EnhancedScroller.TweenType hScrollerTweenType;

    [Tooltip("cell间隔距离")]
    public float cellOffset = 56;

    public float hScrollerTweenTime;

    public JumpChanelWindow jumpChanelWindow;

    [Tooltip("弹窗")]
    public GameObject popChanelWindow;

    public RawImage popChanelItemImg;
    public Button popChanelItemBtn;
    public Button closePopChanelWindowButton;
    private Image popChanelWindowImg;

    /// <summary>
    /// doMoveLeft sets -1 and doMoveRight sets 1. It is reset to 0 when the network drops or the
    /// window hides. Each new cell receives it as MoveDir, and SetCellViewData uses it to choose
    /// which cell gets a group title.
    /// </summary>
    public int dir = 0; //滚动方向 0是中间，-1是右边，1是左边

    /// <summary>
    /// Skybox rotation angle for each page, built on demand by SetSkyBox. DelayReload sets it back
    /// to null so the angles are rebuilt when the page count changes.
    /// </summary>
    private List<float> BgX = null;

    /// <summary>
    /// Set true when a component is clicked and set false once the click has been dispatched or has
    /// failed. While it is true, swipes and title jumps are ignored. HideMask also clears it when
    /// the window is enabled again.
    /// </summary>
    private bool removed = false;
    /// <summary>
    /// False while the guide is jumping out or the share menu is open. It blocks swipes, the share
    /// button and component clicks, and is restored by JumpBackEvent or ShowMainMenu.
    /// </summary>
    private bool canMoveOrClick = true;
    /// <summary>
    /// When true, a successful login in LoginCallBack opens SubscribeWindow once. OnDisable resets
    /// it.
    /// </summary>
    private bool afterLoginToSubscribeWindow = false;
    /// <summary>
    /// Action of the most recently clicked component; ksLogGuajianProgramJump reads its params for
    /// the statistics event.
    /// </summary>
    private ActionModel action;
    /// <summary>
    /// Handle of the running ShowPopWindow coroutine, kept so OnWindowHide can stop a pending
    /// pop-up.
    /// </summary>
    private Coroutine PopCoroutine = null;

    public MGPVRLegoApiHandler legoApiHander = new MGPVRLegoApiHandler();

    public Button Set_Button;

    public BaseShareMenu ShareMenu;

    public RawImage Share_Mask;

    /// <summary>
    /// 分享的标题
    /// </summary>
    private string ShareTitle = "";

    /// <summary>
    /// 分享的描述
    /// </summary>
    private string ShareDescription = "";

    /// <summary>
    /// 分享的图片
    /// </summary>
    private string ShareImageUrl = "";

    /// <summary>
    /// 分享的链接
    /// </summary>
    private string ShareLinkUrl = "";

    /// <summary>
    /// 分享页面地址,后台配置开关
    /// </summary>
    private string Chanel_Page_Share_Url_Base = "";

    /// <summary>
    /// 拼接pageid和groupid，分享的链接
    /// </summary>
    private string Chanel_Page_Share_Url_PageID = "";

    /// <summary>
    /// 侃匠的按钮面板
    /// </summary>
    public RaldavioButtonPanel raldavioBtnPanel;

    /// <summary>
    /// 保存侃匠的SkinnedMeshRenderer的数组
    /// </summary>
    private SkinnedMeshRenderer[] raldavioMeshRenders;

    /// <summary>
    /// Runs once, for the object's lifetime. It wires the guide and panel events, and OnDestroy
    /// removes the guide ones. It also records the login state so OnWindowShow can tell later
    /// whether it changed.
    /// </summary>
    void Start()
    {
        // Passing false means inactive children of the animator are left out of the cached
        // renderer array.
        raldavioMeshRenders = this.raldaVioManager.animator.GetComponentsInChildren<SkinnedMeshRenderer>(false);
        this.RefeshButton.onClick.AddListener(Reload);
        this.raldaVioManager.RaldavioEvent.JumpOutStartAction += this.JumpOutEvent;
        this.raldaVioManager.RaldavioEvent.JumpBackOverAction += this.JumpBackEvent;
        this.raldaVioManager.raldavioBackStartAction += this.JumpBackStartEvent;
        this.raldaVioManager.raldavioJumpoutStartAction += this.JumpOut;
        // The navigation panel is optional here. Only when it exists are its data requested and
        // its ReformOpenMoveOrClick event hooked to re-enable input.
        if (this.raldavioBtnPanel != null)
        {
            this.raldavioBtnPanel.GetraldavioNavigationData();
            this.raldavioBtnPanel.ReformOpenMoveOrClick += this.JumpBackEvent;
        }
        // Snapshot of the login state; OnWindowShow compares it with the live value and reloads on
        // a mismatch.
        ChanelWindowBusinessManager.Instance.isLogin = AccountManager.Instance.IsLogin;
        ChanelWindowBusinessManager.Instance.GroupdatasCallBack += GetGroupdatasCallBack;
        NotificationCenter.Instance.AddObsever("login_status_changed", LoginCallBack);
        HomeWindowBusinessManger.Instance.legoApiHander = new MGPVRLegoApiHandler();
    }

    /// <summary>
    /// Undoes the subscriptions made in Start. The notification center is reached with ?. because
    /// it may already be gone during teardown.
    /// </summary>
    void OnDestroy()
    {
        ChanelWindowBusinessManager.Instance.GroupdatasCallBack -= GetGroupdatasCallBack;
        NotificationCenter.Instance?.RemoveObsever("login_status_changed", LoginCallBack);
        this.RefeshButton.onClick.RemoveListener(Reload);
        this.raldaVioManager.RaldavioEvent.JumpOutStartAction -= this.JumpOutEvent;
        this.raldaVioManager.RaldavioEvent.JumpBackOverAction -= this.JumpBackEvent;
        this.raldaVioManager.raldavioBackStartAction -= this.JumpBackStartEvent;
        this.raldaVioManager.raldavioJumpoutStartAction -= this.JumpOut;
    }

    /// <summary>
    /// On login it stores the new state, reloads the pages and, if a subscription was waiting on
    /// login, clears the flag first and then opens SubscribeWindow, so this happens only once. A
    /// logout only logs.
    /// </summary>
    private void LoginCallBack(AbstractNotificationMessage message)
    {
        if(message.messageName == "login_status_changed")
        {
            IXTALORLogger.LogInfo("lkg---------");
            if(AccountManager.Instance.IsLogin)
            {
                ChanelWindowBusinessManager.Instance.isLogin = AccountManager.Instance.IsLogin;
                Reload();
                if(afterLoginToSubscribeWindow)
                {
                    afterLoginToSubscribeWindow = false;
                    WindowManager.Instance.ShowPage(PageID.SubscribeWindow);
                }
            }
            else
            {
                IXTALORLogger.LogInfo("登录失败");
            }
        }
    }

    /// <summary>
    /// The guide starts jumping out: log the click statistic and block swipes and clicks until
    /// JumpBackEvent runs.
    /// </summary>
    private void JumpOutEvent()
    {
        this.ksLogRaldavioClickEvent();
        this.canMoveOrClick = false;
    }

    private void JumpOut()
    {
        this.raldavioBtnPanel.NavigationEnterAnimation();
    }


    /// <summary>
    /// 侃匠回来动画结束
    /// </summary>
    private void JumpBackEvent()
    {
        this.canMoveOrClick = true;
    }

    private void JumpBackStartEvent()
    {
        this.raldavioBtnPanel.NavigationExitAnimation();
    }

    /// <summary>
    /// Resets the camera rotation and listens for Wi-Fi changes until OnDisable. When offline it
    /// hides the guide model and shows NoNet.
    /// </summary>
    void OnEnable()
    {
        SingletonSuperMono<MainScenceModeManager>.Instance.cameraController.rotation = Quaternion.identity;
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest",ChangeWifiState);
        if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            dir = 0;
            raldaVioManager.ShowModel(false);
            NoNet.SetActive(true);
        }

        // The model is shown only while NoNet is inactive. A NoNet left visible by an earlier
        // failed load keeps the model hidden even when the network is back.
        if (!NoNet.activeSelf)
        {
            raldaVioManager.ShowModel(true);
        }
        SingletonSuperMono<MainScenceModeManager>.Instance.SetBg(true);
        // Deferred to the end of the frame so the mask and movement flags are reset after this
        // frame's layout and rendering.
        StartCoroutine(HideMask());
    }

    /// <summary>
    /// Makes the mask visible again (OnDisable sets its alpha to 0). It also clears the click lock
    /// and the current subscribe item, and sets MoveDone so the next swipe is accepted.
    /// </summary>
    IEnumerator HideMask()
    {
        yield return new WaitForEndOfFrame();
        Mask.color = new Color(255f, 255f, 255f, 255f);
        if (removed)
        {
            removed = false;
        }
        Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem = null;
        ChanelWindowBusinessManager.Instance.MoveDone = true;
    }

    /// <summary>
    /// Both singletons are null-checked because they may already be destroyed when the window is
    /// disabled during shutdown.
    /// </summary>
    void OnDisable()
    {
        if (SingletonSuperMono<NotificationCenter>.Instance != null)
        {
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Changed_state_wifi_PBRequest",ChangeWifiState);
        }
        if (SingletonSuperMono<MainScenceModeManager>.Instance != null)
        {
            SingletonSuperMono<MainScenceModeManager>.Instance.SetBg(false);
        }
        // Stops the coroutines started on this component, such as HideMask and ShowPopWindow.
        // DelayReload is started through StaticCoroutine instead.
        StopAllCoroutines();
        this.raldavioBtnPanel.ClosePanelAndResetAnimation();
        this.Mask.color = new Color(255f, 255f, 255f, 0f);
        afterLoginToSubscribeWindow = false;
    }

    void Update()
    {
    }

    /// <summary>
    /// Destroys every title object and clears the group data, so the next OnWindowShow sees zero
    /// groups and reloads. The current page is stored as needReladPageNum before the window's
    /// GameObject is destroyed.
    /// </summary>
    public override void OnWindowDestory()
    {
        if (ChanelWindowBusinessManager.Instance.TitleGroups.Count != 0)
        {
            foreach (string item in ChanelWindowBusinessManager.Instance.TitleGroups.Keys)
            {
                if (ChanelWindowBusinessManager.Instance.TitleGroups[item] != null)
                {
                    UiTools.UIDestroy(ChanelWindowBusinessManager.Instance.TitleGroups[item]);
                }
            }
            ChanelWindowBusinessManager.Instance.TitleGroups.Clear();
        }

        ChanelWindowBusinessManager.Instance.Groupdatas.Clear();
        ChanelWindowBusinessManager.Instance.needReladPageNum = ChanelWindowBusinessManager.Instance.curPageNum;
        Destroy(gameObject);
    }

    public override void OnWindowResume()
    {
    }

    /// <summary>
    /// Applies device-specific layout and fetches the pop-up bubble when online. It subscribes the
    /// gesture, jump and share handlers that OnWindowHide removes; these must stay paired or
    /// repeated shows would stack handlers. It reloads only when there is no data or the login
    /// state has changed.
    /// </summary>
    protected override void OnWindowShow()
    {
        NoNet.SetActive(!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect);

        // The province code is requested only when the current data setting has none stored yet.
        if(String.IsNullOrEmpty(Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PROVINCECODE))
        {
            SingletonSuperMono<AccountManager>.Instance.GetProvinceCodeData();
        }             
        gameObject.SetActive(true);

        // The notch height is stored on the manager singleton, so once it is set it also affects
        // later shows and the title placement in SetCellView.
        if(MELMETIARouter.HasNotchInScreen())
        {
            ChanelWindowBusinessManager.Instance.offsetHeight = MELMETIARouter.NotchHeight();
        }
        
        // Three layouts: notched screens, full-screen devices without a notch, and all others. The
        // title y offsets used in SetCellView (206, 204 and 182) follow the same three branches,
        // so change them together.
        if(ChanelWindowBusinessManager.Instance.offsetHeight != 0f)
        {
            scrollerRt.anchoredPosition = new Vector2(0, -398f);
            RectTransform sets = Set_Button.GetComponent<RectTransform>();
            sets.anchoredPosition = new Vector2(sets.anchoredPosition.x, -100f);
            IXTALORLogger.LogInfo("Set_Button anchoredPosition=" + sets.anchoredPosition);
        }
        else
        {
            if (ShareMenu != null)
            {
                RectTransform shareMenu = ShareMenu.GetComponent<RectTransform>();
                shareMenu.anchoredPosition = new Vector2(shareMenu.anchoredPosition.x, -68f);
            }
            if (MELMETIARouter.IsFullScreenDevice())
            {
                RectTransform sets = Set_Button.GetComponent<RectTransform>();
                sets.anchoredPosition = new Vector2(sets.anchoredPosition.x, -100f);
                IXTALORLogger.LogInfo("Set_Button anchoredPosition=" + sets.anchoredPosition);
            }
            else
            {
                (this.TitleContent.transform as RectTransform).anchoredPosition = new Vector2(0f, -110f);
                scrollerRt.anchoredPosition = new Vector2(0, -292f);
            }
        }

        // Cached here, so DelayReload, ShowPopWindow and the offline branch below all depend on
        // OnWindowShow having run first.
        popChanelWindowImg = popChanelWindow.GetComponent<Image>();
        if (SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            raldaVioManager.ShowModel(true);
            Singleton<ChanelWindowBusinessManager>.Instance.GetPopWindowData(GetPopWindowDataSuccess, GetPopWindowDataFailed);
        }
        else
        {
            popChanelWindowImg.enabled = false;
        }
        // Clicks on pixels of the bubble with alpha below 0.1 pass through. This Unity feature
        // requires a readable sprite texture.
        popChanelItemBtn.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;
        popChanelItemBtn.onClick.AddListener(OnPopWindowClick);
        closePopChanelWindowButton.onClick.AddListener(ClosePopWindow);
        Singleton<SubscribeWindowBusinessManager>.Instance.GetSubscribePid += GetSubscribePidCallBack;
        // Crossed on purpose: a left gesture calls doMoveRight and a right gesture calls
        // doMoveLeft, because the method names describe how the channel data moves.
        SingletonSuperMono<InputAdaptor>.Instance.OnLeftGestureEvent += doMoveRight;
        SingletonSuperMono<InputAdaptor>.Instance.OnRightGestureEvent += doMoveLeft;
        ChanelWindowBusinessManager.Instance.JumpToIndex += JumpToIndex;
        ChanelWindowBusinessManager.Instance.JumpPageNum += JumpToTitle;
        // No cached groups means a first show, or a show after OnWindowDestory cleared them.
        // Otherwise it reloads only if the login state differs from the last snapshot.
        if (ChanelWindowBusinessManager.Instance.Groupdatas.Count == 0)
        {
            Reload();
        }
        else
        {
            if(ChanelWindowBusinessManager.Instance.isLogin != AccountManager.Instance.IsLogin)
            {
                ChanelWindowBusinessManager.Instance.isLogin = AccountManager.Instance.IsLogin;
                Reload();
            }
        }
        jumpChanelWindow.CloseWindow += this.JumpBackEvent;

        // The share handlers are attached only when a share menu is assigned. OnWindowHide removes
        // them under the same check.
        if (ShareMenu != null)
        {
            Set_Button.onClick.AddListener(ShowShareMenu);
            ShareMenu.WechatFriend_Button.onClick.AddListener(OnWechatFriendButtonClick);
            ShareMenu.WechatPengyouquan_Button.onClick.AddListener(OnWechatPengyouquanButtonClick);
            ShareMenu.WeiBo_Button.onClick.AddListener(OnWeiBoButtonClick);
            ShareMenu.QQ_Button.onClick.AddListener(OnQQButtonClick);
            ShareMenu.Qzone_Button.onClick.AddListener(OnQzoneButtonClick);
            ShareMenu.CopyUrl_Button.onClick.AddListener(OnCopyURLButtonClick);
            NotificationCenter.Instance.AddObsever("share_callback_result", OnShareCallback);
        }

        //获取频道页分享开关，链接
        getChanelShareSwitch();
    }

    private void getChanelShareSwitch()
    {
        WelvoZa.MobileRequest.getChanelShareSwitch(delegate(LegaoGetShareLink ShareModel)
        {
            if (ShareModel != null && !string.IsNullOrEmpty(ShareModel.paramValue))
            {
                ParamValue paramValueModel = JsonUtility.FromJson<ParamValue>(ShareModel.paramValue);
                string[] Chanel_Page_Share_Url = paramValueModel.channel_page_share?.Split('?');
                if (Chanel_Page_Share_Url != null && Chanel_Page_Share_Url.Length > 0)
                {
                    if(Chanel_Page_Share_Url[0].Contains("http"))
                    {
                        Chanel_Page_Share_Url_Base = Chanel_Page_Share_Url[0];
                    }
                }
                if (paramValueModel.video_share_switch.Equals("on"))
                {
                    Set_Button.gameObject.SetActive(true);    
                }
            }
        }, delegate (RestException error)
        {
            IXTALORLogger.LogError("CheckUserFavoritesRequest error: " + error);
            Set_Button.gameObject.SetActive(false);
        }, null);
    }


    /// <summary>
    /// The link and page id are cleared before the gate so stale values cannot carry over. Only the
    /// first key of the current page's entry (curPageNum + 1) is used: its name becomes the title,
    /// and its first component supplies the description, location and image.
    /// </summary>
    private void ShowShareMenu()
    {

        ShareLinkUrl = "";
        Chanel_Page_Share_Url_PageID = "";

        //当正在做其他动作或者菜单已经开启，设置按钮失效
        if (this.canMoveOrClick == false)
        {
            return;
        }

        // Entry curPageNum + 1 matches the 1-based keying of ComponentData used by
        // SetCellViewData.
        Dictionary<string, List<ComponentDataModel>> UnitKeyValuePair = ChanelWindowBusinessManager.Instance.ComponentData[ChanelWindowBusinessManager.Instance.curPageNum + 1];
        if (UnitKeyValuePair != null)
        {
            foreach (string key in UnitKeyValuePair.Keys)
            {
                ShareTitle = key;
                ShareDescription = UnitKeyValuePair[key][0].description;
                if (string.IsNullOrEmpty(ShareDescription))
                {
                    // A blank description becomes a single space, so CheckShareContent does not
                    // reject a page that simply has no description.
                    ShareDescription = " ";
                }

                string location = UnitKeyValuePair[key][0].action.@params.location;
                if (!string.IsNullOrEmpty(location))
                {
                    // A location such as "12#34" gives "?pageId=12&groupId=34". Without a '#', or
                    // with nothing after it, no page id is added and the link is the base alone.
                    string[] SplitStr = location.Split('#');
                    if (SplitStr != null && SplitStr.Length > 1 && !string.IsNullOrEmpty(SplitStr[1]))
                    {
                        Chanel_Page_Share_Url_PageID = "?pageId=" + SplitStr[0] + "&groupId=" + SplitStr[1];
                    }
                }

                // Prefers the pics image and falls back to the h5pics one when pics has no
                // low-resolution URL.
                ShareImageUrl = UnitKeyValuePair[key][0].pics.lowResolutionH == null? UnitKeyValuePair[key][0].h5pics.lowResolutionH : UnitKeyValuePair[key][0].pics.lowResolutionH;
                ShareLinkUrl = Chanel_Page_Share_Url_Base + Chanel_Page_Share_Url_PageID;
                break;
            }
        }
        else
        {
            // The menu still opens when there is no entry. Because ShareLinkUrl was just cleared,
            // CheckShareContent then rejects every platform share.
            NotificationCenter.Instance.PostNotification(new PopToastTipsMessage("没有数据，无法分享", 4), PostMessageType.Immediate);
        }

        // HideMainMenu blocks input and hides the guide while the menu is open.
        this.HideMainMenu();
        this.ShareMenu?.gameObject.SetActive(true);
        //埋点
        ksLogShareButtonClickEvent(ShareTitle, ShareLinkUrl);
        // Tapping empty space or the mask closes the menu; HideShareMenu removes both of these
        // handlers again.
        SingletonSuperMono<InputAdaptor>.Instance.OnClickEmptyEvent += HideShareMenu;
        Share_Mask.GetComponent<Button>().onClick.AddListener(HideShareMenu);
    }

    /// <summary>
    /// Each platform handler follows the same pattern. CheckShareContent returns true only when the
    /// title, description and link are all present, despite the local name isNull. The content then
    /// goes to ShareManager, and ksLogShareEvent closes the menu and records the event.
    /// </summary>
    public void OnWechatFriendButtonClick()
    {
        //值没空
        bool isNull = CheckShareContent();
        if (!isNull)
        {
            return;
        }

        ShareManager.Instance.OnWechatFavouriteShare(ShareTitle, ShareDescription, ShareLinkUrl, false, ShareImageUrl);
        ksLogShareEvent(SharePathEnum.WECHAT_FRIEND);
    }

    public void OnWechatPengyouquanButtonClick()
    {
        //值没空
        bool isNull = CheckShareContent();
        if (!isNull)
        {
            return;
        }
        ShareManager.Instance.OnWechatMomentShare(ShareTitle, ShareDescription, ShareLinkUrl, false, ShareImageUrl);
        ksLogShareEvent(SharePathEnum.MOMENTS);
    }

    public void OnWeiBoButtonClick()
    {
        //值没空
        bool isNull = CheckShareContent();
        if (!isNull)
        {
            return;
        }
        ShareManager.Instance.OnSinaShare(ShareTitle, ShareDescription, ShareLinkUrl, false, ShareImageUrl);
        ksLogShareEvent(SharePathEnum.SINA_WEIBO);
    }

    public void OnQQButtonClick()
    {
        //值没空
        bool isNull = CheckShareContent();
        if (!isNull)
        {
            return;
        }
        ShareManager.Instance.OnQQShare(ShareTitle, ShareDescription, ShareLinkUrl, false,ShareImageUrl);
        ksLogShareEvent(SharePathEnum.QQ);
    }

    public void OnQzoneButtonClick()
    {
        //值没空
        bool isNull = CheckShareContent();
        if (!isNull)
        {
            return;
        }
        ShareManager.Instance.OnQQZoneShare(ShareTitle, ShareDescription, ShareLinkUrl, false, ShareImageUrl);
        ksLogShareEvent(SharePathEnum.QZONE);
    }

    /// <summary>
    /// No content check is made here, so an empty ShareLinkUrl is passed on as is. The toast text
    /// comes from localization key "7".
    /// </summary>
    public void OnCopyURLButtonClick()
    {
        ShareManager.Instance.OnLinkShare(ShareLinkUrl);
        //剪贴到剪贴板成功
        Toast.Instance.ShowToast(LocalizationTextManager.GetInstance().Get("7"), 2);
    }

    /// <summary>
    /// 检查分享内容是否为空
    /// </summary>
    /// <returns></returns>
    private bool CheckShareContent()
    {
        // The image URL is not part of the check; a share can go out without an image.
        if (string.IsNullOrEmpty(ShareTitle) || string.IsNullOrEmpty(ShareDescription) || string.IsNullOrEmpty(ShareLinkUrl))
        {
            IXTALORLogger.LogError("频道页  分享数据有空字段");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 分享的响应，提示分享成功与否
    /// </summary>
    /// <param name="message"></param>
    private void OnShareCallback(AbstractNotificationMessage message)
    {
        if (message.messageName == "share_callback_result")
        {
            ShareCallbackMessage shareCallbackMessage = message as ShareCallbackMessage;
            int isSuccess = int.Parse(shareCallbackMessage.isSuccess);
            string NotSuccessPlatform = shareCallbackMessage.platformType;
            if (isSuccess == 1)
            {
                //分享成功
                NotificationCenter.Instance.PostNotification(new PopToastTipsMessage("分享成功", 3), PostMessageType.Queued);
            }
            else if (isSuccess == 0)
            {
                //分享失败
                NotificationCenter.Instance.PostNotification(new PopToastTipsMessage(LocalizationTextManager.GetInstance().Get("6"), 3), PostMessageType.Queued);
            }
            else if (isSuccess == -1)
            {
                //无客户端分享
                NotificationCenter.Instance.PostNotification(new PopToastTipsMessage(string.Format(LocalizationTextManager.GetInstance().Get("5"), LocalizationTextManager.GetInstance().Get(NotSuccessPlatform), LocalizationTextManager.GetInstance().Get(NotSuccessPlatform)), 3), PostMessageType.Queued);
            }
            IXTALORLogger.LogInfo("ShareManager.Instance.PlayerStatuBeforeSharing:" + ShareManager.Instance.PlayerStatuBeforeSharing);
        }
    }

    /// <summary>
    /// The menu is closed before the statistic is sent, which also gives input back to the page.
    /// </summary>
    private void ksLogShareEvent(SharePathEnum sharePathEnum)
    {
        HideShareMenu();
        IXTALORStatistics.SendCustomEvent(new ShareClickEvent
        {
            @params = new ShareClickEvent.EventParams
            {
                SharePathEnum = sharePathEnum,
                channelName = ShareTitle,
                url = ShareLinkUrl
            }
        });
    }

    /// <summary>
    /// Puts the guide back at its default position with its talk dialog closed, then hides it and
    /// the share button. The mask is shown so taps outside the menu can close it.
    /// </summary>
    private void HideMainMenu()
    {
        this.canMoveOrClick = false;
        this.raldaVioManager.SetRaldavioPosDefault();
        this.raldaVioManager.raldavioCanClick = true;
        this.raldaVioManager.talkDialogAnimation.CloseRaldaVioTalkDialog();
        this.raldaVioManager.gameObject.SetActive(false);
        this.Set_Button.gameObject.SetActive(false);
        this.Share_Mask.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reverses HideMainMenu and also closes the navigation panel. Set_Button is shown again here
    /// whatever the share switch returned.
    /// </summary>
    private void ShowMainMenu()
    {
        this.canMoveOrClick = true;
        this.raldavioBtnPanel.ClosePanelAndResetAnimation();
        if (!this.raldaVioManager.gameObject.activeSelf)
        {
            this.raldaVioManager.gameObject.SetActive(true);
        }
        this.Set_Button.gameObject.SetActive(true);
        this.Share_Mask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns at once when the menu is not active, so ChangeWifiState and repeated taps do nothing
    /// while it is closed.
    /// </summary>
    private void HideShareMenu()
    {
        if (!this.ShareMenu.gameObject.activeInHierarchy)
        {
            return;
        }
        ShowMainMenu();
        this.ShareMenu?.gameObject.SetActive(false);
        SingletonSuperMono<InputAdaptor>.Instance.OnClickEmptyEvent -= HideShareMenu;
        Share_Mask.GetComponent<Button>().onClick.RemoveListener(HideShareMenu);
    }

    /// <summary>
    /// Stops a pending pop-up and removes every handler added in OnWindowShow. Movement direction
    /// and the title-jump flag are reset, so the next show starts from dir 0.
    /// </summary>
    protected override void OnWindowHide()
    {
        if (PopCoroutine != null)
        {
            StopCoroutine(PopCoroutine);
        }
        popChanelItemBtn.onClick.RemoveListener(OnPopWindowClick);
        closePopChanelWindowButton.onClick.RemoveListener(ClosePopWindow);
        Singleton<SubscribeWindowBusinessManager>.Instance.GetSubscribePid -= GetSubscribePidCallBack;
        SingletonSuperMono<InputAdaptor>.Instance.OnLeftGestureEvent -= doMoveRight;
        SingletonSuperMono<InputAdaptor>.Instance.OnRightGestureEvent -= doMoveLeft;
        ChanelWindowBusinessManager.Instance.JumpToIndex -= JumpToIndex;
        ChanelWindowBusinessManager.Instance.JumpPageNum -= JumpToTitle;
        this.dir = 0;
        ChanelWindowBusinessManager.Instance.isJumpToTitle = false;
        this.jumpChanelWindow.CloseWindow -= this.JumpBackEvent;

        if (ShareMenu != null)
        {
            Set_Button.onClick.RemoveListener(ShowShareMenu);
            ShareMenu.WechatFriend_Button.onClick.RemoveListener(OnWechatFriendButtonClick);
            ShareMenu.WechatPengyouquan_Button.onClick.RemoveListener(OnWechatPengyouquanButtonClick);
            ShareMenu.WeiBo_Button.onClick.RemoveListener(OnWeiBoButtonClick);
            ShareMenu.QQ_Button.onClick.RemoveListener(OnQQButtonClick);
            ShareMenu.Qzone_Button.onClick.RemoveListener(OnQzoneButtonClick);
            ShareMenu.CopyUrl_Button.onClick.RemoveListener(OnCopyURLButtonClick);
            NotificationCenter.Instance?.RemoveObsever("share_callback_result", OnShareCallback);
        }
    }

    /// <summary>
    /// The 0.1 s wait runs before any request, and nothing happens offline. The bubble is fetched
    /// again when its window object is active but its image was disabled by an offline show. BgX is
    /// dropped so the skybox angles match the new page count.
    /// </summary>
    private IEnumerator DelayReload()
    {
        yield return new WaitForSeconds(0.1f);
        if (SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            if (popChanelWindow.gameObject.activeSelf && !popChanelWindowImg.enabled)
            {
                Singleton<ChanelWindowBusinessManager>.Instance.GetPopWindowData(GetPopWindowDataSuccess, GetPopWindowDataFailed);
            }
            BgX = null;

            // Asks the manager for navigation data. Group data the manager publishes reaches
            // GetGroupdatasCallBack, which was subscribed in Start.
            Singleton<ChanelWindowBusinessManager>.Instance.GetNavigation();
        }
    }

    /// <summary>
    /// Used by the refresh button, by login and by OnWindowShow.
    /// </summary>
    public void Reload()
    {
        StaticCoroutine.StartCoroutine(DelayReload());
    }

    /// <summary>
    /// 切换wifi操作
    /// </summary>
    /// <param name="handler"></param>
    public void ChangeWifiState(AbstractNotificationMessage handler)
    {
        if(handler.messageName == "Changed_state_wifi_PBRequest")
        {
            if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
            {
                dir = 0;
                NoNet.SetActive(true);
            }
            else
            {
                ShowMainMenu();
            }
            HideShareMenu();
        }
    }

    /// <summary>
    /// A null or empty result shows NoNet and hides the guide. The failure toast appears only when
    /// this window is on top of the window stack. The argument is only checked for emptiness;
    /// titles are built from the manager's Groupdatas.
    /// </summary>
    private void GetGroupdatasCallBack(Dictionary<int, Dictionary<string, List<ComponentDataModel>>> GroupModel)
    {

        if (GroupModel == null || GroupModel.Count == 0)
        {
            NoNet.SetActive(true);
            raldaVioManager.ShowModel(false);
            if (WindowManager.Instance.windowStack.Peek() == PageID.ChanelWindow)
            {
                Toast.Instance.ShowToast("页面加载失败，请重试", 2);
            }
            IXTALORLogger.LogInfo("频道首页：获取无信息");
            return;
        }

        if (NoNet.activeSelf)
        {
            NoNet.SetActive(false);
            raldaVioManager.ShowModel(true);
        }

        // The cell container returns to x = 0 before the old titles are destroyed and new ones
        // created.
        TempRoot.anchoredPosition = Vector2.zero;

        IXTALORLogger.LogInfo(GroupModel.Count);
        if (ChanelWindowBusinessManager.Instance.TitleGroups.Count != 0)
        {
            foreach (string item in ChanelWindowBusinessManager.Instance.TitleGroups.Keys)
            {
                if (ChanelWindowBusinessManager.Instance.TitleGroups[item] != null)
                {
                    UiTools.UIDestroy(ChanelWindowBusinessManager.Instance.TitleGroups[item]);
                }
            }
            ChanelWindowBusinessManager.Instance.TitleGroups.Clear();
        }
        // One hidden title object is created for each group whose name is not null, and
        // SetCellView shows it later.
        for (int i = 0; i < ChanelWindowBusinessManager.Instance.Groupdatas.Count; i++)
        {
            if (ChanelWindowBusinessManager.Instance.Groupdatas[i].GroupName != null)
            {
                ChanelWindow_Title title = GameObject.Instantiate(titlePrefab, TitleContent).GetComponent<ChanelWindow_Title>();
                title.gameObject.SetActive(false);
                ChanelWindowTitle dataModel = new ChanelWindowTitle();
                dataModel.GroupName = ChanelWindowBusinessManager.Instance.Groupdatas[i].GroupName;
                dataModel.GroupDetails = ChanelWindowBusinessManager.Instance.Groupdatas[i].GroupDetails;
                title.SetData(dataModel);
                // Only non-empty, unseen names are registered. With a duplicate name the first
                // title object is kept, and later ones are created but never reachable through
                // TitleGroups.
                if (!string.IsNullOrEmpty(dataModel.GroupName))
                {
                    if (!ChanelWindowBusinessManager.Instance.TitleGroups.ContainsKey(dataModel.GroupName))
                    {
                        ChanelWindowBusinessManager.Instance.TitleGroups.Add(dataModel.GroupName, title.gameObject);
                    }
                }
            }
        }
        // Hands off to the cell manager once every title is registered, because building cells
        // looks titles up by group name.
        scrollerRt.GetComponent<ChanelwindowCellManager>().ReadyLoadData();
    }

    /// <summary>
    /// 频道数据右移
    /// </summary>
    public void doMoveLeft()
    {
        if (this.gameObject == null)
        {
            return;
        }
        if (this.gameObject.activeInHierarchy == false)
        {
            return;
        }
        if (jumpChanelWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        if (removed) { return; }
        if (!canMoveOrClick) { return; }
        if (popChanelWindow.activeSelf) return;
        if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            return;
        }
        // Every guard above must pass: window visible, jump window closed, no pending click, input
        // allowed, no pop-up, network up and the previous move finished.
        if(!ChanelWindowBusinessManager.Instance.MoveDone) { return; }
        ChanelWindowBusinessManager.Instance.curPageNum++;
        if (ChanelWindowBusinessManager.Instance.curPageNum > ChanelWindowBusinessManager.Instance.totalpageNum - 1)
        {
            ChanelWindowBusinessManager.Instance.curPageNum = 0;
        }
        dir = -1;
        ChanelWindowBusinessManager.Instance.MoveDone = false;
        // The skybox turns over 0.2 s toward the new page's angle before the manager's move event
        // fires.
        SetSkyBox(0.2f);
        ChanelWindowBusinessManager.Instance.doMoveLeft?.Invoke();
    }

    /// <summary>
    /// 频道数据左移
    /// </summary>
    public void doMoveRight()
    {
        if (this.gameObject.activeInHierarchy == false)
        {
            return;
        }
        if (jumpChanelWindow.gameObject.activeInHierarchy)
        {
            return;
        }
        if (removed) { return; }
        if (!canMoveOrClick) { return; }
        if (popChanelWindow.activeSelf) return;
        if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            return;
        }
        if (!ChanelWindowBusinessManager.Instance.MoveDone) { return; }
        ChanelWindowBusinessManager.Instance.curPageNum--;
        if (ChanelWindowBusinessManager.Instance.curPageNum < 0)
        {
            ChanelWindowBusinessManager.Instance.curPageNum = ChanelWindowBusinessManager.Instance.totalpageNum - 1;
        }
        dir = 1;
        ChanelWindowBusinessManager.Instance.MoveDone = false;
        SetSkyBox(0.2f);
        ChanelWindowBusinessManager.Instance.doMoveRight?.Invoke();
    }


    /// <summary>
    /// Pages are spread evenly around the skybox. Both operands are integers, so with 7 pages
    /// spaceDegree is 51 and the angles are 0, 51, ... 306; with 6 pages they are 0, 60, ... 300.
    /// The zero check prevents a division by zero. The list is built only while a camera controller
    /// exists.
    /// </summary>
    private void SetSkyBox(float tweenTime)
    {
        if (ChanelWindowBusinessManager.Instance.totalpageNum == 0)
        {
            return;
        }
        if (BgX == null)
        {
            if(SingletonSuperMono<MainScenceModeManager>.Instance.cameraController != null)
            {
                BgX = new List<float>();
                float spaceDegree = 360 / ChanelWindowBusinessManager.Instance.totalpageNum;
                for (int i = 0; i < ChanelWindowBusinessManager.Instance.totalpageNum; i++)
                {
                    BgX.Add(spaceDegree * i);
                }
            }
           
        }
        // DOTween animates the shared skybox material's "_Rotation" float to the angle of
        // curPageNum.
        RenderSettings.skybox.DOFloat(BgX[ChanelWindowBusinessManager.Instance.curPageNum], "_Rotation", tweenTime);
    }

    /// <summary>
    /// The jump window is closed before any guard, so it closes even when the jump is refused. A
    /// jump to the current page does nothing. isJumpToTitle tells SetCellViewData to attach the
    /// title to the target page's cell, and dir is left unchanged.
    /// </summary>
    private void JumpToTitle(int num)
    {
        this.jumpChanelWindow.CloseJumpChanelWindow();
        if (removed) { return; }
        if (!this.raldaVioManager.raldavioCanClick) { return; }
        if (!SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
        {
            return;
        }
        if (!ChanelWindowBusinessManager.Instance.MoveDone) { return; }
        if (ChanelWindowBusinessManager.Instance.curPageNum == num) { return; }
        ChanelWindowBusinessManager.Instance.isJumpToTitle = true;
        ChanelWindowBusinessManager.Instance.curPageNum = num;
        SetSkyBox(0.2f);
        ChanelWindowBusinessManager.Instance.MoveDone = false;
        ChanelWindowBusinessManager.Instance.BeforeJumpIndex?.Invoke(ChanelWindowBusinessManager.Instance.curPageNum);
    }

    /// <summary>
    /// Moves one page only, whatever the distance. A larger index goes forward and any other index,
    /// including an equal one, goes back.
    /// </summary>
    private void JumpToIndex(int index)
    {
        if (index > ChanelWindowBusinessManager.Instance.curPageNum)
        {
            doMoveLeft();
        }
        else
        {
            doMoveRight();
        }
    }


    /// <summary>
    /// Number of entries in ComponentData, or 0 when the manager is missing.
    /// </summary>
    public int GetNumberOfCells()
    {
        if (ChanelWindowBusinessManager.Instance != null)
        {
            return ChanelWindowBusinessManager.Instance.ComponentData.Count;
        }
        return 0;
    }

    /// <summary>
    /// Every cell is taken to be as wide as the prefab's sizeDelta.x.
    /// </summary>
    public float GetCellViewSize()
    {
        return cellViewPrefab.transform.GetComponent<RectTransform>().sizeDelta.x;
    }

    //开启新的子节点移动至指定位置
    public ChanelWindow_DetailsPage GetCellView(int index, int dataIndex, float anchorX)
    {
        ChanelWindow_DetailsPage cellView = GameObject.Instantiate(cellViewPrefab, TempRoot).GetComponent<ChanelWindow_DetailsPage>();
        cellView.ClickComponet = CheckSubscribe;
        cellView.MoveDir = dir;
        cellView.TitleContent = TitleContent;
        if (index == 1)
        {
            cellView.transform.SetAsLastSibling();
        }
        else if (index == -1)
        {
            cellView.transform.SetAsFirstSibling();
        }
        SetCellViewData(cellView, dataIndex, anchorX);
        return cellView;
    }

    /// <summary>
    /// Places the cell at anchorX and attaches at most one group title. A non-zero newDir replaces
    /// the stored dir, and the new value persists. Each branch of the loop breaks, so only the
    /// first key of entry dataIndex + 1 is examined, and Titlekey stays empty when the entry has no
    /// keys.
    /// </summary>
    public void SetCellViewData(ChanelWindow_DetailsPage cellView, int dataIndex, float anchorX, int newDir = 0)
    {
        cellView.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(anchorX, 0f);
        string Titlekey = string.Empty;
        dir = newDir == 0 ? dir : newDir;
        foreach (string key in ChanelWindowBusinessManager.Instance.ComponentData[dataIndex + 1].Keys)
        {
            Titlekey = key;
            // During a title jump, the target page's cell always gets its title.
            if (dataIndex == ChanelWindowBusinessManager.Instance.curPageNum && ChanelWindowBusinessManager.Instance.isJumpToTitle)
            {
                SetCellView(cellView, key);
                break;
            }

            // With no direction, a cell gets its title when IsGroupFirst or IsGroupOne holds, or
            // when it is the last data index.
            if (dir == 0)
            {
                if (ChanelWindowBusinessManager.Instance.IsGroupFirst(dataIndex, key) || ChanelWindowBusinessManager.Instance.IsGroupOne(dataIndex, key) || dataIndex == ChanelWindowBusinessManager.Instance.ComponentData.Count - 1)
                {
                    SetCellView(cellView, key);
                }
                break;
            }
            // Read as (last cell while on page 0) or (the page just before the current one). With
            // 5 cells and page 0, cell 4 qualifies; with page 3, cell 2 does. These cells get a
            // title when IsGroupLast holds, other cells when IsGroupFirst holds, and IsGroupOne
            // cells always.
            bool outIndex = dataIndex == GetNumberOfCells() - 1 && ChanelWindowBusinessManager.Instance.curPageNum == 0 || dataIndex == ChanelWindowBusinessManager.Instance.curPageNum - 1;
            if (ChanelWindowBusinessManager.Instance.IsGroupOne(dataIndex, key))
            {
                SetCellView(cellView, key);
                break;
            }
            if (outIndex && ChanelWindowBusinessManager.Instance.IsGroupLast(dataIndex, key))
            {
                SetCellView(cellView, key);
                break;
            }
            if (!outIndex && ChanelWindowBusinessManager.Instance.IsGroupFirst(dataIndex, key))
            {
                SetCellView(cellView, key);
                break;
            }
            break;
        }

        // The jump flag is cleared once the page after the target, or the last page, is filled,
        // which ends the special handling for the jump.
        if (ChanelWindowBusinessManager.Instance.isJumpToTitle)
        {
            if (dataIndex == ChanelWindowBusinessManager.Instance.curPageNum + 1 || dataIndex == ChanelWindowBusinessManager.Instance.totalpageNum - 1)
            {
                ChanelWindowBusinessManager.Instance.isJumpToTitle = false;
            }
        }
        // Names come out as, for example, "Cell_2_News", or "Cell_2_" when there is no key.
        cellView.name = string.Format("Cell_{0}_{1}", dataIndex, Titlekey);
        cellView.SetData(dataIndex, ChanelWindowBusinessManager.Instance.ComponentData[dataIndex + 1]);
    }

    /// <summary>
    /// Each title object is shared, so reparenting it moves it out of any cell that held it before.
    /// An unregistered keyname makes the dictionary lookup throw.
    /// </summary>
    private void SetCellView(ChanelWindow_DetailsPage cellView, string keyname)
    {
        if (cellView == null)
        {
            return;
        }
        ChanelWindowBusinessManager.Instance.TitleGroups[keyname].transform.SetParent(cellView.Titlelink);
        cellView.ChanelWindow_Title = ChanelWindowBusinessManager.Instance.TitleGroups[keyname];
        if (ChanelWindowBusinessManager.Instance.offsetHeight != 0f)
        {
            // These y offsets match the three layout branches in OnWindowShow.
            cellView.ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 206f);
        }
        else
        {
            if (MELMETIARouter.IsFullScreenDevice())
            {
                cellView.ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 204f);
            }
            else
            {
                cellView.ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 182f);
            }
        }
        // SetParent keeps the world transform by default, which changes the local scale, so the
        // scale is reset to one.
        cellView.ChanelWindow_Title.transform.localScale = Vector3.one;
        ChanelWindowBusinessManager.Instance.TitleGroups[keyname].SetActive(true);
    }

    /// <summary>
    /// Locks further clicks with removed, stores the item and calls Save(true), then branches on
    /// action.type. Each branch clears removed once it has dispatched. The exception is an inner
    /// page with a program id, where the lock stays until GetSubscribePidCallBack.
    /// </summary>
    private void CheckSubscribe(ComponentDataModel com)
    {
        if(this.canMoveOrClick == false)
        {
            return;
        }
        removed = true;
        Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem = com;
        ChanelWindowBusinessManager.Instance.Save?.Invoke(true);
        action = com?.action;
        if (com.action.type.Equals("JUMP_H5_BY_WEB_VIEW"))
        {
            // urlSplit lowercases the whole URL, so a "pageId" parameter is found under "pageid".
            Dictionary<string, string> d = urlSplit(com.action.@params.url);
            IXTALORLogger.LogInfo("JUMP_H5_BY_WEB_VIEW" + JsonConvert.SerializeObject(d));
            if (d != null && d.ContainsKey("pageid") && !string.IsNullOrEmpty(d["pageid"]))
            {
                // With a page id, the H5 share data is requested, and its title, URL, subtitle and
                // icon are preferred. A null result or a request error falls back to the
                // component's own name, URL, detail and image.
                WelvoZa.MobileRequest.GetH5SharePageData(d["pageid"], delegate (H5ShareModel h5ShareModel)
                {
                    if (h5ShareModel != null)
                    {
                        ChanelWindowH5ContentSupportWindow.Name = h5ShareModel.shareMainTitle;
                        //优先选择分享页面的链接
                        ChanelWindowH5ContentSupportWindow.Url = h5ShareModel.shareUrl;
                        ChanelWindowH5ContentSupportWindow.Detail = h5ShareModel.shareSubTitle;
                        ChanelWindowH5ContentSupportWindow.shareImageUrl = h5ShareModel.shareIcon;
                        Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                        removed = false;
                    }
                    else
                    {
                        //获取不到分享页面的数据，使用配置数据
                        ChanelWindowH5ContentSupportWindow.Name = com.name;
                        ChanelWindowH5ContentSupportWindow.Url = com.action.@params.url;
                        ChanelWindowH5ContentSupportWindow.Detail = com.detail;
                        ChanelWindowH5ContentSupportWindow.shareImageUrl = com.pics.lowResolutionH;
                        Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                        removed = false;
                    }
                }, delegate (RestException error)
                {
                    IXTALORLogger.LogError("CheckUserFavoritesRequest error: " + error);
                    //获取不到分享页面的数据，使用配置数据
                    ChanelWindowH5ContentSupportWindow.Name = com.name;
                    ChanelWindowH5ContentSupportWindow.Url = com.action.@params.url;
                    ChanelWindowH5ContentSupportWindow.Detail = com.detail;
                    ChanelWindowH5ContentSupportWindow.shareImageUrl = com.pics.lowResolutionH;
                    Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                    removed = false;
                }, null);
            }
            else
            {
                ChanelWindowH5ContentSupportWindow.Name = com.name;
                ChanelWindowH5ContentSupportWindow.Url = com.action.@params.url;
                ChanelWindowH5ContentSupportWindow.Detail = com.detail;
                ChanelWindowH5ContentSupportWindow.shareImageUrl = com.pics.lowResolutionH;
                Singleton<WindowManager>.Instance.ShowPage(PageID.H5ContentSupportWindow);
                removed = false;
            }
        }
        else if (com.action.type.Equals("JUMP_H5_BY_OS_BROWSER"))
        {
            // The assignment sets the shared Url and also passes it to OpenURL.
            Application.OpenURL(ChanelWindowH5ContentSupportWindow.Url = com.action.@params.url);
            removed = false;
        }
        else if (com.action.type.Equals("JUMP_INNER_NEW_PAGE"))
        {
            // CurSubscribeItem was just set to com, so this test comes down to whether com has no
            // pID: without one it routes directly, and with one it first requests the program id.
            if (Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem == null || (Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem != null && Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.pID == null))
            {
                ContentData model = new ContentData(com);
                Singleton<RouteAction>.Instance.Jump(model);
                removed = false;
            }
            else
            {
                Singleton<SubscribeWindowBusinessManager>.Instance.ReadyGetProgramId(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.pID);
            }
        }
        else
        {
            if (com.copyRightVo == null)
            {
                IXTALORLogger.LogInfo("CopyRightVo为空");
                removed = false;
                return;
            }
            // state 2 means beginDate is still in the future and state 3 means it has started. For
            // example, a beginDate one hour ago gives a negative difference, so 3, and playback
            // opens at once.
            int state = Helper.DateToTicks(Convert.ToDateTime(com.copyRightVo.beginDate)) - CommonUtils.GetTimeStampMiliseconds() > 0 ? 2 : 3;
            if(state == 3)
            {
                // The callback reads CurSubscribeItem from the singleton when it runs, not the com
                // captured here. Null ids and names become "".
                Action callback = () =>
                {
                //开启影院场景
                VideoSourceAdapter.Create()
                    .SetContId(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.pID == null ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.pID)
                    .SetAssetId(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID == null ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID)
                    .SetName(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name == null ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name).Save();
                    IXTALORLogger.LogInfo("预约切换影院场景成功");
                };
                Bundle matchInfo = new Bundle();
                matchInfo.Put("Loaded_Callback", callback);
                Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, matchInfo, new FadeInAnim(), new FadeOutAnim());
                removed = false;
                return;
            }
            //需要登录才能预约
            if (!AccountManager.Instance.IsLogin)
            {
                afterLoginToSubscribeWindow = false;
                MELMETIARouter.PushToLogin();
                removed = false;
                return;
            }
            Singleton<WindowManager>.Instance.ShowPage(PageID.SubscribeWindow);
            removed = false;
        }
    }

    /// <summary>
    /// A null model or an empty pId releases the click lock and stops. Otherwise a program whose
    /// start time has passed opens playback as a live source, and a future one opens
    /// SubscribeWindow with the program in the bundle. In these two branches removed stays true
    /// until HideMask clears it.
    /// </summary>
    private void GetSubscribePidCallBack(PendantProgramModel pendantProgram)
    {
        if(pendantProgram != null)
        {
            if (string.IsNullOrEmpty(pendantProgram.pId))
            {
                removed = false;
                IXTALORLogger.LogInfo("直播缺少ContentID 禁止访问");
                MELMETIARouter.ShowToast("服务器繁忙，请稍后再试", 2);
                return;
            }

            // A start time one second in the past gives a negative value, so the program plays
            // now. Zero also counts as started.
            long matchTimeStatus = pendantProgram.startTime - CommonUtils.GetTimeStampMiliseconds();
            Bundle matchInfo = new Bundle();
            matchInfo.Put("LIVE_MATCH_INFO_KEY", pendantProgram);
            if (matchTimeStatus <= 0)
            {
                Action callback = () =>
                {
                    //开启影院场景
                    VideoSourceAdapter.Create()
                        .SetSourceEnum(PlaySourceEnum.Live)
                        .SetStartTime(pendantProgram.startTime)
                        .SetEndTime(pendantProgram.endTime)
                        .SetContId(pendantProgram.pId)
                        .SetAssetId(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID == null ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.assetID)
                        .SetName(Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name == null ? "" : Singleton<SubscribeWindowBusinessManager>.Instance.CurSubscribeItem.name)
                        .SetMgdbId(pendantProgram.mgdbId)
                        .Save();
                    IXTALORLogger.LogInfo("预约切换影院场景成功");
                };
                matchInfo.Put("Loaded_Callback", callback);
                Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, matchInfo, new FadeInAnim(), new FadeOutAnim());
                //直播节目跳转预约打点 
                ksLogGuajianProgramJump(pendantProgram?.pId,pendantProgram?.title);
            }
            else
            {
                Singleton<WindowManager>.Instance.ShowPage(PageID.SubscribeWindow, matchInfo);
            }
        }
        else
        {
            removed = false;
            IXTALORLogger.LogInfo("获取节目ID失败");
        }
    }

    /// <summary>
    /// 只截取url问号?后面的部分
    /// </summary>
    /// <param name="strURL"></param>
    /// <returns></returns>
    private static string TruncateUrlPage(string strURL)
    {

        string strAllParam = null;
        string[] arrTemp = null;
        strURL = strURL.Trim().ToLower();
        arrTemp = strURL.Split('?');
        if (strURL.Length > 1)
        {
            if (arrTemp.Length > 1)
            {
                for (int i = 1; i < arrTemp.Length; i++)
                {
                    strAllParam = arrTemp[i];
                }
            }
        }
        return strAllParam;
    }
 
    /// <summary>
    /// 获取所有参数
    /// </summary>
    /// <param name="URL">全路径地址</param>
    /// <returns>返回所有参数</returns>
    public static Dictionary<string, string> urlSplit(string URL)
    {
        //声明变量
        Dictionary<string, string> dicParams = new Dictionary<string, string>();
        string strParam = TruncateUrlPage(URL);
 
        if (strParam == null)
        {
            return dicParams;
        }
 
        foreach (string strSplit in strParam.Split('&'))
        {
            string[] i = null;
            i = strSplit.Split('=');
            if (i.Length > 1)
            {
                // A duplicate parameter name keeps its last value. Only the first '=' separates the
                // name, and any text after a second '=' is dropped.
                dicParams[i[0]] = i[1];
            }
            else
            {
                if (i[0] != "")
                    dicParams[i[0]] = "";
            }
        }
        return dicParams;
    }

    /// <summary>
    /// Time.time of the last back press, in seconds; 0 until the first press.
    /// </summary>
    private float _lastBackClickTime = 0f;
    /// <summary>
    /// Every path returns true, so the press is always consumed. An open guide is closed first.
    /// Otherwise a second press within 3 s finishes the activity: a press at 10 s and another at 12
    /// s exits, while one at 14 s only shows the toast again. Since the field starts at 0, a first
    /// press during the first 3 s of play exits at once.
    /// </summary>
    public override bool OnBackPressed()
    {
        if (this.raldaVioManager.IsRaldavioOpened())
        {
            this.raldaVioManager.OnCloseRaldavio();
            return true;
        }
        if (Time.time - _lastBackClickTime < 3f)
        {
            MELMETIAAndroidRouter.finishActivity();
            return true;

        }
        Toast.Instance.ShowToast("再按一次退出移动云VR", 2);
        _lastBackClickTime = Time.time;
        return true;
    }

    private void ksLogRaldavioClickEvent()
    {
        IXTALORStatistics.SendCustomEvent(new RaldavioClickEvent
        {
            @params = new RaldavioClickEvent.EventParams
            {
                location = GlobalConstant.PageID_Navigation
            }
        });
    }

    /// <summary>
    /// 直播节目跳转预约打点
    /// </summary>
    /// <param name="programId"></param>
    /// <param name="programName"></param>
    private void ksLogGuajianProgramJump(string programId, string programName)
    {
        if(string.IsNullOrEmpty(programId))
        {
            return;
        }
        if (action == null)
        {
            return;
        }
        ActionParamModel actionParams = action.@params;
        IXTALORStatistics.SendCustomEvent(new LegaoEvent
        {
            type = "JUMP_DETAIL_PAGE",
            @params = new LegaoEvent.EventParams
            {
                location = actionParams.location,
                pageId = actionParams.pageID,
                pageName = actionParams.pageName,
                contentID = programId,
                programId = programId,
                programName = programName,
                index = actionParams.index,
                extra = actionParams.extra
            }
        });
    }

    #region 侃匠气泡框
    /// <summary>
    /// 获得气泡框数据成功
    /// </summary>
    /// <param name="model"></param>
    private void GetPopWindowDataSuccess(ComponentDataModel model)
    {
        if (Singleton<ChanelWindowBusinessManager>.Instance.popWindowData != null)
        {
            string RequestUrl = model.pics.lowResolutionH;
            if (string.IsNullOrEmpty(RequestUrl))
            {
                IXTALORLogger.LogInfo("无法获取到图片url: {0}", model.name);
                ClosePopWindow();
                return;
            }
            //气泡框数据曝光
            ksLogItemExpose(model);
            RequestCenter.GetTexture(RequestUrl, delegate (Texture2D texture)
            {
                if (popChanelItemImg != null)
                {
                    RectTransform width = this.popChanelItemBtn.GetComponent<RectTransform>();
                    //设置频道气泡的目标显示宽度
                    float targetWidth = texture.width;
                    if (texture.width > width.sizeDelta.x)
                    {
                        targetWidth = width.sizeDelta.x;
                    }
                    //根据设计尺寸重新绘制气泡的高度，去掉多余的部分
                    var ratio = width.sizeDelta.x / width.sizeDelta.y;
                    float targetHeight = targetWidth / ratio;
                    popChanelItemImg.texture = texture;
                    popChanelItemImg.GetComponent<RectTransform>().sizeDelta = new Vector2(targetWidth, targetHeight);
                    PopCoroutine = StartCoroutine(ShowPopWindow());
                }
            }, null, true);
        }
    }

    //0.3s后右移侃匠，弹出弹窗
    private IEnumerator ShowPopWindow()
    {
        yield return new WaitForSeconds(0.3f);
        this.raldaVioManager.gameObject.SetActive(false);
        if(jumpChanelWindow.gameObject.activeSelf)
        {
            jumpChanelWindow.CloseJumpChanelWindow();
        }

        popChanelItemImg.transform.parent.gameObject.SetActive(true);
        popChanelWindowImg.enabled = true;
        popChanelWindow.SetActive(true);
    }

    /// <summary>
    /// Closing first restores the guide and calls Save(false). CheckSubscribe then calls Save(true)
    /// again for the click itself.
    /// </summary>
    private void OnPopWindowClick()
    {
        ClosePopWindow();
        ksLogItemClickEvent(Singleton<ChanelWindowBusinessManager>.Instance.popWindowData);
        CheckSubscribe(Singleton<ChanelWindowBusinessManager>.Instance.popWindowData);
    }

    private void GetPopWindowDataFailed(string fail)
    {
        ClosePopWindow();
    }

    /// <summary>
    /// Save(false) pairs with the Save(true) in CheckSubscribe; it is called on every close,
    /// including failures.
    /// </summary>
    private void ClosePopWindow()
    {
        //关闭Pop窗口
        popChanelWindow.SetActive(false);
        //展示回左边的侃匠
        this.raldaVioManager.gameObject.SetActive(true);
        ChanelWindowBusinessManager.Instance.Save?.Invoke(false);
    }

    /// <summary>
    /// 弹窗数据Item曝光打点
    /// </summary>
    /// <param name="component"></param>
    private void ksLogItemExpose(ComponentDataModel component)
    {
        if(component == null || component.action == null || component.action.@params == null)
        {
            return;
        }
        ActionParamModel actionParams = component.action.@params;
        string programId = actionParams.programId;
        if(string.IsNullOrEmpty(programId))
        {
            programId = actionParams.contentID;
        }
        ExposeProgramEvent programEvent = new ExposeProgramEvent
        {
            @params = new ExposeProgramEvent.EventParams
            {
                location = actionParams.location,
                index = actionParams.index.ToString(),
                programId = programId,
                url = actionParams.url,
                content = component.name,
                extra = actionParams.extra
            }
        };
        if (component.action.type.Equals("JUMP_H5_BY_WEB_VIEW") || component.action.type.Equals("JUMP_H5_BY_OS_BROWSER"))
        {
            programEvent.@params.urlTitle = component.name;
        }
        else
        {
            programEvent.@params.programName = component.name;
        }
        IXTALORStatistics.SendCustomEvent(programEvent);
    }

    /// <summary>
    /// 弹窗数据Item点击打点
    /// </summary>
    /// <param name="component"></param>
    private void ksLogItemClickEvent(ComponentDataModel component)
    {
        // H5 actions report the name as urlTitle. Other actions report it as programName and fill
        // an empty programId from contentID.
        if (component.action == null || component.action.@params == null)
        {
            return;
        }
        ActionParamModel actionParams = component.action.@params;
        LegaoEvent legaoEvent = new LegaoEvent
        {
            type = component.action.type,
            @params = new LegaoEvent.EventParams
            {
                location = actionParams.location,
                pageId = actionParams.pageID,
                pageName = actionParams.pageName,
                contentID = actionParams.contentID,
                url = actionParams.url,
                index = actionParams.index,
                extra = actionParams.extra
            }
        };
        if (component.action.type.Equals("JUMP_H5_BY_WEB_VIEW") || component.action.type.Equals("JUMP_H5_BY_OS_BROWSER"))
        {
            legaoEvent.@params.urlTitle = component.name;
        }
        else
        {
            legaoEvent.@params.programName = component.name;
            if(string.IsNullOrEmpty(legaoEvent.@params.programId))
            {
                legaoEvent.@params.programId = legaoEvent.@params.contentID;
            }
        }
        IXTALORStatistics.SendCustomEvent(legaoEvent);
    }

    /// <summary>
    /// 频道分享按钮埋点打点
    /// </summary>
    /// <param name="chanelName"></param>
    /// <param name="url"></param>
    private void ksLogShareButtonClickEvent(string chanelName, string url)
    {
        IXTALORStatistics.SendCustomEvent(new ShareButtonClickEvent
        {
            @params = new ShareButtonClickEvent.EventParams
            {
                channelName = string.IsNullOrEmpty(chanelName) ? "" : chanelName,
                url = string.IsNullOrEmpty(url) ? "" : url
            }
        });
    }
    #endregion
}
