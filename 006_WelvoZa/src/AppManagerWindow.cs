/*
 * Store window with two tabs: installed apps (tab id "0") and apps with updates (tab id "1"). The
 * isLocalApp and isUpdateableApp flags choose which AppManagerBusiness list the IMarqueeDelegate
 * methods read and which MarqueeGroup is visible. Both flags are false until a tab is clicked.
 * InitWindow runs once, on the first show: it hooks the business callbacks and builds the tabs.
 * Each marquee page holds ITEM_PER_CELL apps. When a business callback arrives, it reloads a group
 * only if that group's tab is the active one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
using StatisticEventType = StatisticName;
public class AppManagerWindow : WindowBase, IMarqueeDelegate
{
    public MarqueeGroup marqueeGroup;
    public MarqueeGroup updateMarqueeGroup;

    public HeadCategoryGroup headCategoryGroup;

    [Header("无app显示提示")]
    public Text NoneText;

    /// <summary>
    /// With 17 apps the window makes ceil(17/8) = 3 pages, and the last page holds 1 app.
    /// </summary>
    private const int ITEM_PER_CELL = 8;

    private Action<MoreWonderfulLevelTwoPageData> OnHeadCategoryGroupClick;

    bool isUpdateableApp = false;
    bool isLocalApp = false;

    /// <summary>
    /// Page count for whichever tab is active, or 0 if no tab has been chosen or the list is null.
    /// Multiplying by 1.0f makes the division fractional, so CeilToInt counts a partly filled last
    /// page.
    /// </summary>
    public int GetMarqueeListCount()
    {
        if (isUpdateableApp)
        {
            if (m_AppManagerBusiness.NewerApps == null) { return 0; }
            Debug.Log("NewerApps.Count:" + m_AppManagerBusiness.NewerApps.Count);
            return Mathf.CeilToInt(1.0f * m_AppManagerBusiness.NewerApps.Count / ITEM_PER_CELL);
        }
        else if (isLocalApp)
        {
            if (m_AppManagerBusiness.LocalAppData == null) { return 0; }
            return Mathf.CeilToInt(1.0f * m_AppManagerBusiness.LocalAppData.Count / ITEM_PER_CELL);
        }
        return 0;
    }

    /// <summary>
    /// Removes the download-failure handler that InitWindow added.
    /// </summary>
    protected override void OnWindowHide()
    {
        m_AppStoreBusiness.OnApkDownloadFail -= OnCreateNewerAppList;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// InitWindow comes first because the store request and the back-key handler rely on the
    /// business objects it fetches.
    /// </summary>
    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        InitWindow();
        SingletonMono<LormeroWindowsController>.Instance.downMenuGroup.gameObject.SetActive(false);
        // While this window is shown, Back returns to the previous window.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back,
            () => { Singleton<WindowManager>.Instance.ReturnToPrevious(); });

        Debug.Log("ZMX OnWindowShow GetAppStoreAllPage");
        m_AppManagerBusiness.GetAppStoreAllPage();
    }

    AppManagerBusiness m_AppManagerBusiness;
    AppStoreBusiness m_AppStoreBusiness;

    bool isInit = false;
    private StatisticBusiness statisticBusiness;
    /// <summary>
    /// The isInit guard keeps the setup to one run per window instance, even though OnWindowShow
    /// calls this on every show.
    /// </summary>
    private void InitWindow()
    {
        if (isInit) { return; }
        isInit = true;

        //统计
        if (statisticBusiness == null)
        {
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }

        if (m_AppManagerBusiness == null)
        {
            m_AppManagerBusiness = Singleton<BusinessManager>.Instance.GetBusiness<AppManagerBusiness>
                (BusinessName.AppManagerBusiness);
        }

        // Plain assignment: these two callbacks replace any handler stored there before.
        m_AppManagerBusiness.onLocalDataChange = OnUpdateLocalApp;
        m_AppManagerBusiness.onGetAppStoreVersionInfo = OnCreateNewerAppList;
        //这里要触发一下获取本地apk版本信息 否则更新信息无法渲染 获取更新的app信息列表不完全
        m_AppManagerBusiness.GetPreInstallApp();



        if (m_AppStoreBusiness == null)
        {
            m_AppStoreBusiness = Singleton<BusinessManager>.Instance.GetBusiness<AppStoreBusiness>(BusinessName.AppStoreBusiness);
        }
        // A failed APK download reloads the updatable list, if that tab is active.
        m_AppStoreBusiness.OnApkDownloadFail += OnCreateNewerAppList;


        // Both groups use this window as their delegate, so GetMarqueeItem picks its data by the
        // tab flags. The group argument only supplies the cell prefab.
        marqueeGroup.SetMarqueeDelegate(this);
        updateMarqueeGroup.SetMarqueeDelegate(this);
        OnHeadCategoryGroupClick = onHeadCategoryGroupClick;
        List<MoreWonderfulLevelTwoPageData> headCategoryList = new List<MoreWonderfulLevelTwoPageData>();
        MoreWonderfulLevelTwoPageData headCategory = new MoreWonderfulLevelTwoPageData();
        // The ids "0" and "1" are the values that SetHeadCategoryData and onHeadCategoryGroupClick
        // test.
        headCategory.groupId = "0";
        headCategory.id = "0";
        headCategory.name = "应用管理";
        headCategoryList.Add(headCategory);

        MoreWonderfulLevelTwoPageData headCategory2 = new MoreWonderfulLevelTwoPageData();
        headCategory2.groupId = "0";
        headCategory2.id = "1";
        headCategory2.name = "可更新";
        headCategoryList.Add(headCategory2);
        SetHeadCategoryData(headCategoryList);
    }

    public void OnResumeAppStore()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
    }


    /// <summary>
    /// Turning the layout group off and on again marks it for a rebuild, after its horizontal input
    /// has been recalculated.
    /// </summary>
    void CalculateLayoutInputHorizontal()
    {
        HorizontalLayoutGroup horizontalLayout = headCategoryGroup.itemContainer.
            gameObject.GetComponent<HorizontalLayoutGroup>();
        horizontalLayout.CalculateLayoutInputHorizontal();
        horizontalLayout.enabled = false;
        horizontalLayout.enabled = true;
    }

    public void OnCreateAppList()
    {
        Debug.Log("zmx OnCreateAppList : " + marqueeGroup);
        marqueeGroup.ReloadMarquee(0);
        Debug.Log("zmx OnCreateAppList finish");
    }

    /// <summary>
    /// Called by AppManagerBusiness when local data changes. While the other tab is active it does
    /// nothing, and the list reloads when its tab is clicked.
    /// </summary>
    public void OnUpdateLocalApp()
    {
        if (isLocalApp)
        {
            OnCreateAppList();
        }
    }

    private void OnCreateNewerAppList()
    {
        if (isUpdateableApp)
        {
            Debug.Log("RKV 刷新应用管理界面");
            updateMarqueeGroup.ReloadMarquee(0);
        }
    }

    /// <summary>
    /// Builds page index from items index*8 to index*8+7. The loop starts at index*8 and keeps only
    /// i with i/8 == index. For index 1 with 17 apps, i runs 8 to 16 and 16 is dropped, so the page
    /// gets items 8 to 15. For an empty list, the NoneText message is shown instead.
    /// </summary>
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {

        if (isUpdateableApp)
        {
            // The cast gives null if the group's prefab lacks this component. Unlike the local
            // branch, this branch does not check for that.
            AppManagerUpdateMarqueeCell cell = group.GetPrefabInstance(group.marqueeCellPrefab) as
               AppManagerUpdateMarqueeCell;
            List<NewRecoder> AppData = new List<NewRecoder>();

            if (m_AppManagerBusiness.NewerApps.Count == 0)
            {
                NoneText.enabled = true;
                NoneText.text = "暂无更新";
            }
            else
            {
                NoneText.enabled = false;

                for (int i = index * ITEM_PER_CELL; i < m_AppManagerBusiness.NewerApps.Count; i++)
                {
                    if (i / ITEM_PER_CELL == index)
                    {
                        AppData.Add(m_AppManagerBusiness.NewerApps[i]);
                    }
                }
            }


            cell.SetData(AppData);
            return cell;
        }
        else if (isLocalApp)
        {
            Debug.Log("zmx GetMarqueeItem  with group:" + group);
            AppManagerMarqueeCell cell = group.GetPrefabInstance(group.marqueeCellPrefab) as
               AppManagerMarqueeCell;

            if (m_AppManagerBusiness.LocalAppData.Count == 0)
            {
                NoneText.enabled = true;
                NoneText.text = "暂无相关应用";
            }
            else
            {
                if (cell)
                {
                    NoneText.enabled = false;
                    List<LocalApp> localData = new List<LocalApp>();
                    // Works on a copy of LocalAppData, so the slice is taken from one consistent
                    // list.
                    localData.AddRange(m_AppManagerBusiness.LocalAppData);
                    List<LocalApp> AppData = new List<LocalApp>();
                    Debug.Log("zmx AppManagerWindow GetMarqueeItem:" + index + " " + AppData.Count);
                    for (int i = index * ITEM_PER_CELL; i < localData.Count; i++)
                    {
                        if (i / ITEM_PER_CELL == index)
                        {
                            AppData.Add(localData[i]);
                        }
                    }

                    Debug.Log("zmx AppManagerWindow cell set Data");
                    cell.SetData(AppData);

                    Debug.Log("zmx AppManagerWindow cell set Data finish");
                }
            }

            return cell;
        }

        return null;
    }

    /// <summary>
    /// Selects the first entry whose id is "0", or the entry at index 0 if none has that id.
    /// </summary>
    public void SetHeadCategoryData(List<MoreWonderfulLevelTwoPageData> dataList)
    {
        headCategoryGroup.ClearGroup();
        headCategoryGroup.InitGroup(dataList, OnHeadCategoryGroupClick);
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id == "0")
            {
                headCategoryGroup.SelectDefaultButton(i);
                return;
            }
        }
        headCategoryGroup.SelectDefaultButton(0);
    }

    /// <summary>
    /// Records a page-jump statistic when statisticBusiness is set, sets the tab flags, shows only
    /// the matching group, and reloads it from page 0.
    /// </summary>
    private void onHeadCategoryGroupClick(MoreWonderfulLevelTwoPageData data)
    {
        if (data.id == "0")
        {
            //应用管理
            if (statisticBusiness != null)
            {
                Debug.Log("进入应用管理 数据埋点");
                AppstoreInfoStatistic appstoreInfoStatistic = statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>
                    (StatisticEventType.JUMP_INNER_NEW_PAGE);
                AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
                appstorenativeParams.location = PageID.APP_STORE.ToString();
                appstorenativeParams.pageID = "VR_APP_MANAGEMENT";
                appstorenativeParams.pageName = "应用管理";
                AppstoreInfoStatisticData appstoreInfoStatisticData = new AppstoreInfoStatisticData();
                appstoreInfoStatisticData.type = StatisticEventType.JUMP_INNER_NEW_PAGE;
                appstoreInfoStatisticData.@params = appstorenativeParams;
                appstoreInfoStatisticData.extra = null;
                statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>
                    (appstoreInfoStatistic, appstoreInfoStatisticData);
            }

            isLocalApp = true;
            isUpdateableApp = false;
            marqueeGroup.gameObject.SetActive(true);
            updateMarqueeGroup.gameObject.SetActive(false);
            OnCreateAppList();
        }
        else
        {
            if (statisticBusiness != null)
            {
                Debug.Log("进入应用管理可更新 数据埋点");
                AppstoreInfoStatistic appstoreInfoStatistic = statisticBusiness.StartRecordStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>
                    (StatisticEventType.JUMP_INNER_NEW_PAGE);
                AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
                appstorenativeParams.location = PageID.APP_STORE.ToString();
                appstorenativeParams.pageID = "VR_APP_UPDATABLE";
                appstorenativeParams.pageName = "可更新";
                AppstoreInfoStatisticData appstoreInfoStatisticData = new AppstoreInfoStatisticData();
                appstoreInfoStatisticData.type = StatisticEventType.JUMP_INNER_NEW_PAGE;
                appstoreInfoStatisticData.@params = appstorenativeParams;
                appstoreInfoStatisticData.extra = null;
                statisticBusiness.UploadStatisticEvent<AppstoreInfoStatistic, AppstoreInfoStatisticData>
                    (appstoreInfoStatistic, appstoreInfoStatisticData);
            }
            isUpdateableApp = true;
            isLocalApp = false;
            marqueeGroup.gameObject.SetActive(false);
            updateMarqueeGroup.gameObject.SetActive(true);
            OnCreateNewerAppList();
        }
    }


    /// <summary>
    /// Unity calls this when the application gains or loses focus. Each time focus returns, the
    /// installed-app list is requested again.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            Debug.Log("ZMX OnApplicationFocus GetAppStoreAllPage");
            m_AppManagerBusiness.GetLocalAppList();
        }
    }
}
