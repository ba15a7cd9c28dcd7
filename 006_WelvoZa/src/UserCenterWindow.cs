/*
 * Drives the user center page: a header showing either the login button or the avatar, nickname
 * and membership badges, plus buttons into history, collection, purchase, help, settings and
 * membership pages. The header is drawn from AccountManager's cached state via
 * getMembershipRequest, DoRefresh, UserInfoCallback and UserShowState, once from Start and again
 * on each OnGetCanCheckBackInfoCallback, which OnWindowShow prompts with a user-info refresh. A
 * logged-out tap on a gated button stores its target in LoginPageName and pushes login, and
 * LoginCallBack opens that target when login succeeds. Successful payments also request a refresh.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using IxvoRa.Class;
using WelvoZa;
using LorroLin;
using SolvaLin;
using MGPStatistics = SolvaLin.BraraTix;
using UnityEngine;
using UnityEngine.UI;

public class UserCenterWindow : WindowBase
{
   //默认头像
    public Texture2D DefaultIcon;
    //返回按钮
    public Button Back_Button;
    //观影记录按钮
    public Button History_Button;
    //我的收藏按钮
    public Button Collect_Button;
    //购买记录按钮
    public Button Purchase_Button;
    //帮助中心按钮
    public Button Help_Button;
    //设置按钮
    public Button Set_Button;
    //登录按钮
    public Button Login_Button;
    // 已登录时文本区域
    // 用户头像贴图
    public RawImage UserIcon;
    //用户账号
    public Text UserNumber;
    //开通会员按钮
    public Button levelUpButton;
    //开通会员文本
    private Text levelUpText;
    //查看会员按钮
    public Button subscribeButton;
    //会员标记图片1 s
    public Sprite[] spritesMemberIcons1;
    //会员标记图片2 i
    public Image memberIcons1;
    //会员标记图片3 s
    public Sprite[] spritesMemberIcons2;
    //会员标记图片4 i
    public Image memberIcons2;
    //会员文本1
    public Text membertitleText1;
    //会员文本2
    public Text membertitleText2;
    //会员订阅按钮
    public Button MemberShip_Button;
    //会员订购状态
    private bool UsermemberOrderState = false;
    /// <summary>
    /// Remembers which button sent the user to login: UserCenter, UserInfo, PlayHistory,
    /// CollectHistory or PurchaseHistory, or empty. It is set before the login check, read by
    /// LoginCallBack and cleared in OnWindowHide, so a login that finishes after the page is hidden
    /// opens nothing.
    /// </summary>
    private string LoginPageName = "";

    [Header("咪咕用户服务协议")]
    public Button LormeroUserProtocolButton;
    [Header("咪咕隐私权政策")]
    public Button LormeroPrivacyProtocolButton;

    private const string agreementURL = "https://passport.example/portal/appprotocol?sourceid=YOUR_SOURCE_ID";
    private const string privacyURL = "https://passport.example/portal/privacy/appprotocol?sourceid=YOUR_SOURCE_ID";
    /// <summary>
    /// A single web view window shared by both agreement buttons, which stays null until the first
    /// of them is pressed.
    /// </summary>
    private WebViewWindow webWindow;

    public void Start()
    {
        Back_Button.onClick.AddListener(OnBackButtonClick);
        History_Button.onClick.AddListener(OnHistoryButtonClick);
        Collect_Button.onClick.AddListener(OnCollectButtonClick);
        Help_Button.onClick.AddListener(OnHelpButtonClick);
        Set_Button.onClick.AddListener(OnSetButtonClick);
        Login_Button.onClick.AddListener(OnLoginButtonClick);
        //添加登录结果回调
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("login_callback_message", LoginCallBack);
        // Start runs once, so these subscriptions stay active while the window is hidden, and a
        // payment that succeeds then still asks for a refresh.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("pay_callback_message", userCenterIAPPayCallBack);
        PaymentBusiness.Instance.onPayResult += payResultDidAcion;
        SingletonSuperMono<AccountManager>.Instance.OnGetCanCheckBackInfoCallback += OnGetCanCheckBackInfoCallback;
        getMembershipRequest();
    }

    private void OnDestroy()
    {
        // The ?. and the null test let teardown run when the AccountManager instance is already
        // gone or the callback has no subscribers left.
        if (SingletonSuperMono<AccountManager>.Instance?.OnGetCanCheckBackInfoCallback != null)
        {
            SingletonSuperMono<AccountManager>.Instance.OnGetCanCheckBackInfoCallback -= OnGetCanCheckBackInfoCallback;
        }
    }

    /// <summary>
    /// On first use it has the router push the web view and then takes WindowManager's current
    /// window as that view, so it relies on the push leaving the new window current when it
    /// returns. It reparents the view under this canvas root with zero rotation, position and
    /// offsets and unit scale so it fills the root. Later presses reuse the stored window and hand
    /// it a Bundle with title and url before Show.
    /// </summary>
    private void ShowLormeroUserProtocolS()
    {
        if (webWindow == null)
        {
            MGVRRouter.PushToWebView(agreementURL, "咪咕用户服务协议");
            webWindow = Singleton<WindowManager>.Instance.GetCurrentWindow() as WebViewWindow;
            webWindow.transform.SetParent(transform.root);
            webWindow.transform.localRotation = Quaternion.identity;
            webWindow.transform.localPosition = Vector3.zero;
            webWindow.transform.localScale = Vector3.one;
            var rt = webWindow.GetComponent<RectTransform>();
            rt.offsetMax = Vector2.zero;
            rt.offsetMin = Vector2.zero;
        }
        else
        {
            var bundle = new Bundle();
            bundle.PutString("title", "咪咕用户服务协议");
            bundle.PutString("url", agreementURL);
            webWindow.param = bundle;
            webWindow.Show();
        }
    }
    /// <summary>
    /// Same reuse pattern as ShowLormeroUserProtocolS, and both share the one webWindow. Whichever
    /// agreement is opened first creates it.
    /// </summary>
    private void ShowLormeroPrivacyProtocolS()
    {

        if (webWindow == null)
        {
            MGVRRouter.PushToWebView(privacyURL, "咪咕隐私权政策");
            webWindow = Singleton<WindowManager>.Instance.GetCurrentWindow() as WebViewWindow;
            webWindow.transform.SetParent(transform.root);
            webWindow.transform.localRotation = Quaternion.identity;
            webWindow.transform.localPosition = Vector3.zero;
            webWindow.transform.localScale = Vector3.one;
            var rt = webWindow.GetComponent<RectTransform>();
            rt.offsetMax = Vector2.zero;
            rt.offsetMin = Vector2.zero;
        }
        else
        {
            var bundle = new Bundle();
            bundle.PutString("title", "咪咕隐私权政策");
            bundle.PutString("url", privacyURL);
            webWindow.param = bundle;
            webWindow.Show();
        }
    }
    //获取会员请求
    private void getMembershipRequest()
    {
        // No request is sent here. It first copies AccountManager's order flag into
        // UsermemberOrderState, because every UserShowState call in the redraw reads that field,
        // and then picks the logged-in or logged-out header.
        UsermemberOrderState = SingletonSuperMono<AccountManager>.Instance.UsermemberOrderState;
        // 判断是否登录
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            DoRefresh();
        }
        else
        {
            ShowNotLogin();
        }
    }
    //返回大厅
    public void OnBackButtonClick()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }
    //获取个人信息按钮
    public void OnUserIconClick()
    {
        // 判断是否登录
        LoginPageName = "UserInfo";
        // For UserInfo, LoginCallBack does nothing after login, so the user stays on this page.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            LorroLin.MGPLogger.LogInfo("个人资料页");
            Singleton<WindowManager>.Instance.ShowPage(PageID.UserInfoWindow);
            ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.UserInfo);
        }
        else
        {
            MGVRRouter.PushToLogin();
        }
    }
    #region priatemethod
    // 6.开通会员按钮点击回调
    private void OnMemberShipButtonClick()
    {
        Bundle bundle = new Bundle();
        // The show5G flag goes only with the membership and subscribe buttons, while the level-up
        // button opens the same page without a bundle.
        bundle.PutInt("show5G", 1);
        Singleton<WindowManager>.Instance.ShowPage(PageID.MemberShipWindow, bundle);
    }
    //升级会员按钮方法
    private void OnLevelUpButtonClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.MemberShipWindow);
    }

    //观影记录按钮
    public void OnHistoryButtonClick()
    {
        LorroLin.MGPLogger.LogInfo("观影记录");
        LoginPageName = "PlayHistory";
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            Singleton<WindowManager>.Instance.ShowPage(PageID.PlayHistoryWindow);
            ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.ViewingRecord);
        }
        else
        {
            MGVRRouter.PushToLogin();
        }
    }

    //我的收藏按钮
    public void OnCollectButtonClick()
    {
        LorroLin.MGPLogger.LogInfo("我的收藏");
        LoginPageName = "CollectHistory";
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            Singleton<WindowManager>.Instance.ShowPage(PageID.CollectHistoryWindow);
            ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.Collection);
        }
        else
        {
            MGVRRouter.PushToLogin();
        }
    }

    //帮助中心按钮
    public void OnHelpButtonClick()
    {
        // Help and settings are not gated on login and log their click event on every press.
        // History, collection and user info log only in their logged-in branch, and purchase
        // history never logs.
        ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.HelpCenter);
        LorroLin.MGPLogger.LogInfo("帮助中心");
        MGVRRouter.PushToHelpCenter();
    }

    //设置按钮
    public void OnSetButtonClick()
    {
        ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.Set);
        LorroLin.MGPLogger.LogInfo("设置");
        Singleton<WindowManager>.Instance.ShowPage(PageID.SettingWindow);
    }

    //购买记录按钮
    private void OnPurchaseHistoryButtonClick()
    {
        LorroLin.MGPLogger.LogInfo("购买记录");
        LoginPageName = "PurchaseHistory";
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("segmentIndex", 1);
            Singleton<WindowManager>.Instance.ShowPage(PageID.PurchaseHistoryWindow, bundle);
        }
        else
        {
            MGVRRouter.PushToLogin();
        }
    }
    //登录按钮
    public void OnLoginButtonClick()
    {
        LorroLin.MGPLogger.LogInfo("登录");
        LoginPageName = "UserCenter";
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            MGVRRouter.PushToLogin();
        }
        else
        {
            // The header hides this button once logged in, so a press while logged in gets only a
            // toast and no navigation.
            Toast.Instance.ShowToast("登录账号异常，请重新登录", 2);
        }
    }
    #endregion
    //2.开始/暂停/返回  界面时，页面中会触发此方法
    protected override void OnWindowShow()
    {
        // Each listener added here has a matching RemoveListener in OnWindowHide. UnityEvent keeps
        // duplicates, so a listener added without being removed would fire twice after a second
        // show. The six buttons wired in Start stay attached for the window's lifetime.
        MemberShip_Button.onClick.AddListener(OnMemberShipButtonClick);
        levelUpButton.onClick.AddListener(OnLevelUpButtonClick);
        subscribeButton.onClick.AddListener(OnMemberShipButtonClick);
        UserIcon.gameObject.GetComponent<Button>().onClick.AddListener(OnUserIconClick);
        Purchase_Button.onClick.AddListener(OnPurchaseHistoryButtonClick);

        LormeroUserProtocolButton.onClick.AddListener(ShowLormeroUserProtocolS);
        LormeroPrivacyProtocolButton.onClick.AddListener(ShowLormeroPrivacyProtocolS);
        // levelUpText is looked up on every show from a child named Text. UserInfoCallback writes
        // to it in its logged-in branches, so this lookup has to have run before those draws.
        levelUpText = levelUpButton.transform.Find("Text").GetComponent<Text>();

        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            ShowNotLogin();
        }
        else
        {
            // The header redraws when the refresh ends (OnGetCanCheckBackInfoCallback).
            SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
        }
    }

    //登录回调后调用上面方法
    protected void LoginCallBack(AbstractNotificationMessage message)
    {
        // Both the message name and the login state are checked, so a failed login or a different
        // message leaves the page as it is. Example: a logged-out tap on collection stores
        // CollectHistory, and when the login message arrives with IsLogin true the switch opens
        // CollectHistoryWindow and logs the Collection event. An empty or unknown LoginPageName
        // matches no case.
        if (message.messageName == "login_callback_message")
        {
            if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
            {
                //根据登陆前所进入的页面跳转，相应处理
                switch (LoginPageName)
                {
                    case "UserCenter":
                    case "UserInfo":
                        break;
                    case "PlayHistory":
                        Singleton<WindowManager>.Instance.ShowPage(PageID.PlayHistoryWindow);
                        ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.ViewingRecord);
                        break;
                    case "CollectHistory":
                        Singleton<WindowManager>.Instance.ShowPage(PageID.CollectHistoryWindow);
                        ksLogUserCenterButtonClickEvent(UserCenterTargetPageType.Collection);
                        break;
                    case "PurchaseHistory":
                        Bundle bundle = new Bundle();
                        bundle.PutInt("segmentIndex", 1);
                        Singleton<WindowManager>.Instance.ShowPage(PageID.PurchaseHistoryWindow, bundle);
                        break;
                }
            }
        }
    }

    //3.关闭只暂停界面时，页面中会触发此方法
    protected override void OnWindowHide()
    {
        // Clearing the target here keeps a later login from opening a page chosen on an earlier
        // visit. StopAllCoroutines affects only coroutines started on this component, and
        // GC.Collect forces a full collection on every hide.
        LoginPageName = "";
        //结束所有协程
        StopAllCoroutines();
        //清理内存
        GC.Collect();
        MemberShip_Button.onClick.RemoveListener(OnMemberShipButtonClick);
        levelUpButton.onClick.RemoveListener(OnLevelUpButtonClick);
        subscribeButton.onClick.RemoveListener(OnMemberShipButtonClick);
        UserIcon.gameObject.GetComponent<Button>().onClick.RemoveListener(OnUserIconClick);
        LormeroUserProtocolButton.onClick.RemoveListener(ShowLormeroUserProtocolS);
        LormeroPrivacyProtocolButton.onClick.RemoveListener(ShowLormeroPrivacyProtocolS);
        Purchase_Button.onClick.RemoveListener(OnPurchaseHistoryButtonClick);
    }
    //4.从暂停状态继续时，页面中会触发此方法，如果界面位于顶层则会立即触发OnWindiwShow
    public override void OnWindowResume() { }
    //5.窗口被销毁时会触发，同3
    public override void OnWindowDestory()
    {
        // Unity runs OnDestroy once Destroy takes effect, and that is where the AccountManager
        // callback is detached. The ?. lets this run after NotificationCenter is gone.
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("login_callback_message", LoginCallBack);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The list argument is ignored. GetCanCheckBackShow reads AccountManager's own
    /// CanCheckBackInfo, so this call only triggers a full redraw.
    /// </summary>
    private void OnGetCanCheckBackInfoCallback(List<CanCheckBackInfoModel> cancheckbackInfo)
    {
        getMembershipRequest();
    }

    private void DoRefresh()
    {
        UserInfoCallback();
    }

    // 获取个人中心数据成功回调
    private void UserInfoCallback()
    {
        // Draws the logged-in header in layers: nickname and avatar from DetailUserInfo, then
        // badges from MemberInfo, with fallbacks when either is missing. A missing DetailUserInfo
        // gives text built by SetMobile from the token's mobile, the default icon, the non-member
        // layout and an error toast.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            LorroLin.MGPLogger.LogInfo("******UserCenterWindow 刷新用户信息");
            {
                UserNumber.gameObject.SetActive(true);
                Login_Button.gameObject.SetActive(false);
            }
            if (SingletonSuperMono<AccountManager>.Instance.DetailUserInfo != null)
            {
                if (!string.IsNullOrEmpty(SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.sname))
                {
                    UserNumber.text = SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.sname;
                    // The full nickname is assigned before the ellipsis helper runs. If the helper
                    // throws, the untruncated name stays on screen and only an error is logged.
                    try
                    {
                        UnityTextHelper.SetTextWithEllipsis(UserNumber, SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.sname); //昵称长度截取
                    }
                    catch (Exception e)
                    {
                        LorroLin.MGPLogger.LogError("Sname Error:" + SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.sname + "->" + e.Message);
                    }
                }
                //获取头像
                if (!string.IsNullOrEmpty(SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.picture))
                {
                    // The avatar is fetched asynchronously and set when the texture arrives, so
                    // the previous texture stays until then.
                    RequestCenter.GetTexture(SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.picture, (Texture2D texture) =>
                   {
                       UserIcon.texture = texture;
                   }, null, true);
                }
                else
                {
                    UserIcon.texture = DefaultIcon;
                }
                //验证用户会员状态
                if (SingletonSuperMono<AccountManager>.Instance.MemberInfo != null)
                {
                    // Each branch picks a UserShowState layout. Example: Member_5G passes isvip
                    // true and sprite index 1 for both badges, so the first badge shows, the
                    // nickname moves to y -270 and the MemberShipButton child is hidden.
                    // Member_Not and the default use index 0 with the first badge hidden and the
                    // nickname at y -294. In both, the level-up button shows only when
                    // UsermemberOrderState is true. Member_VR_Trial changes nothing and leaves the
                    // header as last drawn.
                    switch (SingletonSuperMono<AccountManager>.Instance.MemberInfo.memberType)
                    {
                        //会员类型
                        case MemberType.Member_VR:
                            //会员
                            //会员处理5G购买状态
                            GetCanCheckBackShow();
                            break;
                        case MemberType.Member_VR_Trial:
                            break;
                        case MemberType.Member_5G:
                            levelUpText.text = "升级VR会员";
                            UserShowState(UsermemberOrderState, false, true, true, 1, 1, "5G畅玩包", "5G畅玩用户专享", true);
                            break;
                        case MemberType.Member_Not:
                            levelUpText.text = "开通VR会员";
                            UserShowState(UsermemberOrderState, false, false, true, 0, 0, "VIP会员中心", "畅享专属片库", false);
                            break;
                        case MemberType.Not_Login:
                            ShowNotLogin();
                            break;
                        default:
                            levelUpText.text = "升级VR会员";
                            UserShowState(UsermemberOrderState, false, false, true, 0, 0, "VIP会员中心", "畅享专属片库", false);
                            break;
                    }
                }
                else
                {
                    levelUpText.text = "开通VR会员";
                    UserShowState(UsermemberOrderState, false, false, true, 0, 0, "VIP会员中心", "畅享专属片库", false);
                }
            }
            else
            {
                levelUpText.text = "开通VR会员";
                UserNumber.text = UnityTextHelper.SetMobile(SingletonSuperMono<AccountManager>.Instance?.secondTokenData?.mobile);
                UserIcon.texture = DefaultIcon;
                UserShowState(UsermemberOrderState, false, false, true, 0, 0, "VIP会员中心", "畅享专属片库", false);
                Toast.Instance.ShowToast("获取用户信息失败", 2);
            }
        }
        else
        {
            ShowNotLogin();
        }
    }

    // 会员有效期文本
    public string InDateStr()
    {
        // Returns the expiry label only for a term that parses to a time later than now, formatted
        // as yyyy-MM-dd. A parsed past term returns an empty string and asks AccountManager for a
        // user-info refresh, and an unparseable term also returns empty. MemberInfo has to be
        // non-null because its term is read directly.
        string date = "";
        if (DateTime.TryParse(SingletonSuperMono<AccountManager>.Instance.MemberInfo.term, out DateTime dateTime))
        {
            if (dateTime > DateTime.Now)
            {
                date = string.Format("VR会员有效期：{0}", dateTime.ToString("yyyy-MM-dd"));
            }
            else
            {
                SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
            }
        }
        else
        {
            date = "";
        }
        return date;
    }

    // 会员信息自动续费
    public void GetCanCheckBackShow()
    {
        // For a VR member, the first entry of CanCheckBackInfo decides the second badge text. With
        // no entry or no contracts, the header shows the VIP layout with the expiry label, and the
        // subscribe button follows UsermemberOrderState.
        if (SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo == null || SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo.Count == 0 || SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].fullcontracts == null || SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].fullcontracts.Count == 0)
        {
            UserShowState(false, UsermemberOrderState, true, true, 0, 0, "VIP会员中心", InDateStr(), false);
            return;
        }
        // 判断用户是否有VIP权限
        if (SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].fullcontracts[SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].temp].memberTypeValue != MemberType.Member_VR)
        {
            // 用户不是VIP无法判断是否开启自动续费权限，但有VIP中心权限
            UserShowState(false, UsermemberOrderState, true, true, 0, 0, "VIP会员中心", InDateStr(), false);
            return;
        }
        //serviceTag 为”2“时表示开启了自动续费
        if (SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].fullcontracts[SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].temp].serviceTag == "2")
        {
            // Both auto-renew outcomes hide the subscribe button regardless of
            // UsermemberOrderState, and only the second badge text differs. The contract is chosen
            // by the first entry's temp field used as an index, so temp must be a valid index into
            // fullcontracts.
            UserShowState(false, false, true, true, 0, 0, "VIP会员中心", "已开通自动续费", false);
        }
        else
        {
            UserShowState(false, false, true, true, 0, 0, "VIP会员中心", InDateStr(), false);
        }
    }
    //显示未登录状态
    private void ShowNotLogin()
    {
        // Logged-out layout: default avatar, the login button in place of the nickname, level-up,
        // subscribe and first badge hidden, the second badge on sprite 0, and the MemberShipButton
        // child shown.
        UserIcon.texture = DefaultIcon;
        {
            UserNumber.gameObject.SetActive(false);
            Login_Button.gameObject.SetActive(true);
        }
        UserShowState(false, false, false, true, 0, 0, "VIP会员中心", "畅享专属片库", false);
    }
    //显示用户状态
    public void UserShowState(bool novr, bool subscribe, bool isvip, bool iconsstate2, int icons1, int icons2, string text1, string text2, bool is5g)
    {
        // Parameters map one to one onto the header. novr shows the level-up button and subscribe
        // the subscribe button. isvip and iconsstate2 show the two badges, and icons1 and icons2
        // index the sprite arrays and must be within their bounds. text1 and text2 fill the
        // titles, and is5g hides the MemberShipButton child. isvip also raises the nickname by 24
        // units when true.
        levelUpButton.gameObject.SetActive(novr);
        subscribeButton.gameObject.SetActive(subscribe);
        memberIcons1.gameObject.SetActive(isvip);
        memberIcons2.gameObject.SetActive(iconsstate2);
        memberIcons1.sprite = spritesMemberIcons1[icons1];
        memberIcons2.sprite = spritesMemberIcons2[icons2];
        membertitleText1.text = text1;
        membertitleText2.text = text2;
        if (isvip)
        {
            UserNumber.GetComponent<RectTransform>().anchoredPosition = new Vector2(184, -270);
        }
        else
        {
            UserNumber.GetComponent<RectTransform>().anchoredPosition = new Vector2(184, -294);
        }
        MemberShip_Button.transform.Find("MemberShipButton").gameObject.SetActive(!is5g);
    }

    /// <summary>
    /// Sends one statistics event per call with a fixed location id and the given page type, and
    /// callers decide when a click counts.
    /// </summary>
    private void ksLogUserCenterButtonClickEvent(UserCenterTargetPageType pageType)
    {
        MGPStatistics.SendCustomEvent(new UserCenterButtonClickEvent
        {
            @params = new UserCenterButtonClickEvent.EventParams
            {
                location = "9f15b50a0ffe4b4a95f13218f4866d69",
                PageType = pageType
            }
        });
    }
    /// <summary>
    /// 充值成功，刷新
    /// </summary>
    /// <param name="paySuccess"></param>
    private void payResultDidAcion(bool paySuccess)
    {
        // Only a successful result asks for a refresh, and failures leave the header unchanged.
        if (paySuccess)
        {
            SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
        }
    }
    /// <summary>
    /// iOS内购后用户中心会员信息更新
    /// </summary>
    /// <param name="message"></param>
    private void userCenterIAPPayCallBack(AbstractNotificationMessage message)
    {
        if (message.messageName == "pay_callback_message")
        {
            // Success asks AccountManager for a refresh, the same step payResultDidAcion takes for
            // PaymentBusiness results, and failure is only logged.
            var iapPayMessage = message as PayCallbaclMessage;
            if (iapPayMessage.isSuccess)
            {
                LorroLin.MGPLogger.LogInfo("IOS pay success");
                SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
            }
            else
            {
                LorroLin.MGPLogger.LogInfo("IOS pay fail");
            }
        }
    }
}
