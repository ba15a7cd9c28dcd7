/*
 * Handles app-store server replies and turns them into events that views subscribe to. Init hooks
 * up to local-data, download, Wi-Fi and statistics events, then requests the pre-installed package
 * list, which is refetched on reconnect while it is still empty. Loading that list leads to a
 * request for the installed apps, whose reply fills LocalAppDic, after which
 * GetAppStorePreassembleDone fires. Most other methods are callbacks that HTTPController calls:
 * they parse JsonData, often field by field with defaults, and forward the result through an
 * Action. The featured-page group list must be stored by GetAppStoreSelectPageStaticBack before
 * any of its groups can be requested.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LitJson;
using UnityEngine;
using Debug = UnityEngine.Debug;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
public class AppStoreBusiness : BusinessBase
{
    /// <summary>
    /// Set only through ChooseAppType.
    /// </summary>
    private int appType;
    //提供给外界获取app应用列表等
    public Action<int> OnGetPageCount;
    public Action<int> OnGetAppsPages;

    public bool Logined;//是否已登录
    public LocalDataBusiness m_LocalDataBusiness;
    /// <summary>
    /// Installed apps keyed by appName, filled from every local-app reply, including replies to
    /// requests made elsewhere.
    /// </summary>
    public Dictionary<string, LocalApp> LocalAppDic = new Dictionary<string, LocalApp>();
    /// <summary>
    /// Package names of pre-installed apps. It is replaced on each preassemble reply, and it is
    /// also sent to the native side when installed apps are requested.
    /// </summary>
    public List<string> localAppStorePreassemble = new List<string>();
    public LoginBusiness m_LoginBusiness;
    private SettingsBusiness settingsBusiness;
    public StatisticBusiness statisticBusiness;
    public Action OnApkDownloadFail;
    public int endRelatedNum = 0;//相关推荐 第几个头部出发游戏
    public Action<List<AppStoreGetTypeListResponse>> GetAppStoreTypeList;
    public Action<Record> SetRelatedRecord;
    public Action<List<AppStoreGetAppDetailByPackageIdResponse>> GetAppDetailByPackageIdResponse;
    public Action<string> AppAddress;
    public Action<string> AppUpdateAddress;
    /// <summary>
    /// Fires after a preassemble reply is parsed and the local list has been requested.
    /// </summary>
    public Action GetAppStorePreassembleDone;
    public Action OnGetLocalAppInfo;
    public Action OnCheckAppStoreSelectPage;
    public string BranchMarkStaticBodyName;
    public Action<int> totalBranchMarkPageNum;
    private GetBranchMarkStatic getBranchMarkStatic;
    public Action OnGetAppStoreSelectPageStaticFailed;


    public override void Init()
    {
        base.Init();
        m_LoginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        m_LocalDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        // Stays subscribed for as long as this object lives, so this handler runs on every
        // OnGetAppInfo reply.
        m_LocalDataBusiness.OnGetAppInfo += OnGetAppInfo;
        m_LocalDataBusiness.OnAppUninstallSuccess += ReceiveBroadcast;
        //注册下载事件
        Singleton<FileDownloadManager>.Instance.TaskStateChangedEvent+= TaskStateChangedEvent;
        settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        settingsBusiness.OnWifiChange += OnWifiChange;

        if (statisticBusiness == null)
            statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);

        // On failure only a 5-second toast is shown. Later retries come from OnWifiChange.
        HTTPController.Instance.GetAppStorePreassemble(GetAppStorePreassemble, fail =>
        {
            Singleton<WindowManager>.Instance.ShowToast("获取预安装信息失败,请重新连接网络",5);
            Debug.Log("获取预安装app信息失败");
        });
    }

    //Wifi重连刷新
    private void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            Debug.Log("WiFi重连刷新");
            // A list that has already loaded is not refetched, and the retry has no failure
            // handler.
            if (localAppStorePreassemble.Count == 0)
            {
                HTTPController.Instance.GetAppStorePreassemble(GetAppStorePreassemble, null);
            }
        }
    }

    //选择应用类型
    public void ChooseAppType(int type)
    {
        appType = type;
    }

    //获取应用类型回调
    public void GetAppStoreTypeListCallBack(JsonData jsonData)
    {
        var body = jsonData.ToJson();
        Debug.Log("GetAppStoreTypeListCallBack body:" + body);
        var classifyGames = JsonMapper.ToObject<List<AppStoreGetTypeListResponse>>(body);

        if (GetAppStoreTypeList != null) GetAppStoreTypeList(classifyGames);
    }

    //获取APP分页回调
    public void GetAppPageListCallBack(JsonData jsonData)
    {
        string json = jsonData.ToJson();
        Debug.Log("AppStoreBusiness应用查询：  " + json);
        var appPage = JsonMapper.ToObject<AppStorePagelistResponse>(json);
        if (OnGetAppsPages != null)
            OnGetAppsPages(appPage.pages);
    }

    /// <summary>
    /// The server failure is logged first and then passed to the caller's optional faile action. On
    /// success the caller's callback gets the raw JsonData.
    /// </summary>
    public void GetAppPageListCellCallBack(AppStorePagelistRequest request,Action<LitJson.JsonData> callback,Action faile)
    {
        HTTPController.Instance.GetAppPageList(request,callback,s =>
        {
            FailCallBack(s);
            if (faile != null) faile();
        });
    }
    
    //获取最新的app
    public void GetNewestApp(JsonData jasonData)
    {
        Debug.Log("AppStoreGetAppVersionInfo:"+jasonData.ToString());
        List<NewRecoder> recorders = JsonMapper.ToObject<List<NewRecoder>>(jasonData.ToJson());
        // Only the first record is used. An empty list or a null first entry ends the method with
        // no event.
        if(recorders.Count==0)return;
        if(recorders[0]==null)return;
        NewRecoder newRecoder = recorders[0];
        
        #region 暂时配合源代码逻辑，模拟成Record数据
        var record = new Record();
        record.appId = newRecoder.appId;
        record.name = newRecoder.name;
        record.platform = string.Empty;
        record.type = newRecoder.type;
        record.subType = newRecoder.subType;
        record.downloadCount = newRecoder.downloadCount;
        record.packageId = newRecoder.packageId;
        record.icon = newRecoder.icon;
        record.feeType = newRecoder.feeType;
        // A record with no price is taken as zero.
        record.price =(decimal)newRecoder.price.GetValueOrDefault();
        record.version = newRecoder.version;
        record.createTime = newRecoder.createTime;
        record.printSize =newRecoder.printSize;
        // Fields that the NewRecoder reply does not carry are filled with empty or zero values.
        record.size = 0;
        
        if(SetRelatedRecord!=null)
        SetRelatedRecord(record);
        #endregion
    }

    //应用详情回调
    public void GetAppDetailedInfoCallBack(JsonData jsonData)
    {
        string json = jsonData.ToJson();
        Debug.Log("GetAppDetailedInfoCallBack: " + json);
        JsonData envelopeData =jsonData;

        List<AppStoreGetAppDetailByPackageIdResponse> response = new List<AppStoreGetAppDetailByPackageIdResponse>();
        // Builds one response per array element. A missing key gives 0 or an empty string instead
        // of throwing.
        for (int i = 0; i < envelopeData.Count; i++)
        {
            var rep = new AppStoreGetAppDetailByPackageIdResponse();
            rep.id = envelopeData[i].Keys.Contains("id") ? (int)envelopeData[i]["id"] : 0;
            rep.appId = envelopeData[i].Keys.Contains("appId") ? (int)envelopeData[i]["appId"] : 0;
            // apkSourceId is read only when it is a JSON int. A null or any other type gives 0.
            rep.apkSourceId = (envelopeData[i].Keys.Contains("apkSourceId") && envelopeData[i]["apkSourceId"] != null && envelopeData[i]["apkSourceId"].IsInt) ? (int)envelopeData[i]["apkSourceId"] : 0;
            rep.version = (envelopeData[i].Keys.Contains("version") && envelopeData[i]["version"] != null) ? (string)envelopeData[i]["version"] : string.Empty;
            rep.createTime = envelopeData[i].Keys.Contains("createTime") ? (long)envelopeData[i]["createTime"] : 0;
            rep.printSize = envelopeData[i].Keys.Contains("printSize") ? (string)envelopeData[i]["printSize"] : string.Empty;
            rep.fileName = envelopeData[i].Keys.Contains("fileName") ? (string)envelopeData[i]["fileName"] : string.Empty;
            // When updateIntro is missing or null, the field is not assigned and keeps its
            // default. A value that is present but not a string gives an empty string.
            if (envelopeData[i].Keys.Contains("updateIntro") && envelopeData[i]["updateIntro"] != null)
            {
                rep.updateIntro = (envelopeData[i].Keys.Contains("updateIntro") && envelopeData[i]["updateIntro"].IsString) ? (string)envelopeData[i]["updateIntro"] : string.Empty;
            }
            rep.feeType = envelopeData[i].Keys.Contains("feeType") ? (string)envelopeData[i]["feeType"] : string.Empty;
            // The price is read only for "CHARGE" apps, and any other fee type leaves it at its
            // default.
            if (rep.feeType.Equals("CHARGE"))
            {
                // Only a JSON double is taken. LitJson reads 12.5 as a double, but a bare 12 as an
                // int, which gives 0 here.
                rep.price = envelopeData[i].Keys.Contains("price") && envelopeData[i]["price"].IsDouble ? (double)envelopeData[i]["price"] : 0;
            }
            rep.downloadCount = envelopeData[i].Keys.Contains("downloadCount") ? (int)envelopeData[i]["downloadCount"] : 0;
            rep.appDownloadCount = envelopeData[i].Keys.Contains("appDownloadCount") ? (int)envelopeData[i]["appDownloadCount"] : 0;
            rep.introduction = envelopeData[i].Keys.Contains("introduction") ? (string)envelopeData[i]["introduction"] : string.Empty;
            rep.keyWords = envelopeData[i].Keys.Contains("keyWords") ? (string)envelopeData[i]["keyWords"] : string.Empty;
            rep.shortIntro = envelopeData[i].Keys.Contains("shortIntro") ? (string)envelopeData[i]["shortIntro"] : string.Empty;
            rep.icon = envelopeData[i].Keys.Contains("icon") ? (string)envelopeData[i]["icon"] : string.Empty;
            rep.screenShots = envelopeData[i].Keys.Contains("screenShots") ? (string)envelopeData[i]["screenShots"] : string.Empty;
            if (envelopeData[i].Keys.Contains("video") && envelopeData[i]["video"] != null)
            {
                rep.video = (envelopeData[i].Keys.Contains("video") && envelopeData[i]["video"].IsString) ? (string)envelopeData[i]["video"] : string.Empty;
            }
            rep.apkSourcePath = envelopeData[i].Keys.Contains("apkSourcePath") ? (string)envelopeData[i]["apkSourcePath"] : string.Empty;
            rep.name = envelopeData[i].Keys.Contains("name") ? (string)envelopeData[i]["name"] : string.Empty;
            rep.appProvider = envelopeData[i].Keys.Contains("appProvider") ? (string)envelopeData[i]["appProvider"] : string.Empty;
            rep.packageName = envelopeData[i].Keys.Contains("packageName") && envelopeData[i]["packageName"] != null ? (string)envelopeData[i]["packageName"] : string.Empty;
            // versionCode must be a JSON int, or it becomes 0.
            rep.versionCode = envelopeData[i].Keys.Contains("versionCode") && envelopeData[i]["versionCode"].IsInt ? (int)envelopeData[i]["versionCode"] : 0;
            
            response.Add(rep);
        }

        if (GetAppDetailByPackageIdResponse != null) GetAppDetailByPackageIdResponse(response);
    }

     //成功获取APP下载地址回调  跳转搜索的时候也用
    public void AppStoreGetAppAddressCallback(JsonData jsonData)
    {
        // Passes the string form of the JsonData, not a parsed object.
        string jsonAddress = jsonData.ToString();
        if (AppAddress != null) AppAddress(jsonAddress);
        Debug.Log("成功获取APP下载地址：  " + jsonAddress);
    }
    
    
    //获取APP更新下载地址
    public void AppStoreGetUpdateAppAddressCallback(JsonData jsonData)
    {
        var jsonAddress = jsonData.ToString();
        if (AppUpdateAddress != null) AppUpdateAddress(jsonAddress);
        Debug.Log("成功获取APP更新下载地址：  " + jsonAddress);
    }

    //获取预安装App列表
    public void GetAppStorePreassemble(JsonData jsonData)
    {
        string jsonString = jsonData.ToJson();
        Debug.Log(string.Format("GetAppStorePreassemble json:{0}",jsonString));
        // Cleared first, so the list always holds only the latest reply. An entry without
        // packageName adds an empty string.
        localAppStorePreassemble.Clear();
        for (var i = 0; i < jsonData.Count; i++)
        {
            var appStorePreassemble = new AppStorePreassemble();
            appStorePreassemble.id = jsonData[i].Keys.Contains("id") ? (int)jsonData[i]["id"] : 0;
            appStorePreassemble.appName = jsonData[i].Keys.Contains("appName") ? (string)jsonData[i]["appName"] : "";
            appStorePreassemble.packageName = jsonData[i].Keys.Contains("packageName") ? (string)jsonData[i]["packageName"] : "";
            appStorePreassemble.deviceName = jsonData[i].Keys.Contains("deviceName") ? (string)jsonData[i]["deviceName"] : "";
            localAppStorePreassemble.Add(appStorePreassemble.packageName);
        }
        Debug.Log("PVN localAppStorePreassemble 数量: "+localAppStorePreassemble.Count);
        // The local app list is requested before GetAppStorePreassembleDone fires, so both this
        // class and the listener's own request run.
        GetLocalAppList();
        
        if (GetAppStorePreassembleDone != null)
            GetAppStorePreassembleDone();
    }

    //获取本地已安装APP信息
    public void GetLocalAppList()
    {
        Debug.Log("pvn 申请获取本地app信息");
        // The current pre-installed names are sent as a JSON array. The reply comes back through
        // OnGetAppInfo.
        string str = JsonMapper.ToJson(localAppStorePreassemble); 
        m_LocalDataBusiness.GetLocalAppList(str);
    }

    private void OnGetAppInfo(string dataJson,AndroidJavaObject iconMap)
    {
        Debug.Log(string.Format("PVN 本地已安装:{0}",dataJson));
        var preList = JsonMapper.ToObject<List<LocalApp>>(dataJson);
        LocalAppDic.Clear();
        for (int i = 0; i < preList.Count; i++)
        {
            LocalApp app = preList[i];
            // On a duplicate appName the first entry is kept and later ones are skipped.
            if (!LocalAppDic.ContainsKey(app.appName))
                LocalAppDic.Add(app.appName, app);
        }
        if(OnGetLocalAppInfo!=null) 
            OnGetLocalAppInfo();
        Debug.Log("PVN 获取本地app信息成功，数目为： "+LocalAppDic.Count);
    }

    //接收广播
    private void ReceiveBroadcast(string actionName,string appName)
    {
        // "0" is logged as an uninstall and any other value as an install. Either way the local
        // list is requested again.
        if (actionName.Equals("0"))
            Debug.Log("卸载=====>" + appName);
        else
            Debug.Log("安装=====>" + appName);
        GetLocalAppList();
    }
    
    //获取应用市场失败
    private void FailCallBack(string s)
    {
        Debug.Log("获取应用市场失败");
    }
    
    public void AppStoreUpdateDownloadCountSucceed(string s)
    {
        Debug.Log("更新应用市场下载次数成功");
    }

    public void AppStoreUpdateDownloadCountFailed(string s)
    {
        Debug.Log("更新应用市场下载次数失败");
    }

    #region 应用分众

    // 检测是否有应用精选分众
    public void CheckAppStoreSelectPageStaticBack(GetBranchMarkStatic getBMS)
    {
        BranchMarkStaticBodyName = string.Empty;
        // A null result or one with no groups leaves BranchMarkStaticBodyName empty and sends no
        // event or statistic.
        if (getBMS != null && getBMS.groups.Count > 0)
        {
            BranchMarkStaticBodyName = getBMS.bodyName;
            if (OnCheckAppStoreSelectPage != null) OnCheckAppStoreSelectPage();
            
            // With groups present, a bottom-tab click statistic is sent with the hot-recommended
            // page id and the group's body name.
            string pageId = HTTPController.AppstoreHotRecommendedNavID;
            AppstoreClickBottomTabStatistic appstoreClickBottomTabStatistic =
                statisticBusiness.StartRecordStatisticEvent<AppstoreClickBottomTabStatistic, AppstoreClickBottomTabStatisticData>("APP_CLICK_BOTTOM_TAB_STATISTIC");
            AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
            appstorenativeParams.location = PageID.APP_STORE.ToString();
            appstorenativeParams.pageID = pageId;
            appstorenativeParams.pageName = getBMS.bodyName;
            AppstoreClickBottomTabStatisticData appstoreClickBottomTabStatisticData = new AppstoreClickBottomTabStatisticData()
            {
                type = "CLICK_BOTTOM_TAB",
                @params = appstorenativeParams,
            };
            statisticBusiness.UploadStatisticEvent(appstoreClickBottomTabStatistic, appstoreClickBottomTabStatisticData);
        }
    }

    public GetBranchMarkStatic BranchMarkStaticGet()
    {
        return getBranchMarkStatic;
    }
    //获取精选页分众列表
    public void GetAppStoreSelectPageStaticBack(GetBranchMarkStatic getBMS)
    {
        // Must run before GetAppStoreSelectPageDataWithGroupId, which reads the groups stored
        // here.
        this.getBranchMarkStatic = getBMS;
        if (totalBranchMarkPageNum != null)
            totalBranchMarkPageNum(getBranchMarkStatic.groups.Count);
    }

    //获取精选页某个分组内容
    public void GetAppStoreSelectPageDataWithGroupId(int num,Action<BranchMarkPage> bmp,Action faile)
    {
        FocusDataRequest appRequest = new FocusDataRequest();
        // num is a zero-based index into the stored groups and must be within range. Failures go
        // to GetAppStoreSelectPageStaticBackFailed, not to the faile argument.
        appRequest.groupId = getBranchMarkStatic.groups[num].groupId;
        appRequest.compId = getBranchMarkStatic.groups[num].componentsId;
        HTTPController.Instance.GetAppStoreSelectPageData(appRequest, bmp, GetAppStoreSelectPageStaticBackFailed);
    }

    //获取精选页分众请求失败
    public void GetAppStoreSelectPageStaticBackFailed(string s)
    {
        if (OnGetAppStoreSelectPageStaticFailed != null) OnGetAppStoreSelectPageStaticFailed();
        Debug.Log("无精选页分众");
    }

    #endregion

    private void TaskStateChangedEvent(FileDownloadTask data)
    {
        // Only APK downloads are handled, and among them only the error state.
        if (data.fileType != FileType.ApkFile)
            return;
        Debug.Log("下载状态更新: " + data.name); 
        FileDownloadState state = data.state;
        switch(state)
        {
            case FileDownloadState.error:
                string tip = string.Format ("{0}下载出错", data.name);
                Singleton<WindowManager>.Instance.ShowToast(tip, 2f);
                Debug.Log("当前下载APP出错了,删除安装包 ： " + data.name);
                // A failed APK download is deleted after the toast, and then OnApkDownloadFail is
                // raised.
                Singleton<FileDownloadManager>.Instance.DeleteDownload(data);
                OnApkDownloadFail?.Invoke();
                break;
        }
    }
}
