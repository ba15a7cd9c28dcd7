/*
 * Manages UI pages, pop-up dialogs and toasts in two modes chosen by which Init overload runs.
 * Pages are identified by PageID, mapped to prefab names, loaded from Resources once and cached,
 * and tracked on a stack whose top is the visible page. In launcher mode (Init()), showing a page
 * outside the returnable list clears the stack, and covered pages are only hidden. In app mode
 * (Init(Transform)), pages are never cleared by type: reopening a page already on the stack
 * destroys the pages above it, covered pages may fade out, and Escape goes to the top page.
 * Dialogs follow the same map-and-cache pattern with one current dialog, and showing or hiding one
 * switches raycasting between the dialog canvas and the page canvases.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using IxvoRa.Class;

/// <summary>
/// UI Window Manager 页面管理
/// </summary>
public class WindowManager : Singleton<WindowManager>
{
    /// <summary>
    /// Parent of every page transform. In app mode it is replaced through SetRoots when the canvas
    /// it pointed to has been destroyed.
    /// </summary>
    private Transform uiRoot;//ui 跟目录
    /// <summary>
    /// Default parent for both kinds of toast. In app mode it falls back to uiRoot when no
    /// HeadCanvas exists.
    /// </summary>
    private Transform headRoot;//Toast跟目录
    private Transform dialogRoot;//Dialog跟目录
    /// <summary>
    /// Set to the page that was on top whenever a page is covered or popped.
    /// </summary>
    public PageID PreviousPageID;//上一页面ID

    /// <summary>
    /// The top entry is the page on screen. In app mode each PageID appears at most once, because
    /// ShowPage unwinds to an existing entry instead of pushing it again.
    /// </summary>
    public Stack<PageID> windowStack;//窗口堆栈
    /// <summary>
    /// Read only on the launcher-mode paths (ShowPage and ShowWindow). App-mode ShowPage never
    /// consults it.
    /// </summary>
    private List<PageID> returnablePage;//可回退页面
    /// <summary>
    /// Several PageIDs may share one prefab name. The cache is keyed by PageID, so each of them
    /// still gets its own instance.
    /// </summary>
    private Dictionary<PageID, string> windowNameDic;//PageId与Window预制体名字
    /// <summary>
    /// Holds one instance per PageID. A cached entry that Unity has destroyed compares equal to
    /// null and is instantiated again on the next lookup.
    /// </summary>
    private Dictionary<PageID, WindowBase> cachedWindow;//缓存创建后的UI窗口
    private Dictionary<DialogEnum, string> dialogNameDic;//DialogEnum和Dialog预制体名字
    /// <summary>
    /// Holds one instance per DialogEnum, with the same re-creation rule as cachedWindow.
    /// </summary>
    private Dictionary<DialogEnum, DialogBase> cachedDialog;//缓存当前的Dialog
    private SettingsBusiness settingsBusiness;
    /// <summary>
    /// At most one dialog is current. ShowDialog hides the previous one before setting this.
    /// </summary>
    private DialogBase currentDialog;//当前显示的Dialog
    private bool launcherMode;//由 Init() 初始化的学习机(Launcher)窗口；Init(Transform) 为应用窗口

    /// <summary>
    /// 是否为学习机(Launcher)窗口: 头显输入(SDKEnvironment)只在此模式下初始化
    /// </summary>
    public bool IsLauncherMode
    {
        get { return launcherMode; }
    }

    /// <summary>
    /// 构造初始化
    /// </summary>
    public void Init()
    {
        // Collections are created only when null, so a repeated call keeps the existing stack and
        // caches.
        launcherMode = true;

        if (this.windowStack == null)
        {
            this.windowStack = new Stack<PageID>();
        }

        if (this.windowNameDic == null)
        {
            this.windowNameDic = new Dictionary<PageID, string>();
        }

        if (this.cachedWindow == null)
        {
            this.cachedWindow = new Dictionary<PageID, WindowBase>();
        }

        if (this.returnablePage == null)
        {
            this.returnablePage = new List<PageID>();
        }

        if (this.dialogNameDic == null)
        {
            this.dialogNameDic = new Dictionary<DialogEnum, string>();
        }

        if (this.cachedDialog == null)
        {
            this.cachedDialog = new Dictionary<DialogEnum, DialogBase>();
        }

        // GameObject.Find returns null when the object is missing or inactive, so launcher mode
        // needs all three canvases active in the scene, or .transform throws here.
        uiRoot = GameObject.Find("UICanvas").transform;
        headRoot = GameObject.Find("HeadCanvas").transform;
        dialogRoot = GameObject.Find("DialogCanvas").transform;

        // Dictionary.Add throws ArgumentException for a key already present, so these
        // registrations succeed only once per instance. Init(Transform) uses the indexer instead.
        windowNameDic.Add(PageID.HOT_POINT, "HotPointWindow");
        windowNameDic.Add(PageID.MORE_MOVIE, "MoreMovieWindow");
        windowNameDic.Add(PageID.MORETV, "MoreTVWindow");
        windowNameDic.Add(PageID.LOCAL_MOVIE, "LocalMovieWindow");
        windowNameDic.Add(PageID.APP_STORE, "AppStoreWindow");
        windowNameDic.Add(PageID.APP_Details, "DetailsWindow");
        windowNameDic.Add(PageID.LOCAL_APP, "LocalAppWindow");
        windowNameDic.Add(PageID.LOGIN, "UserLoginWindow");
        windowNameDic.Add(PageID.UserVideo, "UserVideoWindow");
        windowNameDic.Add(PageID.THEATRE, "TheatreWindowEntry");
        windowNameDic.Add(PageID.SEARCH, "SearchWindow");//搜索
        windowNameDic.Add(PageID.SEARCHRESOURCE, "SearchResourceWindow");
        windowNameDic.Add(PageID.APP_MANAGER, "AppManagerWindow");
        windowNameDic.Add(PageID.LIVE_BROADCAST, "LiveBroadcastWindow");
        windowNameDic.Add(PageID.APPOINTMENT, "AppointmentDetailsWindow");
        windowNameDic.Add(PageID.MOREFILTER, "MoreFilterWindow");
        windowNameDic.Add(PageID.PAYMENT, "PaymentWindow");
        windowNameDic.Add(PageID.CLOUDONSCHOOL, "CloudOnSchoolWindow");
        windowNameDic.Add(PageID.CLOUD_MOVICE, "CloudMovieWindow");

        // The version environment fills the returnable list. Any page it leaves out resets the
        // stack when shown in launcher mode.
        ChannelsEnvironment.Instance.GetVersionEnvironment().ReturnPageAdd(this.returnablePage);

        dialogNameDic.Add(DialogEnum.LOGIN, "LoginDialog");
        dialogNameDic.Add(DialogEnum.DOUBLE_BUTTON, "DoubleButtonDialog");
        dialogNameDic.Add(DialogEnum.SINGLE_BUTTON, "SingleButtonDialog");
        dialogNameDic.Add(DialogEnum.PAYMENT, "PaymentDialog");

        // Must come after the roots are found, because it reads uiRoot and dialogRoot.
        EnableCanvasRaycaster();

        //设置画布可用
        SDKEnvironment.Instance.GetHeadEnvironment().SetCanvasEventCamera();
    }

    /// <summary>
    /// 应用窗口初始化: 窗口挂在 uiRoot 下；页面都可回退，出栈的页面 OnWindowDestory，回到栈顶的页面 OnWindowResume
    /// </summary>
    /// <param name="uiRoot">窗口根节点</param>
    public void Init(Transform uiRoot)
    {
        launcherMode = false;
        // The ?? keeps state created by an earlier Init call instead of discarding it.
        this.windowStack = this.windowStack ?? new Stack<PageID>();
        this.windowNameDic = this.windowNameDic ?? new Dictionary<PageID, string>();
        this.cachedWindow = this.cachedWindow ?? new Dictionary<PageID, WindowBase>();
        this.returnablePage = this.returnablePage ?? new List<PageID>();
        this.dialogNameDic = this.dialogNameDic ?? new Dictionary<DialogEnum, string>();
        this.cachedDialog = this.cachedDialog ?? new Dictionary<DialogEnum, DialogBase>();

        SetRoots(uiRoot);

        // Indexer assignment overwrites existing entries, so IDs also registered by Init(), such
        // as APPOINTMENT or THEATRE, do not throw.
        windowNameDic[PageID.ChanelWindow] = "ChanelWindow";
        windowNameDic[PageID.HomeWindow] = "HomeWindow";
        windowNameDic[PageID.VideoPlayWindow] = "VideoPlayWindow";
        windowNameDic[PageID.H5ContentSupportWindow] = "ChanelWindowH5ContentSupportWindow";
        windowNameDic[PageID.SubscribeWindow] = "SubscribeWindow";
        windowNameDic[PageID.MemberShipWindow] = "MemberShipWindow";
        windowNameDic[PageID.PurchaseHistoryWindow] = "PurchaseHistoryWindow";
        windowNameDic[PageID.IOSPayMentWindow] = "IOSPayMentWindow";
        windowNameDic[PageID.UserCenterWindow] = "UserCenterWindow";
        windowNameDic[PageID.UserInfoWindow] = "UserInfoWindow";
        windowNameDic[PageID.SettingWindow] = "SettingWindow";
        windowNameDic[PageID.PermissionWindow] = "PermissionWindow";
        windowNameDic[PageID.NoloControllerGuideWindow] = "NoloControllerGuideWindow";
        windowNameDic[PageID.WebViewWindow] = "WebViewWindow";
        windowNameDic[PageID.SearchWindow] = "SearchWindow";
        windowNameDic[PageID.CardBoardSearchWindow] = "SearchWindowManagerCB";
        windowNameDic[PageID.CollectHistoryWindow] = "CollectHistoryWindow";
        windowNameDic[PageID.PlayHistoryWindow] = "PlayHistoryWindow";
        windowNameDic[PageID.SpecialWindow] = "SpecialSubjectWindow";
        // SpecialWindow and SpecialSubjectWindow load the same prefab but are cached as two
        // separate instances.
        windowNameDic[PageID.SpecialSubjectWindow] = "SpecialSubjectWindow";
        windowNameDic[PageID.MoreFilterWindow] = "MoreFilterWindow";
        windowNameDic[PageID.ALL_VIDEO] = "AllVideoWindow";
        windowNameDic[PageID.APPOINTMENT] = "AppointmentDetailsWindow";
        windowNameDic[PageID.LIVE_BROADCAST] = "LiveBroadcastWindow";
        windowNameDic[PageID.THEATRE] = "TheatreWindowEntry";

        // 返回键先交给栈顶页面处理
        InputManager.Instance.RegistKeyLisetner(KeyCode.Escape, OnBackKey);
    }

    /// <summary>
    /// 应用窗口的根节点: uiRoot 与同场景的 HeadCanvas、DialogCanvas(没有时用 uiRoot)
    /// </summary>
    private void SetRoots(Transform uiRoot)
    {
        // HeadCanvas and DialogCanvas are optional here. When either is absent, toasts or dialogs
        // are parented under uiRoot.
        this.uiRoot = uiRoot;
        GameObject headCanvas = GameObject.Find("HeadCanvas");
        headRoot = headCanvas != null ? headCanvas.transform : uiRoot;
        GameObject dialogCanvas = GameObject.Find("DialogCanvas");
        dialogRoot = dialogCanvas != null ? dialogCanvas.transform : uiRoot;
    }

    public void ShowPage(PageID pageID)
    {
        // Shows the page at the parent's origin with no rotation and unit scale.
        ShowPage(pageID, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    /// <summary>
    /// 把页面推进堆栈，并显示页面
    /// </summary>
    /// <param name="pageId"></param>
    public void ShowPage(PageID pageId, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        // App mode is forwarded with no bundle and no animations, so both public overloads reach
        // the same stack logic.
        if (!launcherMode)
        {
            ShowPage(pageId, null, null, null, localPosition, localRotation, localScale);
            return;
        }

        //当前页面不能压进压栈
        if (windowStack.Count != 0 && windowStack.Peek() == pageId)
        {
            return;
        }

        if (this.windowStack.Count != 0)
        {
            // The covered page is only hidden. It stays in the cache and is not destroyed.
            this.GetWindowFromPageID(windowStack.Peek()).HideWindow();
            this.PreviousPageID = windowStack.Peek();
        }

        //如果页面不为可返回页面，则清空栈
        if (!returnablePage.Contains(pageId))
        {
            // Example: the stack is [A, B] and C is not returnable. B is hidden, the stack is
            // cleared and C is pushed, giving [C]. A is dropped from the stack without any hide
            // call.
            windowStack.Clear();
        }

        this.windowStack.Push(pageId);

        // ShowWindow reads the top of the stack, which is pageId at this point.
        this.ShowWindow(windowStack.Peek(), localPosition, localRotation, localScale);
    }

    /// <summary>
    /// 带参数打开页面 (应用窗口)。inAnim 播放在打开的页面上，outAnim 播放在被盖住的页面上
    /// </summary>
    public void ShowPage(PageID pageId, Bundle bundle, IAnimation inAnim = null, IAnimation outAnim = null)
    {
        if (launcherMode)
        {
            // Launcher mode ignores the bundle and both animations.
            ShowPage(pageId);
            return;
        }

        ShowPage(pageId, bundle, inAnim, outAnim, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    private void ShowPage(PageID pageId, Bundle bundle, IAnimation inAnim, IAnimation outAnim, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        //当前页面不能压进压栈
        if (windowStack.Count != 0 && windowStack.Peek() == pageId)
        {
            return;
        }

        if (this.windowStack.Count != 0)
        {
            WindowBase coveredWindow = this.GetWindowFromPageID(windowStack.Peek());
            this.PreviousPageID = windowStack.Peek();
            // The covered window is null when its ID has no prefab name, and then hiding is
            // skipped.
            if (coveredWindow != null)
            {
                coveredWindow.HideWindow();
                // HideWindow runs first, then the window is deactivated, immediately or after
                // outAnim.
                CoverWindow(coveredWindow, outAnim);
            }
        }

        // 页面已在栈中: 关掉它上面的页面，让它回到栈顶
        if (windowStack.Contains(pageId))
        {
            // Example: the stack is [Home, Chanel, Search] and Chanel is shown. Search is covered,
            // then popped and destroyed. Chanel gets the bundle, is reactivated, resumed and
            // shown. inAnim is not played on this path.
            while (windowStack.Peek() != pageId)
            {
                WindowBase closedWindow = this.GetWindowFromPageID(windowStack.Pop());
                if (closedWindow != null)
                {
                    closedWindow.OnWindowDestory();
                }
            }

            WindowBase resumedWindow = this.GetWindowFromPageID(pageId);
            resumedWindow.param = bundle;
            resumedWindow.gameObject.SetActive(true);
            resumedWindow.ResumeWindow();
            resumedWindow.ShowWindow();
            return;
        }

        // The ID is pushed before the lookup, so a page with no mapping is popped straight back
        // off.
        this.windowStack.Push(pageId);

        var window = this.GetWindowFromPageID(pageId);
        if (window == null)
        {
            windowStack.Pop();
            return;
        }

        window.windowLocalPosition = localPosition;
        window.windowLocalRotation = localRotation;
        window.windowLocalScale = localScale;
        window.param = bundle;

        Transform transform = window.GetComponent<Transform>();
        // A destroyed Transform compares equal to null, so the pages are re-parented to the new
        // scene's UICanvas.
        if (this.uiRoot == null)
        {
            // 画布随场景切换销毁后，应用窗口挂到新场景的画布下
            SetRoots(GameObject.Find("UICanvas").transform);
        }
        transform.SetParent(this.uiRoot);
        transform.localPosition = window.windowLocalPosition;
        transform.localRotation = window.windowLocalRotation;
        transform.localScale = window.windowLocalScale;
        // Placing the page last among its siblings draws it above the other pages under uiRoot.
        transform.SetAsLastSibling();

        window.gameObject.SetActive(true);
        window.ShowWindow();
        if (inAnim != null)
        {
            // The in-animation starts after ShowWindow, once the page is active.
            inAnim.Start(window.gameObject);
        }
    }

    /// <summary>
    /// 被盖住的应用窗口在 outAnim 播完后(没有动画时立刻)隐藏
    /// </summary>
    private void CoverWindow(WindowBase window, IAnimation outAnim)
    {
        if (outAnim == null)
        {
            window.gameObject.SetActive(false);
            return;
        }

        // The listener runs when the fade ends, not when it starts.
        outAnim.SetCompleteListener(state =>
        {
            // The page may be on top again, or destroyed, by the time the fade ends.
            if (window != null && GetCurrentWindow() != window)
            {
                window.gameObject.SetActive(false);
            }
        }).Start(window.gameObject);
    }

    /// <summary>
    /// 栈顶页面
    /// </summary>
    public WindowBase GetCurrentWindow()
    {
        // Returns null on an empty stack. Otherwise the lookup may instantiate the top page if it
        // is not cached.
        if (windowStack == null || windowStack.Count == 0)
        {
            return null;
        }

        return GetWindowFromPageID(windowStack.Peek());
    }

    /// <summary>
    /// 栈顶页面ID (栈空时为默认值)
    /// </summary>
    public PageID GetCurrentPageId()
    {
        if (windowStack == null || windowStack.Count == 0)
        {
            // This is the enum's zero value, so an empty stack cannot be told apart from a page
            // that has that value.
            return default(PageID);
        }

        return windowStack.Peek();
    }

    /// <summary>
    /// 关掉频道页(ChanelWindow)与栈顶页面之间的所有页面；栈中没有频道页时关掉栈顶以下的所有页面
    /// </summary>
    public void ClearWindowToChanel()
    {
        // With fewer than two entries there is nothing between ChanelWindow and the top.
        if (windowStack == null || windowStack.Count < 2)
        {
            return;
        }

        // Example: [Home, Chanel, A, B, Top] becomes [Home, Chanel, Top], with B then A destroyed.
        // Without a Chanel entry, [Home, A, Top] becomes [Top]. The removed pages get
        // OnWindowDestory without HideWindow, and the top page is not re-shown.
        PageID topPageID = windowStack.Pop();
        while (windowStack.Count != 0 && windowStack.Peek() != PageID.ChanelWindow)
        {
            WindowBase closedWindow = this.GetWindowFromPageID(windowStack.Pop());
            if (closedWindow != null)
            {
                closedWindow.OnWindowDestory();
            }
        }

        windowStack.Push(topPageID);
    }

    /// <summary>
    /// 返回键: 栈顶页面不处理时返回上一页面
    /// </summary>
    private void OnBackKey()
    {
        WindowBase window = GetCurrentWindow();
        if (window == null)
        {
            return;
        }

        // 有弹框时返回键先关闭弹框
        if (DialogManager.Instance.HasActiveDialog())
        {
            DialogManager.Instance.HideDialog();
            return;
        }

        // A false result means the page did not handle back, so the stack is popped.
        // ReturnToPrevious only logs when fewer than two pages remain.
        if (!window.OnBackPressed())
        {
            ReturnToPrevious();
        }
    }

    public T ShowDialog<T>(DialogEnum dialogEnum) where T : DialogBase
    {
        return ShowDialog<T>(dialogEnum, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    public T ShowDialog<T>(DialogEnum dialogEnum, Vector3 localPosition, Quaternion localRotation, Vector3 localScale) where T : DialogBase
    {
        // Raycasting moves to the dialog canvas before the dialog appears, so the pages underneath
        // stop receiving pointer input.
        EnableDialogRaycaster();

        // The previous dialog is hidden even when the same enum is requested again. The same
        // cached instance is then shown again.
        if (currentDialog != null)
        {
            this.currentDialog.HideDialog();
            this.currentDialog = null;
        }

        // The enum must be registered in dialogNameDic. The instance is re-parented under
        // dialogRoot on every call.
        DialogBase dialog = this.GetDialogFromDialogEnum(dialogEnum);
        Transform tran = dialog.GetComponent<Transform>();
        tran.SetParent(dialogRoot);
        tran.localPosition = localPosition;
        tran.localRotation = localRotation;
        tran.localScale = localScale;
        tran.SetAsLastSibling();

        dialog.ShowDialog();
        this.currentDialog = dialog;
        // The cast with as gives null when the prefab is not a T, so callers depend on each enum
        // being paired with the matching dialog class.
        return this.currentDialog as T;
    }

    /// <summary>
    /// 显示确认取消对话框
    /// </summary>
    /// <param name="describeText">描述文字</param>
    /// <param name="confirmClick">确认点击</param>
    /// <param name="cancelClick">取消点击</param>
    public void ShowDialogDouble(string describeText, Action confirmClick, Action cancelClick, string yesString = "是", string noString = "否")
    {
        // The yes and no labels default to the built-in texts, and the dialog sits at the dialog
        // root's origin.
        ShowDialogDouble(describeText, confirmClick, cancelClick, yesString, noString, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    public void ShowDialogDouble(string describeText, Action confirmClick, Action cancelClick, string yesString, string noString, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        DoubleButtonDialog dialog = this.ShowDialog<DoubleButtonDialog>(DialogEnum.DOUBLE_BUTTON, localPosition, localRotation, localScale);
        dialog.Init(describeText, yesString, confirmClick, noString, cancelClick);
    }

    /// <summary>
    /// 显示确认对话框
    /// </summary>
    /// <param name="describeText">描述文字</param>
    /// <param name="confirmClick">确认点击</param>
    public void ShowDialogSingle(string describeText, Action confirmClick, string yesString)
    {
        SingleButtonDialog dialog = this.ShowDialog<SingleButtonDialog>(DialogEnum.SINGLE_BUTTON);
        dialog.Init(describeText, yesString, confirmClick);
    }

    public void HideDialog()
    {
        // Page raycasting is restored even when no dialog is current.
        EnableCanvasRaycaster();

        if (this.currentDialog != null)
        {
            this.currentDialog.HideDialog();
            this.currentDialog = null;
        }
    }

    /// <summary>
    /// 返回上一页面
    /// </summary>
    public void ReturnToPrevious()
    {
        // At least two entries are needed. Otherwise the error is logged and nothing changes.
        if (this.windowStack.Count < 2)
        {
            Debug.LogError("WindowStack can not return to previous " + this.windowStack.Count);
            return;
        }

        PageID currentPageID = this.windowStack.Pop();
        // In launcher mode the popped page is only hidden and stays cached.
        this.GetWindowFromPageID(currentPageID).HideWindow();
        this.PreviousPageID = currentPageID;

        if (!launcherMode)
        {
            // 应用窗口: 出栈的页面销毁，下面的页面恢复
            this.GetWindowFromPageID(currentPageID).OnWindowDestory();
            WindowBase resumedWindow = this.GetWindowFromPageID(windowStack.Peek());
            resumedWindow.gameObject.SetActive(true);
            resumedWindow.ResumeWindow();
            resumedWindow.ShowWindow();
            return;
        }

        // The transform stored when the page was last shown is reused, so the page reappears where
        // it was.
        var window = this.GetWindowFromPageID(windowStack.Peek());

        ShowWindow(windowStack.Peek(), window.windowLocalPosition, window.windowLocalRotation, window.windowLocalScale);
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    /// <param name="pageId">页面ID</param>
    private void ShowWindow(PageID pageId, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        // The window is taken from the top of the stack, not from pageId. Every caller passes the
        // top ID.
        var window = this.GetWindowFromPageID(windowStack.Peek());
        window.windowLocalPosition = localPosition;
        window.windowLocalRotation = localRotation;
        window.windowLocalScale = localScale;

        Transform transform = window.GetComponent<Transform>();
        transform.SetParent(this.uiRoot);
        transform.localPosition = window.windowLocalPosition;
        transform.localRotation = window.windowLocalRotation;
        transform.localScale = window.windowLocalScale;
        transform.SetSiblingIndex(-1);

        //如果页面为不为可返回页面，则清空快捷键捕获
        if (!returnablePage.Contains(pageId))
        {
            LormeroInputManager.Instance.ClearBackKey();
        }

        // The version environment receives the page ID before the page's own ShowWindow runs.
        ChannelsEnvironment.Instance.GetVersionEnvironment().IsShowTopMenuBar(pageId);
        ChannelsEnvironment.Instance.GetVersionEnvironment().IsShowSetExit(pageId);
        window.ShowWindow();
    }

    #region Toast
    public Vector3 pos;
    /// <summary>
    /// 当前显示的Toast
    /// </summary>
    private Toast currentToast;
    /// <summary>
    /// Only one toast is kept. A new call destroys the previous one. Example: height -20 and scale
    /// 1.5 place it 20 units below the parent's origin at scale (1.5, 1.5, 1.5).
    /// </summary>
    public Toast ShowToast(string text, float time = 2f, float height = -20, Transform head = null, float scale = 1.0f)
    {
        if (currentToast != null)
        {
            currentToast.Destroy();
        }
        // The prefab is loaded from Resources/Notification/Toast on every call.
        var toastObj = Resources.Load<Toast>("Notification/Toast");
        currentToast = UnityEngine.Object.Instantiate(toastObj);
        currentToast.SetText(text, time);
        // The callback clears currentToast when the toast ends, so the next call does not try to
        // destroy a toast that is already gone.
        currentToast.OnToastDestroy += OnToastDestroy;

        if (head == null)
        {
            currentToast.transform.SetParent(headRoot);
        }
        else
        {
            currentToast.transform.SetParent(head);
        }

        currentToast.transform.localPosition = new Vector3(0, height, 0);
        currentToast.transform.localRotation = Quaternion.identity;
        currentToast.transform.localScale = Vector3.one * scale;
        return currentToast;
    }
    private void OnToastDestroy()
    {
        // The handler is detached before the reference is dropped, so a later toast's destroy
        // event never reaches this one.
        currentToast.OnToastDestroy = null;
        currentToast = null;
    }
    #endregion

    #region 画质切换Toast
    private Toast currentPlayTypeToast;
    /// <summary>
    /// Uses its own slot, so it can coexist with a regular toast. It always sits under headRoot at
    /// height 20, above the regular toast's default of -20.
    /// </summary>
    public void ShowPlayTypeToast(string text, float time = 2f)
    {
        if (currentPlayTypeToast != null)
        {
            currentPlayTypeToast.Destroy();
        }
        var toastObj = Resources.Load<Toast>("Notification/Toast");
        currentPlayTypeToast = UnityEngine.Object.Instantiate(toastObj);
        currentPlayTypeToast.SetText(text, time);
        currentPlayTypeToast.OnPlayTypeToastDestroy += OnPlayTypeToastDestroy;
        currentPlayTypeToast.transform.SetParent(headRoot);
        currentPlayTypeToast.transform.localPosition = new Vector3(0, 20, 0);
        currentPlayTypeToast.transform.localRotation = Quaternion.identity;
        currentPlayTypeToast.transform.localScale = Vector3.one;
    }
    private void OnPlayTypeToastDestroy()
    {
        currentPlayTypeToast.OnPlayTypeToastDestroy = null;
        currentPlayTypeToast = null;
    }
    #endregion

    /// <summary>
    /// 通过DialogEnum获取DialogBase
    /// </summary>
    /// <param name="dialogEnum">弹框枚举</param>
    /// <returns>弹框</returns>
    private DialogBase GetDialogFromDialogEnum(DialogEnum dialogEnum)
    {
        // An unregistered enum logs an error and returns null.
        if (!dialogNameDic.ContainsKey(dialogEnum))
        {
            Debug.LogError("This Dialog Enum do not exist!!");
            return null;
        }

        string dialogName = dialogNameDic[dialogEnum];
        DialogBase dialog = null;

        if (cachedDialog.ContainsKey(dialogEnum))
        {
            dialog = cachedDialog[dialogEnum];
        }

        // Runs both when nothing is cached and when the cached dialog has been destroyed.
        // InitDialog runs once per new instance.
        if (dialog == null)
        {
            // Dialog prefabs load from Resources/Dialog/ followed by the mapped name.
            dialog = UnityEngine.Object.Instantiate(Resources.Load<DialogBase>("Dialog/" + dialogName));
            dialog.InitDialog();
            cachedDialog[dialogEnum] = dialog;
        }

        return dialog;
    }

    /// <summary>
    /// 通过PageID获取WindowBase
    /// </summary>
    /// <param name="pageId">页面ID</param>
    /// <returns>窗口</returns>
    public WindowBase GetWindowFromPageID(PageID pageId)
    {
        // An unmapped PageID logs an error and returns null, which the app-mode paths check for.
        if (!windowNameDic.ContainsKey(pageId))
        {
            Debug.LogError("This Window Enum do not exist!!");
            return null;
        }

        string windowName = windowNameDic[pageId];
        WindowBase window = null;

        if (cachedWindow.ContainsKey(pageId))
        {
            window = cachedWindow[pageId];
        }

        if (window == null)
        {
            // Window prefabs load from Resources/Window/ followed by the mapped name. The instance
            // is parented later, in ShowPage or ShowWindow.
            window = UnityEngine.Object.Instantiate(Resources.Load<WindowBase>("Window/" + windowName));
            cachedWindow[pageId] = window;
        }

        return window;
    }
    // 画布设置
    /// <summary>
    /// 启用Canvas Raycast
    /// </summary>
    public void EnableCanvasRaycaster()
    {
        // Mirror of EnableDialogRaycaster: the page canvases are turned on and the dialog canvas
        // off.
        EnableTheatreCanvasRaycaster();
        EnableSaloonCanvasRaycaster();

        SDKEnvironment.Instance.GetInputEnvironment().SetCanvasRaycast(dialogRoot.gameObject, false);
    }

    /// <summary>
    /// 启用对话框Canvas Raycast
    /// </summary>
    public void EnableDialogRaycaster()
    {
        DisableTheatreCanvasRaycaster();
        DisableSaloonCanvasRaycaster();

        SDKEnvironment.Instance.GetInputEnvironment().SetCanvasRaycast(dialogRoot.gameObject, true);
    }

    private void EnableSaloonCanvasRaycaster()
    {
        SDKEnvironment.Instance.GetInputEnvironment().SetCanvasRaycast(uiRoot.gameObject, true);
    }

    private void DisableSaloonCanvasRaycaster()
    {
        SDKEnvironment.Instance.GetInputEnvironment().SetCanvasRaycast(uiRoot.gameObject, false);
    }

    private void EnableTheatreCanvasRaycaster()
    {
        // Looked up by name on every call. GameObject.Find sees only active objects, so an
        // inactive or absent theatre window is skipped.
        GameObject theatreObj = GameObject.Find("TheatreWindow");
        if (theatreObj != null)
        {
            SDKEnvironment.Instance.GetInputEnvironment().SetCanvasRaycast(theatreObj, true);
        }
    }

    private void DisableTheatreCanvasRaycaster()
    {
        GameObject theatreObj = GameObject.Find("TheatreWindow");
        if (theatreObj != null)
        {
            SDKEnvironment.Instance.GetInputEnvironment().SetCanvasRaycast(theatreObj, false);
        }
    }
}
