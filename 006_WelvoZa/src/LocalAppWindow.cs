/*
 * Shows the installed apps as a paged marquee with ten apps per page. On show it subscribes to the
 * data layer's app-info event and requests the list. OnGetAppInfo then parses the JSON, loads each
 * icon through a static Java call, sorts the store app to the front and reloads the marquee. The
 * marquee calls back GetMarqueeListCount and GetMarqueeItem. Tile clicks return through
 * OnItemClick, which launches the app unless the click came from a delete button. OnWindowHide
 * undoes the subscriptions made in OnWindowShow.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using IxvoRa.Class;

public class LocalAppWindow : WindowBase, IMarqueeDelegate
{
    private const int ITEM_PER_CELL = 10;
    public MarqueeGroup marqueeGroup;
    public Button manageAppButton;
    public Text buttonText;
    public Texture defaultIconTexture;
    public Texture storeIconTexture;
    private LocalDataBusiness localDataBusiness;
    private List<string> AppWhiteList = new List<string>();
    private List<LocalApp> appList;
    private int totalCount;
    private bool isDelete = false;

    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        if (localDataBusiness == null)
        {
            localDataBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LocalDataBusiness>(BusinessName.LocalDataBusiness);
        }
        // The handler is added on every show and removed on every hide; without the removal, a
        // second show would run OnGetAppInfo twice.
        localDataBusiness.OnGetAppInfo += OnGetAppInfo;
        marqueeGroup.SetMarqueeDelegate(this);
        GetLocalApp();
        ChangeDeleteState(false);
        manageAppButton.onClick.AddListener(OnManageBtnClick);
    }

    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        localDataBusiness.OnGetAppInfo -= OnGetAppInfo;
        manageAppButton.onClick.RemoveListener(OnManageBtnClick);
    }

    /// <summary>
    /// Also caches the app count in totalCount, which GetSmallAppList relies on, so it must run
    /// before pages are requested. Example: 23 apps gives CeilToInt(2.3) = 3 pages.
    /// </summary>
    public int GetMarqueeListCount()
    {
        if (appList == null)
        {
            totalCount = 0;
            return totalCount;
        }
        totalCount = appList.Count;
        Debug.Log("VXN app data total count : " + totalCount);
        return Mathf.CeilToInt(totalCount * 1f / ITEM_PER_CELL);
    }

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        List<LocalApp> localAppList = GetSmallAppList(index);
        LocalAppMarqueeCell cell = group.GetPrefabInstance(marqueeGroup.marqueeCellPrefab) as LocalAppMarqueeCell;
        cell.SetData(localAppList);
        cell.OnItemClick = OnItemClick;
        cell.SetState(isDelete ? (int)AppState.deleteState : (int)AppState.normalStete);
        return cell;
    }

    /// <summary>
    /// Copies the slice from index*10 up to ten items, cut off at totalCount. Example: with 23
    /// apps, index 2 starts at 20 and stops after 20, 21 and 22, because count+1 then exceeds 23.
    /// </summary>
    private List<LocalApp> GetSmallAppList(int index)
    {
        List<LocalApp> dataList = new List<LocalApp>();
        int count = ITEM_PER_CELL * index;
        for (int i = 0; i < ITEM_PER_CELL; i++)
        {
            if (count + 1 > totalCount)
            {
                break;
            }
            
            LocalApp app = appList[count];
            dataList.Add(new LocalApp(app.appName, app.packageName, app.versionName, app.versionCode,
                app.lastUpdateTime,app.firstInstallTime, app.icon));
            count++;
        }
        return dataList;
    }

    public void GetLocalApp()
    {
        localDataBusiness.GetLocalAppList(null);
    }

    private void OnGetAppInfo(string dataJson, AndroidJavaObject iconMap)
    {
        if (appList == null)
        {
            appList = new List<LocalApp>();
        }
        // Destroys the icons this method created on the previous load; the two shared inspector
        // textures are kept because other records reuse them.
        foreach (LocalApp oldApp in appList)
        {
            if (oldApp.icon != null && oldApp.icon != storeIconTexture && oldApp.icon != defaultIconTexture)
            {
                UnityEngine.Object.Destroy(oldApp.icon);
            }
        }
        appList.Clear();
        Debug.Log(dataJson);
        List<LocalApp> list = JsonMapper.ToObject<List<LocalApp>>(dataJson);
        for (int i = 0; i < list.Count; i++)
        {
            LocalApp localApp = list[i];
            LocalApp app = new LocalApp(localApp.appName, localApp.packageName, localApp.versionName, localApp.versionCode,
                localApp.lastUpdateTime,localApp.firstInstallTime, null);
            try
            {
                // One fixed package uses storeIconTexture instead of a loaded icon.
                if (app.packageName == "com.allara.appstore")
                {
                    app.icon = storeIconTexture;
                }
                else
                {
                    byte[] bytesChip = Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<byte[]>("GetAppIcon", localApp.packageName);
                    // LoadImage resizes the texture to the decoded image, so 128x128 is only the
                    // starting size. Any exception in this block, including one from the Java
                    // call, falls back to defaultIconTexture.
                    Texture2D icon = new Texture2D(128, 128);
                    icon.LoadImage(bytesChip);
                
                    icon.Apply();
                    app.icon = icon;
                }
            }
            catch (Exception e)
            {
                Debug.Log("VXN"+e);
                app.icon = defaultIconTexture;
            }
            appList.Add(app);
        }
        // Puts the package that the settings environment names as the app store first; all other
        // pairs compare equal. List.Sort is not stable, so the other apps may not keep their JSON
        // order.
        appList.Sort(delegate(LocalApp left, LocalApp right)
        {
            string appStoreName = Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetAppStoreName();
            if (left.packageName == appStoreName && right.packageName != appStoreName)
            {
                return -1;
            }
            else if (left.packageName != appStoreName && right.packageName == appStoreName)
            {
                return 1;
            }
            return 0;
        });
        // Reloads from page 0 once appList is fully rebuilt.
        marqueeGroup.ReloadMarquee(0);
    }

    private void OnItemClick(LocalApp localApp, bool isDelete)
    {
        if (isDelete)
        {
            Debug.Log("VXN delete packageName :" + localApp.packageName);
        }
        else
        {
            Debug.Log("VXN launch app : " + localApp.packageName);
            localDataBusiness.StartApp(localApp.packageName);
        }
    }

    private void OnManageBtnClick()
    {
        Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().StartAppSettings();
    }

    /// <summary>
    /// Stores the mode for cells built later and switches the manage button's label between its two
    /// texts.
    /// </summary>
    private void ChangeDeleteState(bool isDelete)
    {
        this.isDelete = isDelete;
        if (isDelete)
        {
            buttonText.text = "退出管理";
        }
        else
        {
            buttonText.text = "应用管理";
        }
    }
}
