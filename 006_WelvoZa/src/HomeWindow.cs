/*
 * Drives the home screen: a paged marquee of home pages, a navigation bar and channel list fed
 * from the same navigation data, a user name and avatar header, an offline tip and controller
 * touch-pad paging. OnWindowShow calls Refresh, which asks HomeWindowBusinessManger for navigation
 * data; OnGetNavigationBarData stores the page count and passes the data to NavigationBar and
 * AllChannelsView. When the navigation bar then raises a state change, the first one after a
 * refresh hands this window to the marquee as its delegate and reloads it, and later ones step the
 * marquee page by page. The marquee builds cells through GetMarqueeListCount and GetMarqueeItem,
 * and each cell's content arrives later through BindData. Handlers added in OnWindowShow are
 * removed in OnWindowHide; those added in Start and Awake are removed in OnDestroy.
 */
using DG.Tweening;
using IxvoRa.Class;
using IxvoRa.Method;
using WelvoZa.NetWork;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using WelvoZa;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LorroLin;

public class HomeWindow : WindowBase, IMarqueeDelegate
{
    public MarqueeGroup marqueeGroup;
    public NavigationBar NavigationBar;
    public AllChannelsView AllChannelsView;
    public RefreshButton refreshBtn;
    /// <summary>
    /// While true, the next navigation bar click reloads the marquee instead of turning pages;
    /// Refresh sets it and the first such click clears it.
    /// </summary>
    bool isFirstLoadData = true;
    /// <summary>
    /// Set by a login notification so the next OnWindowShow refreshes even when the marquee already
    /// has pages.
    /// </summary>
    bool isLoginStateChanged = false;

    private int pageCount;  //跑马灯的总数

    /// <summary>
    /// Read by RefreshCurrPage and the touch-pad paging methods to know which page to rebind or
    /// move from.
    /// </summary>
    private int currPageIndex = 0;  //当前跑马灯的位置

    public GameObject noNetTip;    //无网络的提示

    public Button searchBtn;

    public Button filderBtn;

    [SerializeField]
    public HorizontalLayoutGroup TopList;

    public Texture defaultTexture;
    public RawImage headImage;

    public GameObject vipicon;

    public Text userNameTxt;

    public Button ExitBtn;

    public GameObject ExitTip;

    public FirstPageBtnThreeState ExitFpbts;

    public Button handleBtn;

    public Button handleHighlightBtn;

    public GameObject changeHandlePanel;

    public GameObject changeHeadPanel;

    private void Start()
    {
        // These subscriptions last for the window's lifetime and are undone in OnDestroy, unlike
        // the ones in OnWindowShow, which are undone on every hide.
        ExitBtn.onClick.AddListener(OnBackButtonClick);

        ExitFpbts.PointEnterCallBack += OnShowExitTip;
        ExitFpbts.PointExitCallBack += OnHideExitTip;
        AccountManager.Instance.OnGetCanCheckBackInfoCallback += OnGetCanCheckBackInfoCallback;
        if (NavigationBar != null)
        {
            NavigationBar.DownNavGroup.NavBarStateChange += OnNavigationBarItemClick;
            // Both handlers share one event and run in the order they were added, so this window
            // reacts to a click before AllChannelsView does.
            NavigationBar.DownNavGroup.NavBarStateChange += AllChannelsView.OnNavigationBarClick;
        }

        handleBtn.onClick.AddListener(OnClickHandlButton);

        handleHighlightBtn.onClick.AddListener(OnClickHandlHightLightButton);

        // Removed again in OnRelease together with the other notification observers.
        NotificationCenter.Instance.AddObsever("NoloC1Controller_TouchPad", OnControllerTouchPad);
    }

    protected override void OnWindowShow()
    {
        MainScenceModeManager.Instance.HomeEnter = true;
        // Each show replaces the business manager's handler with a new one, and OnWindowHide
        // destroys it again.
        HomeWindowBusinessManger.Instance.legoApiHander = new MGPVRLegoApiHandler();
        NotificationCenter.Instance.AddObsever("Changed_state_wifi_PBRequest", OnWifiChange);

        refreshBtn.OnClickListener += RefreshCurrPage;

        ShowUserInfo();

        marqueeGroup.PageNumAction += OnPageNumberChanged;
        marqueeGroup.PageNumeberChangeAction += OnPageNumeberChange;

        if (AllChannelsView != null)
        {
            AllChannelsView.changeNavBarState += NavigationBar.Changestate;
        }

        // Pages are only requested again when none are loaded or the login state changed;
        // otherwise the existing pages stay, and they are cleared only if the network is down.
        if ((marqueeGroup.isEmpty() == true || isLoginStateChanged == true))
        {
            isLoginStateChanged = false;
            Refresh();
        }
        else if (!IxvoRa.Class.SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect) //证明无网络状态
        {
            marqueeGroup.ClearMarquee();
        }

        //检测网络
        noNetTip.SetActive(!IxvoRa.Class.SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect);

        searchBtn.onClick.AddListener(OnSearchButtonClick);

        filderBtn.onClick.AddListener(OnFilterButtonClick);

        // Panels opened by the handle buttons are always closed when the window shows.
        if (changeHandlePanel.activeSelf)
        {
            changeHandlePanel.SetActive(false);
        }

        if (changeHeadPanel.activeSelf)
        {
            changeHeadPanel.SetActive(false);
        }

        // Shows exactly one of the two handle buttons, depending on whether the C1 controller is
        // set.
        if (NoloC1Manager.Instance.IsSetC1Controll)
        {
            handleBtn.gameObject.SetActive(false);

            handleHighlightBtn.gameObject.SetActive(true);
        }
        else
        {
            handleBtn.gameObject.SetActive(true);

            handleHighlightBtn.gameObject.SetActive(false);
        }
    }

    private void OnSearchButtonClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.CardBoardSearchWindow);
    }

    private void OnFilterButtonClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.MoreFilterWindow);
    }

    protected override void OnWindowHide()
    {
        // The bool test skips destruction when the handler is missing or already destroyed.
        if (HomeWindowBusinessManger.Instance.legoApiHander)
        {
            GameObject.Destroy(HomeWindowBusinessManger.Instance.legoApiHander);
        }

        refreshBtn.OnClickListener -= RefreshCurrPage;

        marqueeGroup.PageNumAction -= OnPageNumberChanged;
        marqueeGroup.PageNumeberChangeAction -= OnPageNumeberChange;
        if (AllChannelsView != null)
        {
            AllChannelsView.changeNavBarState -= NavigationBar.Changestate;
        }

        StopAllCoroutines();

        searchBtn.onClick.RemoveListener(OnSearchButtonClick);

        filderBtn.onClick.RemoveListener(OnFilterButtonClick);
    }

    void OnEnable()
    {
        // The check prevents a second registration when the component is enabled again after
        // OnWindowShow has already registered.
        if( !SingletonSuperMono<NotificationCenter>.Instance.hasEvent("Changed_state_wifi_PBRequest") )
        {
            NotificationCenter.Instance.AddObsever("Changed_state_wifi_PBRequest", OnWifiChange);
        }

    }

    #region IMarqueeDelegate

    /// <summary>
    /// Set only in OnGetNavigationBarData, so it is 0 until the first navigation data arrives.
    /// </summary>
    public int GetMarqueeListCount()
    {
        return this.pageCount;
    }

    /// <summary>
    /// The cell is returned at once with no content; BindData fills it when the page request
    /// completes. The index is appended to its name, and unfocused cells are drawn at 0.8 alpha.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        HomePageMarqueeCell cell = group.GetPrefabInstance(group.marqueeCellPrefab) as HomePageMarqueeCell;
        cell.SetUnfocusAlpha(0.8f);
        cell.name += index;
        BindData(cell, HomeWindowBusinessManger.Instance.GetHomePageId(index), HomeWindowBusinessManger.Instance.GetHomePageTitle(index));

        MGPLogger.LogInfo("HomeWindow GetMarqueeItem index " + index);
        return cell;
    }

    /// <summary>
    /// Asynchronous: the callback runs when the page data arrives, renames the page's first group
    /// to the navigation title, then fills the cell and moves it under this window at unit scale. A
    /// null cell is skipped.
    /// </summary>
    private void BindData(HomePageMarqueeCell cell, string pageId, string title)
    {
        HomeWindowBusinessManger.Instance.GetHomePageData(pageId, delegate (PageModel compData)
        {
            if (compData.groups != null && compData.groups.Count > 0)
            {
                compData.groups[0].name = title;
            }
            if (cell != null)
            {
                cell.SetData(compData);

                cell.transform.SetParent(transform);
                cell.transform.localScale = Vector3.one;
            }
        });
    }

    #endregion
    #region MonoBehaviour
    void Awake()
    {
        // Registering in Awake means login changes are caught even before the window is first
        // shown.
        OnCreate();
    }
    private void OnDestroy()
    {
        ExitBtn.onClick.RemoveListener(OnBackButtonClick);

        ExitFpbts.PointEnterCallBack -= OnShowExitTip;
        ExitFpbts.PointExitCallBack -= OnHideExitTip;

        if (NavigationBar != null)
        {
            NavigationBar.DownNavGroup.NavBarStateChange -= OnNavigationBarItemClick;
            NavigationBar.DownNavGroup.NavBarStateChange -= AllChannelsView.OnNavigationBarClick;
        }

        OnRelease();

        // AccountManager may already be gone during teardown, so the unsubscribe is guarded.
        if (SingletonSuperMono<AccountManager>.Instance != null)
        {
            AccountManager.Instance.OnGetCanCheckBackInfoCallback -= OnGetCanCheckBackInfoCallback;
        }

    }
    #endregion

    private void OnCreate()
    {
        NotificationCenter.Instance.AddObsever("login_status_changed", OnLoginStateChanged);
    }

    private void OnRelease()
    {
        if (SingletonSuperMono<NotificationCenter>.Instance != null)
        {
            NotificationCenter.Instance.RemoveObsever("login_status_changed", OnLoginStateChanged);
            NotificationCenter.Instance.RemoveObsever("Changed_state_wifi_PBRequest", OnWifiChange);
            NotificationCenter.Instance.RemoveObsever("NoloC1Controller_TouchPad", OnControllerTouchPad);
        }
            
    }

    private void Refresh()
    {
        // With no network, the page list is cleared and no request is sent.
        if (!IxvoRa.Class.SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect) //证明无网络状态
        {
            noNetTip.SetActive(true);
            marqueeGroup.ClearMarquee();
            return;
        }

        // Reset so that the next navigation bar state change reloads the marquee from the new data
        // instead of turning pages.
        isFirstLoadData = true;
        // If the business manager instance is null, nothing is requested and the marquee stays as
        // it is.
        HomeWindowBusinessManger.Instance?.GetNavigationBarData(OnGetNavigationBarData);
    }

    void RefreshCurrPage()
    {
        // Rebinds the visible cell in place with the data for currPageIndex instead of rebuilding
        // the marquee.
        var cell = marqueeGroup.GetCurrentMarquee() as HomePageMarqueeCell;
        BindData(cell, HomeWindowBusinessManger.Instance.GetHomePageId(currPageIndex), HomeWindowBusinessManger.Instance.GetHomePageTitle(currPageIndex));
    }

    private void OnGetNavigationBarData(NavigationBarDataModel data)
    {
        // The count is stored before the views are updated, so it stays current even if SetData
        // throws; such exceptions are only logged.
        pageCount = data.data.Count;
        MGPLogger.LogInfo("HomeWindow OnGetNavigationBarData total page: " + pageCount);
        try
        {
            if (NavigationBar != null)
            {
                NavigationBar.SetData(data);

            }

            if (AllChannelsView != null)
            { 
                AllChannelsView.SetData(data);
            }
        }
        catch (Exception e)
        {
            LorroLin.MGPLogger.LogError(e.StackTrace);
        }

    }

    /// <summary>
    /// Clicks with ReceiveMessage false are ignored.
    /// </summary>
    private void OnNavigationBarItemClick(string pageId, bool ReceiveMessage)
    {
        if (VerificationUtils.IsNullOrEmpty(pageId))
        {
            MGPLogger.LogError("pageId is null!");
            return;
        }

        if (ReceiveMessage)
        {
            // FindIndex returns -1 for an unknown page id; the manager returns 0 when no
            // navigation data is loaded.
            var index = HomeWindowBusinessManger.Instance.GetHomePageIndex(pageId);

            if (isFirstLoadData)
            {
                isFirstLoadData = false;
                if (index >= 0 && marqueeGroup != null)
                {
                    marqueeGroup.SetMarqueeDelegate(this);
                    marqueeGroup.ReloadMarquee(index);
                }
            }
            else
            {
                // Steps one page at a time from the current index. Example: currentIndex 1 and
                // index 3 calls TurnNext twice; index 0 calls TurnPrevious once; an equal index
                // turns nothing.
                if (index > marqueeGroup.currentIndex)
                {
                    for (int i = marqueeGroup.currentIndex; i < index; i++)
                    {
                        marqueeGroup.TurnNext();
                    }
                }
                else
                {
                    for (int i = marqueeGroup.currentIndex; i > index; i--)
                    {
                        marqueeGroup.TurnPrevious();
                    }
                }
            }
        }
    }

    private void OnWifiChange(AbstractNotificationMessage message)
    {
        // Only WiFiChangedMessage is handled. A non-zero value hides the tip and refreshes; zero
        // shows the tip and clears the marquee.
        if (message is WiFiChangedMessage)
        {
            if (((WiFiChangedMessage)message).value != 0)
            {
                if (noNetTip != null)
                {
                    noNetTip.SetActive(false);
                }
                Refresh();
            }

            else
            {
                noNetTip.SetActive(true);
                marqueeGroup.ClearMarquee();
            }
        }
    }


    void OnPageNumberChanged(int currIndex, int totalPage)
    {
        // totalPage is ignored; only the current index is kept.
        this.currPageIndex = currIndex;
    }

    private void OnPageNumeberChange(int pageIndex)
    {
        if (NavigationBar != null)
        {
            NavigationBar.OnPageChanged(pageIndex);
        }
    }
    #region Action

    void OnLoginStateChanged(AbstractNotificationMessage message)
    {
        if (message.messageName == "login_status_changed")
        {
            MGPLogger.LogInfo("OnLoginStateChanged");

            isLoginStateChanged = true;
            // Refreshes right away only when the home window is on top of the stack; otherwise the
            // flag makes the next OnWindowShow refresh.
            if (WindowManager.Instance.windowStack.Peek() == PageID.HomeWindow)
            {
                Refresh();
            }
        }
    }
    #endregion
    #region BaseWindow

    public override void OnWindowResume()
    {
    }

    public override void OnWindowDestory()
    {
        GameObject.Destroy(gameObject);
    }

    public void OnBackButtonClick()
    {
        // Clears the window stack back to the channel window, then runs the native back action.
        WindowManager.Instance.ClearWindowToChanel();
        MGCardBoardNative.BackAction();
    }


    #endregion

    public void OnShowExitTip()
    {
        // The tip shows only while the exit button sits at ExitFpbts.localPos. The gaze time is
        // raised to 4 here, and OnHideExitTip sets it back to 3.
        if (ExitBtn.transform.localPosition == ExitFpbts.localPos)
        {
            FindObjectOfType<VlaStandaloneInputModule>().GazeInput.GAZE_TIME = 4f;
            ExitTip.SetActive(true);
        }
       
    }

    public void OnHideExitTip()
    {
        VlaStandaloneInputModule input = FindObjectOfType<VlaStandaloneInputModule>();
        if (input != null)
        {
            input.GazeInput.GAZE_TIME = 3f;
        }     
        ExitTip.SetActive(false);
    }

    private void OnGetCanCheckBackInfoCallback(List<CanCheckBackInfoModel> cancheckbackInfo)
    {
        ShowUserInfo();
    }

    /// <summary>
    /// Starts from a hidden name and VIP icon with the size fitter on. A logged-in user with
    /// details gets their name and either a downloaded picture or the default texture. Without
    /// details, the name comes from the mobile number via UnityTextHelper.SetMobile. Logged-out
    /// users see no name. TextWidthControl then lays out the header.
    /// </summary>
    private void ShowUserInfo()
    {
        userNameTxt.gameObject.SetActive(false);
        vipicon.SetActive(false);
        userNameTxt.GetComponent<ContentSizeFitter>().enabled = true;

        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            MGPLogger.LogInfo("******HomeWindow 刷新用户信息");

            userNameTxt.gameObject.SetActive(true);
            if (SingletonSuperMono<AccountManager>.Instance.DetailUserInfo != null)
            {
                userNameTxt.text = SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.sname;

                if (!string.IsNullOrEmpty(SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.picture))
                {
                    // The texture is applied whenever the download callback runs, after this
                    // method has returned.
                    RequestCenter.GetTexture(SingletonSuperMono<AccountManager>.Instance.DetailUserInfo.picture, delegate (Texture2D texture)
                    {
                        headImage.texture = texture;
                    });
                }
                else
                {
                    headImage.texture = defaultTexture;
                }
            }
            else
            {
                userNameTxt.text = UnityTextHelper.SetMobile(SingletonSuperMono<AccountManager>.Instance?.secondTokenData?.mobile);
                headImage.texture = defaultTexture;
            }
        }

        else
        {
            userNameTxt.gameObject.SetActive(false);
        }

        StaticCoroutine.StartCoroutine(TextWidthControl());

    }

    /// <summary>
    /// Measures the name with the size fitter, clamps and ellipsizes it if it is too wide, adds the
    /// VIP or normal color tag, then re-fits and right-aligns the top list.
    /// </summary>
    IEnumerator TextWidthControl()
    {
        //等待激活homewindow才可以强制刷新否则会报错
        yield return new WaitUntil(() =>
        {
            return gameObject.activeSelf;
        });

        ContentSizeFitter TopListFitter = userNameTxt.GetComponent<ContentSizeFitter>();

        TopListFitter.SetLayoutHorizontal();

        LayoutRebuilder.ForceRebuildLayoutImmediate(userNameTxt.rectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(TopList.GetComponent<RectTransform>());

        TopListFitter.enabled = false;
        // Example: a name measured at 300 wide is clamped to 226 by 52 and cut with an ellipsis;
        // one at 200 keeps its width.
        if (userNameTxt.rectTransform.sizeDelta.x > 226f)
        {
            userNameTxt.rectTransform.sizeDelta = new Vector2(226, 52);
            try
            {
                UnityTextHelper.SetTextWithEllipsis(userNameTxt, userNameTxt.text);
            }
            catch (Exception e)
            {
                MGPLogger.LogError("Sname Error:" + userNameTxt.text + "->" + e.Message);
            }
        }

        // The color tags are added after ellipsizing, so they are never cut off. VIP status needs
        // MemberInfo to be non-null.
        if (SingletonSuperMono<AccountManager>.Instance.MemberInfo != null && SingletonSuperMono<AccountManager>.Instance.MemberInfo.rights.isVip)
        {
            vipicon.SetActive(true);

            userNameTxt.text = "<color=#D1A081>" + userNameTxt.text + "</color>";
        }
        else
        {
            vipicon.SetActive(false);

            userNameTxt.text = "<color=#C6C6C6>" + userNameTxt.text + "</color>";
        }

        // The fitter is switched back on so the rect fits the final text, and then the top list is
        // rebuilt with right alignment.
        TopListFitter.enabled = true;

        TopListFitter.SetLayoutHorizontal();

        LayoutRebuilder.ForceRebuildLayoutImmediate(userNameTxt.rectTransform);

        TopList.childAlignment = TextAnchor.MiddleRight;
        TopList.SetLayoutHorizontal();
        LayoutRebuilder.ForceRebuildLayoutImmediate(TopList.GetComponent<RectTransform>());
    }

    private void OnClickHandlButton()
    {
        // Disables the exit button and its three-state handler while the handle panel is open;
        // nothing here enables them again.
        changeHandlePanel.SetActive(true);
        ExitBtn.enabled = false;
        ExitBtn.GetComponent<FirstPageBtnThreeState>().enabled = false ;
    }

    private void OnClickHandlHightLightButton()
    {
        changeHeadPanel.SetActive(true);
    }

    private void OnControllerTouchPad(AbstractNotificationMessage message)
    {
  
        if (message.messageName == "NoloC1Controller_TouchPad")
        {
            //touchpad 左右滑

            NoloC1ControllerTouchPadMessage tPadMsg = (NoloC1ControllerTouchPadMessage)message;
            // dirction 1 pages left and 0 pages right; any other value is ignored.
            if (tPadMsg.dirction == 1)
            {
                ChangeToLeftPage();

            }
            else if (tPadMsg.dirction == 0)
            {
                ChangeToRightPage();
            }
        }
    }

    void ChangeToLeftPage()
    {
        // Example: at index 0 nothing happens; at index 2 the navigation bar is told page 1,
        // currPageIndex becomes 1, and the marquee turns back once.
        if (currPageIndex != 0 )
        {
            OnPageNumeberChange(currPageIndex - 1);
            OnPageNumberChanged(currPageIndex - 1, marqueeGroup.marqueeTotalCount);

            marqueeGroup.TurnPrevious();
        }
    }

    void ChangeToRightPage()
    {
        // Bounded by marqueeTotalCount: with 5 pages, index 4 cannot move right.
        if ((currPageIndex + 1) < marqueeGroup.marqueeTotalCount)
        {
            OnPageNumeberChange(currPageIndex + 1);
            OnPageNumberChanged(currPageIndex + 1, marqueeGroup.marqueeTotalCount);

            marqueeGroup.TurnNext();
        }
    }

    void Update()
    {
    }
}
