/*
 * Shows one installed app as a list entry and lets the user open or uninstall it. SetData fills
 * the icon, name and version text, picks which of the two removeAbleObj objects to show, wires the
 * three buttons, and asks the store server for the app's store id. OpenApp and DeleteApp each
 * upload a button-click statistic event carrying that id, then call a static Java helper with the
 * package name and the current activity. Entering or releasing the pointer shows the highlight
 * image, and leaving hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IxvoRa.Class;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;
using StatisticEventType = StatisticName;

public class AppManagerItem : ItemBase<LocalApp>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{

    /// <summary>
    /// The next five fields are filled from the LocalApp passed to SetData.
    /// </summary>
    public RawImage icon;
    public Text appName;
    public Text appVersion;
    public Text appSize;
    /// <summary>
    /// Needs at least two entries: index 0 is shown for apps not found in PreInstallApp and index 1
    /// for apps that are.
    /// </summary>
    public GameObject[] removeAbleObj;
    public Button BtnOpenBig;
    public Button BtnOpenSmall;
    public Button BtnDelete;
    public Image highLightImg;

    private LocalApp m_data;

    List<string> UnRemoveAblePackNames = new List<string>() { "com.android.whc.home", "com.asha.vrlib.VRModelActivity" };

    /// <summary>
    /// Set in SetData, so OpenApp and DeleteApp work only after SetData has run.
    /// </summary>
    private StatisticBusiness statisticBusiness;
    /// <summary>
    /// Store id from the version-info reply; it stays 0 until a non-empty reply arrives, so
    /// statistics sent before that carry "0".
    /// </summary>
    private int appid;

    /// <summary>
    /// Empty body; the method exists only to implement IPointerDownHandler.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        highLightImg.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        highLightImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called once per item by AppManagerMarqueeCell.SetData. Button listeners are added here, not
    /// in the inspector.
    /// </summary>
    public override void SetData(LocalApp data)
    {
        statisticBusiness = Singleton<BusinessManager>.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        m_data = data;
        BtnOpenBig.onClick.AddListener(OpenApp);
        BtnOpenSmall.onClick.AddListener(OpenApp);
        BtnDelete.onClick.AddListener(DeleteApp);
        icon.texture = data.icon;
        appName.text = data.appName;
        appVersion.text = string.Format("版本:{0}", data.versionName);
        // Preinstalled apps are recognised by their package name being a key of
        // AppManagerBusiness.PreInstallApp.
        if (Singleton<BusinessManager>.Instance.GetBusiness<AppManagerBusiness>(BusinessName.AppManagerBusiness).PreInstallApp.ContainsKey(data.packageName))
        {
            removeAbleObj[0].SetActive(false);
            removeAbleObj[1].SetActive(true);
        }
        else
        {
            removeAbleObj[1].SetActive(false);
            removeAbleObj[0].SetActive(true);
        }
        // The request sends the app's display name as the single entry of appIds. The reply is
        // handled asynchronously, so appid is set some time after SetData returns.
        AppStoreGetAppNewVersionInfoRequest p = new AppStoreGetAppNewVersionInfoRequest();
        p.appIds = new List<string>();
        p.appIds.Add(data.appName);
        p.deviceName = CommonUtils.GetDeviceName();
        HTTPController.Instance.AppStoreGetAppVersionInfo(p, (jasonData) =>
        {
            Debug.Log("AppStoreGetAppVersionInfo:" + jasonData.ToString());
            // The reply is mapped to a list of NewRecoder, and only the first record's appId is
            // kept.
            List<NewRecoder> appDetailsList = LitJson.JsonMapper.ToObject<List<NewRecoder>>(jasonData.ToJson());
            Debug.Log("recorders.count:" + appDetailsList.Count);
            if (appDetailsList.Count > 0)
            {
                appid = appDetailsList[0].appId;
            }
        }, null);
    }

    private void OpenApp()
    {
        //数据埋点
        Debug.Log("应用管理按钮点击 数据埋点");
        // The statistic object returned here is passed back to UploadStatisticEvent with the
        // filled data.
        AppstoreButtonClickDataStatistic appstoreButtonClickDataStatistic = statisticBusiness.StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>
                    (StatisticEventType.VR_APPSTORE_BUTTON_CLICK);
        AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
        appstorenativeParams.location = "VR_APP_MANAGEMENT";
        AppstoreExtra appstoreExtra = new AppstoreExtra();
        // The extra block identifies the app by store id, name, version and package, and marks the
        // button as "打开".
        appstoreExtra.appId = appid.ToString();
        appstoreExtra.appName = m_data.appName;
        appstoreExtra.version = m_data.versionName;
        appstoreExtra.pkgName = m_data.packageName;
        appstoreExtra.buttonName = "打开";
        AppstoreButtonClickData appstoreButtonClickData = new AppstoreButtonClickData();
        appstoreButtonClickData.type = StatisticEventType.VR_APPSTORE_BUTTON_CLICK;
        appstoreButtonClickData.@params = appstorenativeParams;
        appstoreButtonClickData.extra = appstoreExtra;
        statisticBusiness.UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>
            (appstoreButtonClickDataStatistic, appstoreButtonClickData);
        Debug.LogFormat("打开APP名字为：  --------    " + m_data.packageName);
        AndroidJavaObject currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // The Java helper receives the package name and the current activity.
        Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic("StartApp", new object[] { m_data.packageName, currentActivity });
    }

    private void DeleteApp()
    {
        //数据埋点
        Debug.Log("应用管理按钮点击 数据埋点");
        AppstoreButtonClickDataStatistic appstoreButtonClickDataStatistic = statisticBusiness.StartRecordStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>
                    (StatisticEventType.VR_APPSTORE_BUTTON_CLICK);
        AppstorenativeParams appstorenativeParams = new AppstorenativeParams();
        appstorenativeParams.location = "VR_APP_MANAGEMENT";
        AppstoreExtra appstoreExtra = new AppstoreExtra();
        appstoreExtra.appId = appid.ToString();
        appstoreExtra.appName = m_data.appName;
        appstoreExtra.version = m_data.versionName;
        appstoreExtra.pkgName = m_data.packageName;
        // Same payload as in OpenApp; only the button label differs.
        appstoreExtra.buttonName = "卸载";
        AppstoreButtonClickData appstoreButtonClickData = new AppstoreButtonClickData();
        appstoreButtonClickData.type = StatisticEventType.VR_APPSTORE_BUTTON_CLICK;
        appstoreButtonClickData.@params = appstorenativeParams;
        appstoreButtonClickData.extra = appstoreExtra;
        statisticBusiness.UploadStatisticEvent<AppstoreButtonClickDataStatistic, AppstoreButtonClickData>
            (appstoreButtonClickDataStatistic, appstoreButtonClickData);

        AndroidJavaObject currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        Debug.LogFormat("删除APP名字为：  --------    " + m_data.packageName);

        // The uninstall itself is done by the Java helper. This method does not refresh the list.
        Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic("DeleteApp", new object[] { m_data.packageName, currentActivity });
        NewRecoder newReCoder = new NewRecoder();
        newReCoder.name = m_data.appName;
    }

    /// <summary>
    /// Shows the highlight again after a press, as on pointer enter.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        highLightImg.gameObject.SetActive(true);
    }

}
