/*
 * Keeps the list of apps installed on the device and works out which of them have a newer version
 * in the app store. Once the store business has loaded the pre-installed package names, it asks
 * LocalDataBusiness for the installed apps. The reply is turned into LocalApp entries with icon
 * textures, sorted, and announced through onLocalDataChange. It then fetches the whole store
 * catalogue and asks the server for version info on those apps. Any store entry whose versionCode
 * is above the installed one goes into NewerApps, after which onGetAppStoreVersionInfo fires.
 * Install and uninstall broadcasts restart this chain, and an install broadcast also removes the
 * downloaded APK of currentOperApp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

public class AppManagerBusiness : BusinessBase
{
    /// <summary>
    /// Rebuilt whole on every local-app reply and kept sorted by LocalAppComparer. Each entry owns
    /// a Texture2D icon, which is destroyed before the list is replaced.
    /// </summary>
    public List<LocalApp> LocalAppData = new List<LocalApp>();
    
    //用来排序用的APP判断列表
    public Dictionary<string, LocalApp> PreInstallApp = new Dictionary<string, LocalApp>();
    
    /// <summary>
    /// Overwritten by each page-list reply, so it holds only the latest response.
    /// </summary>
    public AppStorePagelistResponse appStorePageList = new AppStorePagelistResponse();
    /// <summary>
    /// Store entries whose versionCode is above that of the installed app with the same
    /// packageName. It is cleared and refilled on each version-info reply.
    /// </summary>
    public List<NewRecoder> NewerApps = new List<NewRecoder>();
    /// <summary>
    /// Every store record returned by the last version-info reply, whether installed or not.
    /// </summary>
    public List<NewRecoder> AppStoreAll = new List<NewRecoder>();
    private LocalDataBusiness m_LocalDataBusiness;
    
    public Action onLocalDataChange;
    public Action onGetAppStoreVersionInfo;
    /// <summary>
    /// Set from outside before an install. On the install broadcast ("1") its name locates the
    /// downloaded APK, and it is then reset to null.
    /// </summary>
    public NewRecoder currentOperApp;

    private AppStoreBusiness appBus;
    public override void Init()
    {
        base.Init();
        m_LocalDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        m_LocalDataBusiness.OnAppUninstallSuccess += OnAppUninstallSuccessEvent;
        appBus = Singleton<BusinessManager>.Instance.GetBusiness<AppStoreBusiness>(BusinessName.AppStoreBusiness);
        // Plain assignment, so any handler set earlier on this delegate is replaced. The local
        // list is first requested once the pre-installed package names are known.
        appBus.GetAppStorePreassembleDone = () =>
        {
            GetLocalAppList();
        };
    }

    //获取本地已安装APP信息
    public void GetLocalAppList()
    {
        // Subscribes for a single reply. OnGetLocalAppInfoCallback unsubscribes itself, so each
        // call to this method handles one answer.
        m_LocalDataBusiness.OnGetAppInfo += OnGetLocalAppInfoCallback;
         // The pre-installed package names go to the native side as a JSON array of strings.
         string str = JsonMapper.ToJson(appBus.localAppStorePreassemble); 
         m_LocalDataBusiness.GetLocalAppList(str);
         Debug.Log("mzk GetLocalAppList called");
    }

    private void OnGetLocalAppInfoCallback(string JsonData, AndroidJavaObject iconMap)
    {
        LogUtils.Log("MZK appInfoCallback : "+JsonData);
        m_LocalDataBusiness.OnGetAppInfo -= OnGetLocalAppInfoCallback;
        // The whole list is replaced, not merged, so apps that were uninstalled drop out. The old
        // list's icons are destroyed first.
        foreach (var oldApp in LocalAppData)
        {
            if (oldApp.icon != null)
            {
                UnityEngine.Object.Destroy(oldApp.icon);
            }
        }
        // Whatever JSON field LitJson does not map stays at its default value in each LocalApp.
        LocalAppData = JsonMapper.ToObject<List<LocalApp>>(JsonData);
        
        foreach (var localApp in LocalAppData)
        {
            // The icon bytes are fetched one package at a time through a static Java call, using
            // the icon map that came with the reply.
            byte[] iconData =
                Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<byte[]>("GetAppIcon", localApp.packageName,
                    iconMap); 
            // The 128x128 size is only a starting size. LoadImage resizes the texture to the
            // decoded image, and Apply uploads it to the GPU.
            Texture2D texture2D = new Texture2D(128, 128);
            texture2D.LoadImage(iconData);
            texture2D.Apply();
            localApp.icon = texture2D;
        }
        
        // Sorting has to come after the icons are loaded and before listeners are told, so views
        // see the final order.
        LocalAppData.Sort(new LocalAppComparer());
        OnRefreshData(JsonData,iconMap);
        // Each local refresh also triggers a full catalogue fetch, which recomputes NewerApps
        // against the new list.
        GetAppStoreAllPage();
    }
    //接收广播
    private void OnAppUninstallSuccessEvent(string actionName,string appName)
    {
        Debug.Log("Mzk OnAppUninstallSuccess :"+actionName +" "+appName);
        // "0" is an uninstall and only reloads the list. "1" is an install, which first removes
        // the finished download. Any other value does nothing.
        if (actionName == "0")
        {   
            GetLocalAppList();
        }
        else if (actionName == "1")
        {
            Debug.Log("mzk App Install CallBack in");
            if (currentOperApp != null)
            {
                 // The download task is matched by its full local path,
                 // persistentDataPath/<name>.apk. Only an APK-type task found this way is removed.
                 var localpath= Path.Combine(Application.persistentDataPath, currentOperApp.name + ".apk");
                 FileDownloadTask taskData = Singleton<FileDownloadManager>.Instance.GetApkDownloadFile().Find(
                     (FileDownloadTask p) =>
                     {
                         return p.videoPath == localpath;
                     });
                 Debug.Log("mzk : del loclpath : "+localpath);
                 Debug.Log("mzk file down load Task data = "+taskData );
                 if (taskData != null && (taskData.fileType == FileType.ApkFile))
                 {
                     Debug.Log("安装完成，请求删除安装包=====>"+localpath);
                     // A task that is still loading is paused before it is deleted.
                     if (taskData.state == FileDownloadState.loading)
                     {
                         Singleton<FileDownloadManager>.Instance.PauseDownload(taskData);
                     }
                     Singleton<FileDownloadManager>.Instance.DeleteDownload(taskData);
                     taskData = null;
                 }
                
                 currentOperApp = null;
            }
            GetLocalAppList();
        }
    }
    private void OnRefreshData(string data,AndroidJavaObject iconMap)
    {
        onLocalDataChange?.Invoke();
    }

    //获取应用类型
    public void GetAppStoreTypeList()
    {
        NewerApps.Clear();
        AppStoreAll.Clear();
        // Both lists are emptied as soon as the request goes out, so they stay empty until a
        // version-info reply refills them.
        HTTPController.Instance.GetAppStoreTypeList(GetAppStoreTypeListCallBack, go=>
        {
            Debug.Log(string.Format("获取失败:{0}",go));
        });
    }
    
    //获取应用类型回调
    private void GetAppStoreTypeListCallBack(JsonData jsonData)
    {
        Debug.Log("HDX GetAppStoreTypeListCallBack");
        var list = JsonMapper.ToObject<List<AppStoreGetTypeListResponse>>(jsonData.ToJson());
        var typeRecords = new List<Record>();
        // Every reply, success or failure, counts down once. If the type list is empty, no request
        // is made and the version check is never reached.
        int pending = list.Count;
        // The version check runs once every type has replied, with the records of them all.
        Action typeAnswered = () =>
        {
            if (--pending == 0)
            {
                AppStoreGetAppVersionInfo(typeRecords);
            }
        };
        for (var i = 0; i < list.Count; i++)
        {
            AppStorePagelistRequest appRequest = new AppStorePagelistRequest();
            appRequest.type = list[i].type;
            // int.MaxValue as page size asks for every app of the type in a single page.
            appRequest.pageSize = int.MaxValue;
            appRequest.deviceName = CommonUtils.GetDeviceName();
            HTTPController.Instance.GetAppPageList(appRequest,(JsonData data) =>
            {
                AppStorePagelistResponse appStorePageList = JsonMapper.ToObject<AppStorePagelistResponse>(data.ToJson());
                // Shared with all the other type requests, so it ends up holding whichever reply
                // arrived last.
                this.appStorePageList = appStorePageList;
                typeRecords.AddRange(appStorePageList.records);
                typeAnswered();
            },go=>
            {
                Debug.Log(string.Format("获取失败:{0}",go));
                // A failed type still counts as answered, so the version check runs with the
                // records that did arrive.
                typeAnswered();
            });
        }
    }
    
    public void GetAppStoreAllPage()
    {
        AppStorePagelistRequest appRequest = new AppStorePagelistRequest();
        // No type is set, so this asks for the whole catalogue in one page.
        appRequest.pageSize = int.MaxValue;
        appRequest.deviceName = CommonUtils.GetDeviceName();
        HTTPController.Instance.GetAppPageList(appRequest,(JsonData data) =>
        {
            AppStorePagelistResponse appStorePageList = JsonMapper.ToObject<AppStorePagelistResponse>(data.ToJson());
            this.appStorePageList = appStorePageList;
            AppStoreGetAppVersionInfo(appStorePageList.records);
        },go=>
        {
            Debug.Log(string.Format("获取失败:{0}",go));
        });
    }

    //获得预安装APP的字典
    public void GetPreInstallApp()
    {
        PreInstallApp.Clear();
        foreach (var item in LocalAppData)
        {
            // Collects the installed apps whose packageName appears in the store's pre-installed
            // list, keyed by package name.
            if (appBus.localAppStorePreassemble.Exists((pm)=>{return pm == item.packageName;}))
            {
                // Dictionary.Add throws if two installed entries share a packageName.
                PreInstallApp.Add(item.packageName,item);
                Debug.Log("mzk PreInstallApp"+ item.packageName);
            }
        }
    }
    
    /// <summary>
    /// Sends the appId of each given record in one request. The reply is then matched against
    /// LocalAppData by packageName.
    /// </summary>
    private void AppStoreGetAppVersionInfo(List<Record> records)
    {
        // 查找升级的APP 从遍历所有的APP
        List<Record> list = new List<Record>();
        list.AddRange(records);
        AppStoreGetAppNewVersionInfoRequest appStoreGetAppNewVersionInfoRequest = new AppStoreGetAppNewVersionInfoRequest();
        appStoreGetAppNewVersionInfoRequest.appIds =  new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            appStoreGetAppNewVersionInfoRequest.appIds.Add(list[i].appId.ToString());
            Debug.Log("mzk Get Recoder :"+list[i].name);
        }
        appStoreGetAppNewVersionInfoRequest.deviceName = CommonUtils.GetDeviceName();
        // No failure callback is passed, so on a failed request the lists and listeners are left
        // as they were.
        HTTPController.Instance.AppStoreGetAppVersionInfo(appStoreGetAppNewVersionInfoRequest, jasonData=>
        {
            NewerApps.Clear();
            AppStoreAll.Clear();
            Debug.Log("AppStoreGetAppVersionInfo:"+jasonData.ToString());
            //解析成应用市场记录
            List<NewRecoder> recorders = JsonMapper.ToObject<List<NewRecoder>>(jasonData.ToJson());
            Debug.Log("recorders.count:"+recorders.Count);
            AppStoreAll.AddRange(recorders);
            //遍历所有的本地的App
            foreach (var app in LocalAppData)
            {
                //针对每个App遍历版本
                for (int i = 0; i < AppStoreAll.Count; i++)
                {
                    if (app.packageName == AppStoreAll[i].packageName)
                    {
                        // Worked case: an installed versionCode of 3 against a store versionCode
                        // of 5 adds the store entry to NewerApps. An equal or lower store code
                        // only logs.
                        if (app.versionCode < AppStoreAll[i].versionCode)
                        {
                            Debug.Log($"mzk :{AppStoreAll[i].name} have new Version packid : {app.versionName}");
                            NewerApps.Add(AppStoreAll[i]);
                        }
                        else
                        {
                            Debug.Log("mzk :"+AppStoreAll[i].name+" is Newest" );
                        }
                    }
                }
            }
            if (onGetAppStoreVersionInfo != null)
            {
                onGetAppStoreVersionInfo();
            }
        },null);
    }

    //按位次排序的比较器
    public class LocalAppComparer : IComparer<LocalApp>
    {
        private AppStoreBusiness appBus;
        /// <summary>
        /// Orders pre-installed apps first. The other apps come in descending lastUpdateTime, with
        /// ties broken by descending firstInstallTime.
        /// </summary>
        public int Compare(LocalApp left, LocalApp right)
        {
            if (appBus == null)
            {
                // Looked up on the first comparison and reused for the rest of the sort.
                appBus = Singleton<BusinessManager>.Instance.GetBusiness<AppStoreBusiness>(BusinessName.AppStoreBusiness);
            }
            bool leftPre = appBus.localAppStorePreassemble.Exists(pm=>{ return pm == left.packageName;});
            bool rightPre = appBus.localAppStorePreassemble.Exists(pm=>{ return pm == right.packageName;});

            // Two pre-installed apps compare equal, so their order among themselves is not decided
            // here.
            if (leftPre && rightPre)//都为预安装APP
            {
                return 0;
            }
            //如何左边的APP在预安装列表内
            if (leftPre && !rightPre)
            {
                return -1;
            }
            //如何有边的APP在预安装列表内
            if (!leftPre && rightPre)
            {
                return 1;
            }

            //剩下的情况都是都不在预安装列表内
            long leftLastUpdate = long.Parse(left.lastUpdateTime);
            long rightLastUpdate = long.Parse(right.lastUpdateTime);
            if (leftLastUpdate > rightLastUpdate)
            {
                return -1;
            }
            //最后更新时间相同
            if (left.lastUpdateTime == right.lastUpdateTime)
            {
                long leftInstallTime = long.Parse(left.firstInstallTime);
                long rightInstallTime = long.Parse(right.firstInstallTime);
                if (leftInstallTime > rightInstallTime)
                {
                    return -1;
                }

                if (left.firstInstallTime == right.firstInstallTime)
                {
                    return 0;
                }
                return 1;
            }
            //新APP
            return 1;
        }
    }
}
