/*
 * Drives an app store window whose content comes from requests sent through HTTPController. On
 * show, it subscribes to AppStoreBusiness and SettingsBusiness events and then asks for the
 * category list and for the featured-page check, handing callbacks that belong to the business
 * object. GetAppStoreTypeListCallBack builds the head toggles. CheckSelectPageDone or
 * NoAppStoreSelectPageStaticBackFailed records that the featured side has answered, and
 * InitSelectType picks the first category only once both sides are done, whatever order they
 * answer in. Choosing a category shows either the featured marquee or a subcategory bar whose
 * clicks request page lists; page counts arrive through NewCell or NewSelectPageCell and reload
 * the matching marquee. Acting as marquee delegate, the window creates each cell in GetMarqueeItem
 * and fills it when that page's request returns, while Update ticks a small state machine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using LitJson;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
using StatisticType = StatisticName;

/// <summary>
/// Implements the marquee delegate for both marquee groups: GetMarqueeListCount gives the page
/// count and GetMarqueeItem builds the cell for one zero-based page index.
/// </summary>
public class AppStoreWindow : WindowBase,IMarqueeDelegate
{
    //headCategory更改为horizontalScrollView 里面加载相应主标签
    private List<Toggle> typeList = new List<Toggle>();

    /// <summary>
    /// Category entries from the latest type list response. Head items store an index into this
    /// list as typeNum, and appType holds one too, so those indexes match only the response that
    /// built the current toggles; each new response clears and refills the list.
    /// </summary>
    private List<AppStoreGetTypeListResponse> appStoreGetTypeListResponses = new List<AppStoreGetTypeListResponse>();

    [HideInInspector]
    public List<Record> curTypeApps = new List<Record>();

    public AppSotreSecondCategory appSotreSecondCategory;

    /// <summary>
    /// Templates for the four head toggles, instantiated under typeParent. OnButtonClick dispatches
    /// on the instance's GameObject name, so the names the instances end up with must match the
    /// case labels there and the names in InitSelectType.
    /// </summary>
    public Toggle AppStoreGameHeadCategoryItem;
    public Toggle AppStoreApplyHeadCategoryItem;
    public Toggle AppStoreSelectPageHeadCategoryItem;
    public Toggle AppStoreEductionHeadCategoryItem;
    
    [Tooltip("没有该类型app时候的显示")]
    public GameObject NoneText;
    /// <summary>
    /// Cached from NoneText on first show; ShowNoneApp moves the message through it, so ShowNoneApp
    /// must not run before OnWindowShow.
    /// </summary>
    private RectTransform NoneTextRc;

    /// <summary>
    /// Head category chosen last, as set in OnButtonClick: 0 featured, 1 apps, 2 games, 3
    /// education. It survives hiding and refreshes, so InitSelectType can reselect the same
    /// category.
    /// </summary>
    private int curTypeListNum = 0;
    /// <summary>
    /// serialNum of the chosen subcategory tab, where 0 is the All tab. It is reset to 0 only when
    /// the user switches to a different head category, so clicking the same category again keeps
    /// the tab.
    /// </summary>
    private int curSubTypeSerialNum = 0;

    public Transform typeParent;

    AppStoreBusiness appStoreBusiness;
    Action<string> data;

    public MarqueeGroup marqueeGroup;
    public MarqueeGroup SelectPageCellGroup;
    /// <summary>
    /// appType indexes appStoreGetTypeListResponses for the shown category; subtypeId is -1 for
    /// All, otherwise an index into that category's subTypes.
    /// </summary>
    int appType;
    int subtypeId = 0;

    /// <summary>
    /// Shared by both marquees and set by whichever of NewCell or NewSelectPageCell ran last;
    /// GetMarqueeListCount returns it.
    /// </summary>
    private int totalPage;

    /// <summary>
    /// One request object reused for every page cell. Each cell overwrites pageNumber, type and
    /// subType before sending, and the object is passed by reference, so its fields hold the values
    /// set for the cell most recently built.
    /// </summary>
    private AppStorePagelistRequest currentCondition;

    private SettingsBusiness settingsBusiness;

    /// <summary>
    /// SelectPageSetDone and TypeListSetDone gate InitSelectType. This class only ever sets them to
    /// true, so after the first full round each later type list or featured response runs the
    /// selection again by itself. InitDone turns true once a toggle has been selected.
    /// </summary>
    [HideInInspector]
    public bool SelectPageSetDone = false;
    [HideInInspector]
    public bool TypeListSetDone = false;
    [HideInInspector]
    public bool InitDone = false;

    /// <summary>
    /// These accessors expose the business objects and current subcategory; both business fields
    /// stay null until the window is first shown.
    /// </summary>
    public AppStoreBusiness GetAppStoreBusiness()
    {
        return appStoreBusiness;
    }

    public int GetSubtypeId()
    {
        return subtypeId;
    }

    public SettingsBusiness GetSettingsBusiness()
    {
        return settingsBusiness;
    }

    #region Marquee 操作 Implement Delegate
    /// <summary>
    /// The cell kind is chosen by whether SelectPageCellGroup is active, not by the group passed
    /// in; OnButtonClick keeps only one of the two groups active at a time. Each branch returns the
    /// cell at once and fills it later from an async reply.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        if(SelectPageCellGroup.gameObject.activeSelf)
        {
            AppStoreSelectPageMarqueeCell cell = group.GetPrefabInstance(SelectPageCellGroup.marqueeCellPrefab) as AppStoreSelectPageMarqueeCell;

            // The index is stored on the cell so the reply callback can tell whether this cell
            // still shows the same page.
            cell.Index = index;

            cell.SetPage(index, totalPage);

            cell.name = String.Format("cell{0}", index);

            cell.transform.SetAsFirstSibling();

            // The page title comes from the cached featured data at the same index, so every page
            // index needs a matching group entry there.
            cell.GetComponent<AppStoreSelectPageMarqueeCell>().PageName.text = appStoreBusiness.BranchMarkStaticGet().groups[index].groupName;

            // Featured page data is requested by group index. A failure shows the empty message in
            // its centred position (bemiddle true).
            appStoreBusiness.GetAppStoreSelectPageDataWithGroupId(index, (BranchMarkPage bmp)=> {
                // A cell that was destroyed or reused for another index before the reply arrived
                // is skipped, so a late reply cannot overwrite newer content.
                if (cell != null && cell.Index == index)
                {
                    cell.SetData(bmp.branchMarkItems);
                    cell.OnItemClick = OnSelectPageItemClick;
                }
            }, () => {
                ShowNoneApp(true, true);
            });
            return cell;
        }
        else
        {
            AppStoreMarqueeCell cell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as AppStoreMarqueeCell;

            cell.Index = index;

            cell.SetPage(index, totalPage);

            cell.name = String.Format("cell{0}", index);

            cell.transform.SetAsFirstSibling();
            //创建list
            if (currentCondition == null)
            {
                // The request object is created only for the first cell ever built and reused
                // afterwards.
                currentCondition = new AppStorePagelistRequest();
            }
            // Pages on the server are one-based: marquee index 0 asks for page 1, index 2 for page
            // 3.
            currentCondition.pageNumber = index + 1;

            // The type comes from the category entry picked in OnButtonClick, through appType.
            currentCondition.type = appStoreGetTypeListResponses[appType].type;

            // subtypeId -1 is the All tab and sends an empty subType. Otherwise it picks by
            // position; with subTypes ["X","Y"] and subtypeId 1 the request carries "Y".
            if (subtypeId != -1)
            {
                currentCondition.subType = appStoreGetTypeListResponses[appType].subTypes[subtypeId];
            }
            else
            {
                currentCondition.subType = String.Empty;
            }

            currentCondition.deviceName = CommonUtils.GetDeviceName();
            appStoreBusiness.GetAppPageListCellCallBack(currentCondition,
                (JsonData jsondata) =>
                {
                    if (cell != null && cell.Index == index)
                    {
                        // The reply is converted to JSON text and mapped again into the typed
                        // response.
                        AppStorePagelistResponse appStorePaglistResponse = LitJson.JsonMapper.ToObject<AppStorePagelistResponse>(jsondata.ToJson());
                        // Records are appended, so curTypeApps grows with every page reply for the
                        // category until NewCell clears it.
                        this.curTypeApps.AddRange(appStorePaglistResponse.records);
                        List<Record> appStorePageDatas = appStorePaglistResponse.records;
                        cell.SetData(appStorePageDatas);
                        cell.OnItemClick = OnItemClick;
                    }
                }
                , () =>
                {
                    // A failed page request shows the empty message at its side position, without
                    // clearing the cell.
                    ShowNoneApp(true, false);
                });

            return cell;
        }
    }
    #endregion

    /// <summary>
    /// The app manager button is optional and wired only if found. The state table and machine are
    /// built before Init, and the machine starts in notready.
    /// </summary>
    void Awake()
    {
        Button appManagerButton = UiTools.GetComponentFromChildren<Button>(transform, "AppmangerButton");
        if (appManagerButton != null)
        {
            appManagerButton.onClick.AddListener(OnAppManagerButtonClick);
        }

        InitAppstoreStateMachineDic();
        appStoreStateMachine.Init(this, appstoreStateDic, AppStoreStateEnum.notready);
    }

    private Dictionary<AppStoreStateEnum, IState<AppStoreWindow>> appstoreStateDic;

    /// <summary>
    /// Builds the three states and the machine only when missing, so a repeated call keeps the
    /// existing instances.
    /// </summary>
    private void InitAppstoreStateMachineDic()
    {
        if (appstoreStateDic == null)
        {
            appstoreStateDic = new Dictionary<AppStoreStateEnum, IState<AppStoreWindow>>();
            appstoreStateDic.Add(AppStoreStateEnum.notready, new AppStoreNotreadyState());
            appstoreStateDic.Add(AppStoreStateEnum.ready, new AppStoreReadyState());
            appstoreStateDic.Add(AppStoreStateEnum.none, new AppStoreNoneState());
        }
        if (appStoreStateMachine == null)
        {
            appStoreStateMachine = new AppStoreStateMachine();
        }
    }

    AppStoreStateMachine appStoreStateMachine;

    /// <summary>
    /// Used for notready when the window shows or refreshes, and for ready when the school message
    /// arrives.
    /// </summary>
    public void ChangeAppstoreState(AppStoreStateEnum appState)
    {
        appStoreStateMachine.ChangeState(appState);
    }

    /// <summary>
    /// Subscriber that receives the chosen record after the details page has been opened.
    /// </summary>
    public Action<Record> curRecord;

    /// <summary>
    /// Hides the bottom menu and opens the details page before notifying curRecord, so the listener
    /// acts on a page that is already showing.
    /// </summary>
    private void OnItemClick(Record data)
    {
        SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.gameObject.SetActive(false);
        Singleton<WindowManager>.Instance.ShowPage(PageID.APP_Details);

        if (curRecord != null)
        {
            curRecord(data);
        }
    }

    /// <summary>
    /// A featured item arrives as NewRecoder, so its fields are copied into a Record, the type the
    /// details flow and curRecord use.
    /// </summary>
    private void OnSelectPageItemClick(NewRecoder data)
    {
        SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.gameObject.SetActive(false);
        Singleton<WindowManager>.Instance.ShowPage(PageID.APP_Details);
        Record selectpageRecord = new Record();
        selectpageRecord.appId = data.appId;
        selectpageRecord.createTime = data.createTime;
        selectpageRecord.downloadCount = data.downloadCount;
        selectpageRecord.feeType = data.feeType;
        selectpageRecord.icon = data.icon;
        selectpageRecord.name = data.name;
        selectpageRecord.packageId = data.packageId;
        // The featured record's price is cast to decimal to fit the Record field; a record with no
        // price is taken as zero.
        selectpageRecord.price = (decimal)data.price.GetValueOrDefault();
        selectpageRecord.printSize = data.printSize;
        selectpageRecord.subType = data.subType;
        selectpageRecord.type = data.type;
        selectpageRecord.version = data.version;

        //由于AppStoreDetailWindow需要通过currentCondition获取游戏信息 所以从selectpage启动时 要构造一个
        AppStorePagelistRequest currentCondition = new AppStorePagelistRequest();
        // The request carries only the item's type, subtype and device; no page number is set on
        // it.
        currentCondition.type = selectpageRecord.type;
        currentCondition.subType = selectpageRecord.subType;
        currentCondition.deviceName = CommonUtils.GetDeviceName();

        // curRecord fires only when this request succeeds, after curTypeApps has been replaced
        // with the item's category list. No failure callback is given, so on failure the details
        // page stays open without a record.
        HTTPController.Instance.GetAppPageList(currentCondition,
        (JsonData jsondata) =>
        {
            curTypeApps.Clear();
            AppStorePagelistResponse appstorepagelistresponse = LitJson.JsonMapper.ToObject<AppStorePagelistResponse>(jsondata.ToJson());
            curTypeApps.AddRange(appstorepagelistresponse.records);

            if (curRecord != null)
            {
                curRecord(selectpageRecord);
            }
        });
    }

    /// <summary>
    /// Serves whichever marquee is active, since both share totalPage.
    /// </summary>
    public int GetMarqueeListCount()
    {
        return totalPage;
    }

    #region WindowBase & WindowController

    /// <summary>
    /// Removes each handler that OnWindowShow added, eight in all. This keeps them paired so the
    /// next show does not register a second copy. It assumes the window was shown before, because
    /// the business fields are first set there.
    /// </summary>
    protected override void OnWindowHide()
    {
        settingsBusiness.OnWifiChange -= OnWifiChange;

        appStoreBusiness.GetAppStoreTypeList -= GetAppStoreTypeListCallBack;

        appStoreBusiness.OnGetAppsPages -= NewCell;
        
        appStoreBusiness.OnGetAppStoreSelectPageStaticFailed -= NoAppStoreSelectPageStaticBackFailed;
        appStoreBusiness.totalBranchMarkPageNum -= NewSelectPageCell;
        appStoreBusiness.OnGetLocalAppInfo -= NeedRefresh;

        appStoreBusiness.OnCheckAppStoreSelectPage -= CheckSelectPageDone;
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("FROM_SCHOOL_TO_APPSTORE_MESSAGE", OnGetMessage);

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Subscriptions are made before any request is sent, so replies relayed through the business
    /// events find their handlers in place. The state returns to notready on every show.
    /// </summary>
    protected override void OnWindowShow()
    {
        // The RectTransform is looked up once and kept for later shows.
        if (NoneText != null && NoneTextRc == null) NoneTextRc = NoneText.GetComponent<RectTransform>();
        // Hides the message directly, without the repositioning ShowNoneApp does.
        CheckShowNoneApp(false);
        this.gameObject.SetActive(true);

        ChangeAppstoreState(AppStoreStateEnum.notready);

        SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.gameObject.SetActive(true);
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }
        settingsBusiness.OnWifiChange += OnWifiChange;

        if (appStoreBusiness == null)
        {
            appStoreBusiness = Singleton<BusinessManager>.Instance.GetBusiness<AppStoreBusiness>(BusinessName.AppStoreBusiness);
        }
        //获取appstore下的一级分类列表 并初始化第一个分类下的二级分类
        appStoreBusiness.GetAppStoreTypeList += GetAppStoreTypeListCallBack;

        appStoreBusiness.OnGetAppsPages += NewCell;
        appStoreBusiness.OnGetAppStoreSelectPageStaticFailed += NoAppStoreSelectPageStaticBackFailed;
        appStoreBusiness.totalBranchMarkPageNum += NewSelectPageCell;
        appStoreBusiness.OnGetLocalAppInfo += NeedRefresh;

        appStoreBusiness.OnCheckAppStoreSelectPage += CheckSelectPageDone;

        // Preassembled app data is requested only while the business object's cached list is
        // empty.
        if (appStoreBusiness.localAppStorePreassemble.Count == 0)
        {
            HTTPController.Instance.GetAppStorePreassemble(appStoreBusiness.GetAppStorePreassemble);
        }
        // Cells left from the previous show are cleared before the delegate is set again; the same
        // is done for the category marquee below.
        if (!SelectPageCellGroup.isEmpty())
        {
            SelectPageCellGroup.ClearMarquee();
        }
        SelectPageCellGroup.SetMarqueeDelegate(this);

        if (!marqueeGroup.isEmpty())
        {
            marqueeGroup.ClearMarquee();
        }
        marqueeGroup.SetMarqueeDelegate(this);


        //初始化相应分类

        HTTPController.Instance.GetAppStoreTypeList(appStoreBusiness.GetAppStoreTypeListCallBack, FailCallBack);

        //获取慢转数据(是否需要选页)
        FocusStaticRequest focusstaticRequest = new FocusStaticRequest();
        // The featured check at show time uses CheckAppStoreSelectPageStaticBack, while clicking
        // the featured toggle uses GetAppStoreSelectPageStaticBack.
        HTTPController.Instance.GetAppStoreSelectPageStatic(focusstaticRequest, appStoreBusiness.CheckAppStoreSelectPageStaticBack, appStoreBusiness.GetAppStoreSelectPageStaticBackFailed); 


        // SelectPageCellGroup 的创建在NewSelectPageCell中创建

        SingletonMono<MessageCenter>.Instance.RegistMessage("FROM_SCHOOL_TO_APPSTORE_MESSAGE", OnGetMessage);
    }

    /// <summary>
    /// On a failed category request, the message is shown and every head toggle is destroyed. The
    /// loop runs from the end so RemoveAt never shifts an entry that is still to be visited.
    /// TypeListSetDone is left as it was.
    /// </summary>
    private void FailCallBack(string s)
    {
        UnityEngine.Debug.Log("获取应用市场失败");
        ShowNoneApp(true);

        for (int i = typeList.Count - 1; i >= 0; i--)
        {
            Destroy(typeList[i].gameObject);
            typeList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Receives the page count for the shown category and subcategory. It clears the collected
    /// records and endRelatedNum, then either shows the message for zero pages or reloads the
    /// category marquee from index 0. With 3 pages, GetMarqueeListCount returns 3.
    /// </summary>
    private void NewCell(int totalpages)
    {
        this.totalPage = totalpages;
        curTypeApps.Clear();
        appStoreBusiness.endRelatedNum = 0;
        
        if (totalpages == 0)
        {
            ShowNoneApp(true);
        }
        else
        {
            ShowNoneApp(false);
            marqueeGroup.ReloadMarquee(0);
        }
    }

    /// <summary>
    /// Same as NewCell but for the featured marquee: curTypeApps is kept, and zero pages show the
    /// message in its centred position.
    /// </summary>
    private void NewSelectPageCell(int totalpages)
    {
        this.totalPage = totalpages;
        appStoreBusiness.endRelatedNum = 0;

        if (totalpages == 0)
        {
            ShowNoneApp(true, true);
        }
        else
        {
            ShowNoneApp(false);
            SelectPageCellGroup.ReloadMarquee(0);
        }
    }

    private void GetAppStoreTypeListCallBack(List<AppStoreGetTypeListResponse> data)
    {
        // Old toggles are destroyed under typeParent and both lists cleared, so each response
        // rebuilds the head bar from scratch.
        UiTools.CleanChild(typeParent); //先全部删除 然后再根据返回数据进行创建

        UnityEngine.Debug.Log("+++++GetAppStoreTypeList Succeeded++++++++++");
        this.typeList.Clear();
        this.appStoreGetTypeListResponses.Clear();
        // An empty list shows the message and leaves TypeListSetDone unset, so InitSelectType
        // selects nothing.
        if (data.Count == 0)
        {
            CheckShowNoneApp(true);
            UnityEngine.Debug.Log("DEV 当前无一级二级菜单显示无相关app");
        }
        else
        {
            // Toggle order is fixed: featured first, then every SOFTWARE entry, then GAME, then
            // EDUCATION, each in response order. For response [GAME, SOFTWARE, EDUCATION] the
            // toggles are featured(-1), apps(1), games(0), education(2). Entries of any other type
            // get no toggle.
            this.appStoreGetTypeListResponses.AddRange(data);
            GameObject typeObj = null;
            ToggleGroup typeToggleGroup = typeParent.GetComponent<ToggleGroup>();
            #region "第一个类型是精选界面"
            // The featured toggle is always created whenever the list is not empty, even if
            // featured data later fails; NoAppStoreSelectPageStaticBackFailed hides it then.
            typeObj = GameObject.Instantiate(AppStoreSelectPageHeadCategoryItem.gameObject, typeParent);
            UiTools.InitGameObject(typeParent.gameObject, typeObj);
            AppStoreHeadCategoryItem selectpageHeadCategoryItem = typeObj.GetComponent<AppStoreHeadCategoryItem>();
            // The featured toggle has no entry in the response list, hence -1; the featured case
            // in OnButtonClick does not read typeNum.
            selectpageHeadCategoryItem.typeNum = -1;
            OnPointerClickEvent.Get(typeObj).onPointerClick = OnButtonClick;

            if (typeObj != null)
            {
                Toggle typeToggle = typeObj.GetComponent<Toggle>();
                typeToggle.group = typeToggleGroup;
                typeList.Add(typeToggle);
                typeToggle.onValueChanged.AddListener(selectpageHeadCategoryItem.OnVaulueChanged);

            }
            #endregion
            #region "第二个类型是应用界面"
            // Every SOFTWARE entry gets its own toggle, storing its response index as typeNum so
            // OnButtonClick can find its subtypes.
            for (int i = 0; i < appStoreGetTypeListResponses.Count; i++)
            {
                if (appStoreGetTypeListResponses[i].type.Equals("SOFTWARE"))
                {
                    typeObj = GameObject.Instantiate(AppStoreApplyHeadCategoryItem.gameObject, typeParent);
                    UiTools.InitGameObject(typeParent.gameObject, typeObj);
                    AppStoreHeadCategoryItem asetHeadCategoryItem = typeObj.GetComponent<AppStoreHeadCategoryItem>();


                    // typeNum is the entry's position in the response list, not the toggle's
                    // position in typeList.
                    asetHeadCategoryItem.typeNum = i;
                    OnPointerClickEvent.Get(typeObj).onPointerClick = OnButtonClick;
                    if (typeObj != null)
                    {
                        Toggle typeToggle = typeObj.GetComponent<Toggle>();
                        typeToggle.group = typeToggleGroup;
                        typeList.Add(typeToggle);
                        typeToggle.onValueChanged.AddListener(asetHeadCategoryItem.OnVaulueChanged);
                    }
                }
            }
            #endregion
            #region "第三个类型是游戏界面"
            // GAME entries follow all SOFTWARE toggles.
            for (int i = 0; i < appStoreGetTypeListResponses.Count; i++)
            {
                if (appStoreGetTypeListResponses[i].type.Equals("GAME"))
                {
                    typeObj = GameObject.Instantiate(AppStoreGameHeadCategoryItem.gameObject, typeParent);
                    UiTools.InitGameObject(typeParent.gameObject, typeObj);
                    AppStoreHeadCategoryItem appStoreheadCategoryItem = typeObj.GetComponent<AppStoreHeadCategoryItem>();


                    appStoreheadCategoryItem.typeNum = i;
                    OnPointerClickEvent.Get(typeObj).onPointerClick = OnButtonClick;
                    if (typeObj != null)
                    {
                        Toggle typeToggle = typeObj.GetComponent<Toggle>();
                        typeToggle.group = typeToggleGroup;
                        typeList.Add(typeToggle);
                        typeToggle.onValueChanged.AddListener(appStoreheadCategoryItem.OnVaulueChanged);
                    }
                }
            }
            #endregion
            #region "第四个类型是教育界面"
            // EDUCATION toggles come last, which GetAppStoreEductionHeadCategoryItem relies on.
            for (int i = 0; i < appStoreGetTypeListResponses.Count; i++)
            {
                if (appStoreGetTypeListResponses[i].type.Equals("EDUCATION"))
                {
                    typeObj = GameObject.Instantiate(AppStoreEductionHeadCategoryItem.gameObject, typeParent);
                    UiTools.InitGameObject(typeParent.gameObject, typeObj);
                    AppStoreHeadCategoryItem appHeadCategoryItem = typeObj.GetComponent<AppStoreHeadCategoryItem>();


                    appHeadCategoryItem.typeNum = i;
                    OnPointerClickEvent.Get(typeObj).onPointerClick = OnButtonClick;
                    if (typeObj != null)
                    {
                        Toggle typeToggle = typeObj.GetComponent<Toggle>();
                        typeToggle.group = typeToggleGroup;
                        typeList.Add(typeToggle);
                        typeToggle.onValueChanged.AddListener(appHeadCategoryItem.OnVaulueChanged);
                    }
                }
            }
            #endregion

            // Marks the category side done and tries the first selection, which also needs the
            // featured side.
            TypeListSetDone = true;

            InitSelectType();
        }
    }

    /// <summary>
    /// Runs only when both the category list and the featured check have answered, whichever came
    /// last, and then selects the remembered category.
    /// </summary>
    private void InitSelectType()
    {
        if (SelectPageSetDone && TypeListSetDone)
        {
            // Logs how many head toggles typeParent holds.
            Debug.Log("typeParent 的子节点有多少：" + typeParent.childCount);
            // curTypeListNum names a category; its toggle is found by name, else by position. The
            // featured failure path sets it to 1, which points at the second toggle.
            string[] headNames = { "AppStoreSelectPageHeadCategoryItem", "AppStoreApplyHeadCategoryItem", "AppStoreGameHeadCategoryItem", "AppStoreEductionHeadCategoryItem" };
            // Looks up the toggle whose name matches the category in curTypeListNum, skipping
            // destroyed entries.
            int index = typeList.FindIndex(t => t != null && t.gameObject.name == headNames[curTypeListNum]);
            // Fallback by position, clamped to the last toggle: curTypeListNum 3 with three
            // toggles gives index 2. With no toggles the result is -1, and the next check stops it
            // from being used.
            if (index < 0) index = Mathf.Min(curTypeListNum, typeList.Count - 1);
            // Requires at least one toggle and a live entry at the chosen index.
            if (typeList.Count > 0 && typeList[index] != null)
            {
                // OnButtonClick runs first so the category's content loads; then the toggle is set
                // on and its active and inactive visuals are switched directly.
                OnButtonClick(typeList[index].gameObject);
                typeList[index].isOn = true;
                AppStoreHeadCategoryItem appStoreHeadCategoryItem = typeList[index].GetComponent<AppStoreHeadCategoryItem>();
                appStoreHeadCategoryItem.ActiveType.SetActive(true);
                appStoreHeadCategoryItem.UnActiveType.SetActive(false);

                InitDone = true;
            }
        }
    }



    /// <summary>
    /// Dispatches on the GameObject name. Each case sends a page-jump statistic, resets the
    /// subcategory tab if the category changed, shows the right marquee and clears the subcategory
    /// bar. A name matching no case does nothing.
    /// </summary>
    public void OnButtonClick(GameObject go,ClickType clickType = ClickType.None)
    {

        switch (go.name)
        {
            #region 精选界面
            // The featured case shows only the featured marquee and asks for featured data, with
            // no subcategory bar.
            case "AppStoreSelectPageHeadCategoryItem":
                {
                    #region 数据埋点
                    Debug.Log("左边精选页 数据埋点");
                    AppstoreInfoStatistic statistic = appStoreBusiness.statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>("JUMP_INNER_NEW_PAGE");
                    AppstorenativeParams infoParams = new AppstorenativeParams();
                    infoParams.location = PageID.APP_STORE.ToString();
                    infoParams.pageID = HTTPController.AppstoreHotRecommendedNavID;
                    infoParams.pageName = appStoreBusiness.BranchMarkStaticBodyName;
                    AppstoreInfoStatisticData data = new AppstoreInfoStatisticData();
                    data.type = StatisticType.JUMP_INNER_NEW_PAGE.ToString();
                    data.@params = infoParams;
                    data.extra = null;

                    appStoreBusiness.statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(statistic, data);
                    #endregion

                    // Clicking the category already shown keeps the remembered subcategory tab;
                    // switching categories goes back to tab 0.
                    if (curTypeListNum != 0)
                    {
                        curSubTypeSerialNum = 0;
                    }
                    curTypeListNum = 0;
                    SelectPageCellGroup.gameObject.SetActive(true);
                    marqueeGroup.gameObject.SetActive(false);
                    appSotreSecondCategory.ClearGroup();
                    
                    FocusStaticRequest focusstaticRequest = new FocusStaticRequest();
                    // Featured data is fetched again on every featured click; its page count comes
                    // back through NewSelectPageCell.
                    HTTPController.Instance.GetAppStoreSelectPageStatic(focusstaticRequest, appStoreBusiness.GetAppStoreSelectPageStaticBack, appStoreBusiness.GetAppStoreSelectPageStaticBackFailed);
                    break;
                }
            #endregion
            #region 游戏界面
            // The games, apps and education cases are alike apart from curTypeListNum and the
            // statistic page values.
            case "AppStoreGameHeadCategoryItem":
                {
                    #region 数据埋点
                    Debug.Log("左边游戏页 数据埋点");
                    AppstoreInfoStatistic statistic = appStoreBusiness.statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>("JUMP_INNER_NEW_PAGE");
                    AppstorenativeParams infoParams = new AppstorenativeParams();
                    infoParams.location = PageID.APP_STORE.ToString();
                    infoParams.pageID = "VR_APPSTORE_GAME";
                    infoParams.pageName = "VR应用专区游戏页";
                    AppstoreInfoStatisticData data = new AppstoreInfoStatisticData();
                    data.type = StatisticType.JUMP_INNER_NEW_PAGE.ToString();
                    data.@params = infoParams;
                    data.extra = null;

                    appStoreBusiness.statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(statistic, data);
                    #endregion

                    // Games use curTypeListNum 2.
                    if (curTypeListNum != 2)
                    {
                        curSubTypeSerialNum = 0;
                    }
                    curTypeListNum = 2;
                    SelectPageCellGroup.gameObject.SetActive(false);
                    marqueeGroup.gameObject.SetActive(true);
                    appSotreSecondCategory.ClearGroup();
                    AppStoreHeadCategoryItem appStoreHeadCategoryItem = go.GetComponent<AppStoreHeadCategoryItem>();
                    Toggle typeToggle = go.GetComponent<Toggle>();

                    marqueeGroup.cellNum = 0;
                    int typeNum = appStoreHeadCategoryItem.typeNum;
                    // typeNum comes from the toggle and indexes appStoreGetTypeListResponses;
                    // appType keeps it for later page requests.
                    appStoreBusiness.ChooseAppType(typeNum);
                    appType = typeNum;
                    //遍历子标签;
                    if (appStoreGetTypeListResponses[typeNum] != null)
                    {
                        // A category with no subtypes clears the marquee and shows the message,
                        // and no page request is made on this path.
                        if (appStoreGetTypeListResponses[typeNum].subTypes.Count == 0)
                        {
                            if (!marqueeGroup.isEmpty())
                            {
                                marqueeGroup.ClearMarquee();
                            }
                            ShowNoneApp(true);
                        }
                        else
                        {
                            // Tab list is an All tab (serialNum 0, subtypeId -1) followed by each
                            // subtype with serialNum i+1 and subtypeId i. Subtypes ["X","Y"] give
                            // All(0,-1), X(1,0), Y(2,1).
                            List<AppSotreLevelTwoPageData> asltpd = new List<AppSotreLevelTwoPageData>();
                            // 添加全部
                            AppSotreLevelTwoPageData appSotreLevelTwoPageData = new AppSotreLevelTwoPageData();
                            appSotreLevelTwoPageData.name = "全部";
                            appSotreLevelTwoPageData.serialNum = 0;
                            appSotreLevelTwoPageData.subtypeId = -1;
                            asltpd.Add(appSotreLevelTwoPageData);
                            for (int i = 0; i < appStoreGetTypeListResponses[typeNum].subTypes.Count; i++)
                            {
                                appSotreLevelTwoPageData = new AppSotreLevelTwoPageData();
                                appSotreLevelTwoPageData.serialNum = i + 1;
                                appSotreLevelTwoPageData.name = appStoreGetTypeListResponses[typeNum].subTypes[i];
                                appSotreLevelTwoPageData.subtypeId = i;
                                asltpd.Add(appSotreLevelTwoPageData);
                            }
                            // Hands the tabs to the subcategory bar, which then selects the
                            // remembered tab.
                            SetSubtype(asltpd);
                        }
                    }
                    break;
                }
            #endregion
            #region 应用界面
            // Apps use curTypeListNum 1 and otherwise follow the games case.
            case "AppStoreApplyHeadCategoryItem":
                {
                    #region 数据埋点
                    Debug.Log("左边应用页 数据埋点");
                    AppstoreInfoStatistic statistic = appStoreBusiness.statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>("JUMP_INNER_NEW_PAGE");
                    AppstorenativeParams infoParams = new AppstorenativeParams();
                    infoParams.location = PageID.APP_STORE.ToString();
                    infoParams.pageID = "VR_APPSTORE_APP";
                    infoParams.pageName = "VR应用专区应用页";
                    AppstoreInfoStatisticData data = new AppstoreInfoStatisticData();
                    data.type = StatisticType.JUMP_INNER_NEW_PAGE.ToString();
                    data.@params = infoParams;
                    data.extra = null;

                    appStoreBusiness.statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(statistic, data);
                    #endregion

                    // Switching in from another category resets the tab to All.
                    if (curTypeListNum != 1)
                    {
                        curSubTypeSerialNum = 0;
                    }
                    curTypeListNum = 1;
                    SelectPageCellGroup.gameObject.SetActive(false);
                    marqueeGroup.gameObject.SetActive(true);
                    appSotreSecondCategory.ClearGroup();
                    AppStoreHeadCategoryItem appStoreHeadCategoryItem = go.GetComponent<AppStoreHeadCategoryItem>();
                    Toggle typeToggle = go.GetComponent<Toggle>();

                    marqueeGroup.cellNum = 0;
                    int typeNum = appStoreHeadCategoryItem.typeNum;
                    appStoreBusiness.ChooseAppType(typeNum);
                    appType = typeNum;
                    //遍历子标签;
                    if (appStoreGetTypeListResponses[typeNum] != null)
                    {
                        if (appStoreGetTypeListResponses[typeNum].subTypes.Count == 0)
                        {
                            if (!marqueeGroup.isEmpty())
                            {
                                marqueeGroup.ClearMarquee();
                            }
                            ShowNoneApp(true);
                        }
                        else
                        {
                            List<AppSotreLevelTwoPageData> asltpd = new List<AppSotreLevelTwoPageData>();
                            // 添加全部
                            AppSotreLevelTwoPageData appSotreLevelTwoPageData = new AppSotreLevelTwoPageData();
                            appSotreLevelTwoPageData.name = "全部";
                            appSotreLevelTwoPageData.serialNum = 0;
                            appSotreLevelTwoPageData.subtypeId = -1;
                            asltpd.Add(appSotreLevelTwoPageData);
                            for (int i = 0; i < appStoreGetTypeListResponses[typeNum].subTypes.Count; i++)
                            {
                                appSotreLevelTwoPageData = new AppSotreLevelTwoPageData();
                                appSotreLevelTwoPageData.serialNum = i + 1;
                                appSotreLevelTwoPageData.name = appStoreGetTypeListResponses[typeNum].subTypes[i];
                                appSotreLevelTwoPageData.subtypeId = i;
                                asltpd.Add(appSotreLevelTwoPageData);
                            }
                            SetSubtype(asltpd);
                        }
                    }
                    break;
                }
            #endregion
            #region 教育界面
            // Education uses curTypeListNum 3 and otherwise follows the games case.
            case "AppStoreEductionHeadCategoryItem":
                {
                    #region 数据埋点
                    Debug.Log("左边游戏页 数据埋点");
                    AppstoreInfoStatistic statistic = appStoreBusiness.statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>("JUMP_INNER_NEW_PAGE");
                    AppstorenativeParams infoParams = new AppstorenativeParams();
                    infoParams.location = PageID.APP_STORE.ToString();
                    infoParams.pageID = "VR_APPSTORE_EDUCTION";
                    infoParams.pageName = "VR应用专区教育页";
                    AppstoreInfoStatisticData data = new AppstoreInfoStatisticData();
                    data.type = StatisticType.JUMP_INNER_NEW_PAGE.ToString();
                    data.@params = infoParams;
                    data.extra = null;

                    appStoreBusiness.statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(statistic, data);
                    #endregion

                    if (curTypeListNum != 3)
                    {
                        curSubTypeSerialNum = 0;
                    }
                    curTypeListNum = 3;
                    SelectPageCellGroup.gameObject.SetActive(false);
                    marqueeGroup.gameObject.SetActive(true);
                    appSotreSecondCategory.ClearGroup();
                    AppStoreHeadCategoryItem appStoreHeadCategoryItem = go.GetComponent<AppStoreHeadCategoryItem>();
                    Toggle typeToggle = go.GetComponent<Toggle>();

                    marqueeGroup.cellNum = 0;
                    int typeNum = appStoreHeadCategoryItem.typeNum;
                    appStoreBusiness.ChooseAppType(typeNum);
                    appType = typeNum;
                    //遍历子标签;
                    if (appStoreGetTypeListResponses[typeNum] != null)
                    {
                        if (appStoreGetTypeListResponses[typeNum].subTypes.Count == 0)
                        {
                            if (!marqueeGroup.isEmpty())
                            {
                                marqueeGroup.ClearMarquee();
                            }
                            ShowNoneApp(true);
                        }
                        else
                        {
                            List<AppSotreLevelTwoPageData> asltpd = new List<AppSotreLevelTwoPageData>();
                            // 添加全部
                            AppSotreLevelTwoPageData appSotreLevelTwoPageData = new AppSotreLevelTwoPageData();
                            appSotreLevelTwoPageData.name = "全部";
                            appSotreLevelTwoPageData.serialNum = 0;
                            appSotreLevelTwoPageData.subtypeId = -1;
                            asltpd.Add(appSotreLevelTwoPageData);
                            for (int i = 0; i < appStoreGetTypeListResponses[typeNum].subTypes.Count; i++)
                            {
                                appSotreLevelTwoPageData = new AppSotreLevelTwoPageData();
                                appSotreLevelTwoPageData.serialNum = i + 1;
                                appSotreLevelTwoPageData.name = appStoreGetTypeListResponses[typeNum].subTypes[i];
                                appSotreLevelTwoPageData.subtypeId = i;
                                asltpd.Add(appSotreLevelTwoPageData);
                            }
                            SetSubtype(asltpd);
                        }
                    }
                    break;
                }
                #endregion
        }


    }

    public void OnAppManagerButtonClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.APP_MANAGER);
    }

    /// <summary>
    /// Builds the subcategory bar with OnHeadCategoryGroupClick as the click handler, then selects
    /// curSubTypeSerialNum, which is 0 after a category change.
    /// </summary>
    void SetSubtype(List<AppSotreLevelTwoPageData> data)
    {
        appSotreSecondCategory.InitGroup(
            data,
            OnHeadCategoryGroupClick
            );
        appSotreSecondCategory.SelectDefaultButton(curSubTypeSerialNum);
    }
    /// <summary>
    /// Handles a subcategory tab: it records a statistic, remembers the tab, and requests the first
    /// page list for that category and subtype. Success goes to the business object's
    /// GetAppPageListCallBack; failure shows the message.
    /// </summary>
    void OnHeadCategoryGroupClick(AppSotreLevelTwoPageData data)
    {

        #region 数据埋点
        Debug.Log("类型副标题 数据埋点");
        AppstoreInfoStatistic statistic = appStoreBusiness.statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>("JUMP_INNER_NEW_PAGE");
        AppstorenativeParams infoParams = new AppstorenativeParams();
        infoParams.location = appType==0? "VR_APPSTORE_GAME" : "VR_APPSTORE_APP";
        infoParams.pageName = appStoreBusiness.BranchMarkStaticBodyName;
        // The statistic index is one-based: serialNum 2 gives "3", and serialNum -1 also gives
        // "1".
        infoParams.index = data.serialNum == -1 ? (1).ToString() : (data.serialNum + 1).ToString();
        AppstoreInfoStatisticData infodata = new AppstoreInfoStatisticData();
        infodata.type = StatisticType.JUMP_INNER_NEW_PAGE.ToString();
        infodata.@params = infoParams;
        infodata.extra = null;
        appStoreBusiness.statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>(statistic, infodata);
        #endregion

        // Hides any earlier empty message before the new request goes out.
        ShowNoneApp(false);

        // Remembered so that reopening this category selects the same tab, and so GetMarqueeItem
        // uses the same subtype for later pages.
        curSubTypeSerialNum = data.serialNum;
        subtypeId = data.subtypeId;

        // A fresh local request, separate from the shared field used by page cells.
        AppStorePagelistRequest currentCondition = new AppStorePagelistRequest();

        currentCondition.type = appStoreGetTypeListResponses[appType].type;

        // For All (-1) subType is not assigned on this request.
        if (subtypeId != -1)
        {
            currentCondition.subType = appStoreGetTypeListResponses[appType].subTypes[subtypeId];
        }
        currentCondition.deviceName = CommonUtils.GetDeviceName();

        HTTPController.Instance.GetAppPageList(currentCondition,
            appStoreBusiness.GetAppPageListCallBack, (string s) => ShowNoneApp(true));
    }

    /// <summary>
    /// Only a reconnect triggers a refresh; a disconnect is ignored.
    /// </summary>
    void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            UnityEngine.Debug.Log("WiFi重连刷新");
            NeedRefresh();
        }
    }

    /// <summary>
    /// Returns to notready and reissues the category and featured requests, as OnWindowShow does,
    /// without clearing the marquees or changing subscriptions. It also runs when the business
    /// object reports local app info.
    /// </summary>
    public void NeedRefresh()
    {
        ChangeAppstoreState(AppStoreStateEnum.notready);
        HTTPController.Instance.GetAppStoreTypeList(appStoreBusiness.GetAppStoreTypeListCallBack, FailCallBack);

        FocusStaticRequest focusstaticRequest = new FocusStaticRequest();
        HTTPController.Instance.GetAppStoreSelectPageStatic(focusstaticRequest, appStoreBusiness.CheckAppStoreSelectPageStaticBack, appStoreBusiness.GetAppStoreSelectPageStaticBackFailed); 
    }

    /// <summary>
    /// Marks the featured side done and tries the first selection.
    /// </summary>
    void CheckSelectPageDone()
    {
        SelectPageSetDone = true;
        InitSelectType();
    }

    /// <summary>
    /// When the featured data cannot be loaded, the featured toggle is hidden and the second toggle
    /// is shown as active. Both flags get set so the first selection can go ahead. If the toggles
    /// do not exist yet, the later first selection marks the chosen toggle.
    /// </summary>
    void NoAppStoreSelectPageStaticBackFailed()
    {
        curTypeListNum = 1;
        if (typeList.Count > 0 && typeList[0] != null)
        {
            typeList[0].gameObject.SetActive(false);
        }
        SelectPageCellGroup.gameObject.SetActive(false);
        marqueeGroup.gameObject.SetActive(true);

        // The second toggle is marked active only if it exists; otherwise InitSelectType does it
        // later through curTypeListNum 1.
        if (typeList.Count > 1)
        {
            AppStoreHeadCategoryItem appStoreHeadCategoryItem = typeList[1].GetComponent<AppStoreHeadCategoryItem>();
            appStoreHeadCategoryItem.ActiveType.SetActive(true);
            appStoreHeadCategoryItem.UnActiveType.SetActive(false);
        }

        SelectPageSetDone = true;
        InitSelectType();
    }

    /// <summary>
    /// Shows or hides the message without moving it.
    /// </summary>
    void CheckShowNoneApp(bool show)
    {
        NoneText.SetActive(show);
    }

    /// <summary>
    /// bemiddle places the message at x 486, otherwise at x 66, both at y -100. The position is
    /// written only when x differs, and activation changes only when the state differs.
    /// </summary>
    public void ShowNoneApp(bool show, bool bemiddle = false)
    {
        if (bemiddle && NoneTextRc.anchoredPosition.x != 486f) NoneTextRc.anchoredPosition = new Vector2(486f, -100f);
        else if (!bemiddle && NoneTextRc.anchoredPosition.x != 66f) NoneTextRc.anchoredPosition = new Vector2(66f, -100f);

        if (show && !NoneText.activeSelf)
        {
            CheckShowNoneApp(show);
        }
        else if (!show && NoneText.activeSelf)
        {
            CheckShowNoneApp(show);
        }
    }

    /// <summary>
    /// Only the school message moves the window to ready; the name check matches the registration
    /// in OnWindowShow.
    /// </summary>
    void OnGetMessage(AbstractMessage message)
    {
        if (message.messageName == "FROM_SCHOOL_TO_APPSTORE_MESSAGE")
        {
            ChangeAppstoreState(AppStoreStateEnum.ready);
        }
    }

    /// <summary>
    /// Returns the education toggle only when toggles exist, some EDUCATION entry is in the
    /// response, and the last toggle's name contains the education name. This works because
    /// education toggles are created last.
    /// </summary>
    public GameObject GetAppStoreEductionHeadCategoryItem()
    {
        if(typeList.Count <= 0)
        {
            return null;
        }
        // Find returns null when no entry has type EDUCATION.
        if(this.appStoreGetTypeListResponses.Find((item) => {
            return item.type.Equals("EDUCATION");
        }) == null)
        {
            return null;
        }
        if (!typeList[typeList.Count - 1].transform.name.Contains("AppStoreEductionHeadCategoryItem"))
        {
            return null;
        }

        return typeList[typeList.Count - 1].gameObject;
    }

    /// <summary>
    /// Calls Breathe on the state machine every frame while the component is enabled.
    /// </summary>
    private void Update()
    {
       if(appStoreStateMachine != null)
        {
            appStoreStateMachine.Breathe();
        }
    }
    #endregion
}
