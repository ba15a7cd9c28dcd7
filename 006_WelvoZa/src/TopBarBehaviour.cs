/*
 * Drives the top bar: it shows the login name and avatar, update notifications and tips, and a
 * separate layout for the lounge and the theatre. Init must run first. It fetches the login and
 * settings business objects, subscribes to their events, wires the buttons and asks for a login
 * check. Login callbacks set the name and avatar, then widen the login button to fit the name.
 * Update callbacks toggle the notification dots and show a fading tip. The history and download
 * buttons write the record and video state into LormeroWindowsController before opening the shared
 * user-video page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using IxvoRa.Class;

public class TopBarBehaviour : MonoBehaviour
{
    public GameObject LauncherTop;
    public GameObject AppTop;
    public Sprite theatreBG;
    public Sprite saloonBG;
    public SettingsBar settingsBar;

    public Button loginButton;

    public Button updateButton;
    public GameObject updateNotification;


    public RawImage userHeadImg;
    private LoginBusiness loginBusiness;

    public Text updateTipText;
    public RectTransform updateTipBG;
    public CanvasGroup updateCanvasGroup;

    public Text userNameTxt;

    // 设定一个默认头像
    public Texture defaultTexture;

    private SettingsBusiness settingsBusiness;

    [HideInInspector]
    public int updateVersionCode;
    [HideInInspector]
    public string updateDownloadUrl;

    public Button SearchButton;
    public Button HistoryButton;
    public Button DownloadInfoButton;
    public Button LikeButton;
    public Button UserInfoBuuton;
    public Button UpdateApkButton;
    public GameObject updateNotificationToApp;
    public void Init()
    {
        settingsBar.Init();
        // The business objects are fetched only once, but the += and AddListener calls below run
        // on every Init call and add another copy of each handler.
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }

        // Login callbacks are attached before CheckLogin, so a result delivered during that call
        // is still handled.
        loginBusiness.OnGetSecondaryTokenCallback += OnGetSecondaryTokenCallback;
        loginBusiness.OnGetUserInfoCallback += OnGetUserInfoCallback;
        loginButton.onClick.AddListener(OnLoginButtonClick);
        UserInfoBuuton.onClick.AddListener(OnLoginButtonClick);
        updateButton.onClick.AddListener(OnUpdateButtonClick);
        UpdateApkButton.onClick.AddListener(OnUpdateButtonClick);
        UpdateApkButton.gameObject.SetActive(false);
        SearchButton.onClick.AddListener(SearchButtonCallBack);
        HistoryButton.onClick.AddListener(HistoryButtonCallBack);
        DownloadInfoButton.onClick.AddListener(DownloadButtonCallBack);

        loginBusiness.CheckLogin();

        settingsBusiness.OnGetAppUpdateInfo += OnGetUpdateInfo;
        settingsBusiness.OnDownloadApk += OnDownloadApk;
        settingsBusiness.OnDownloadApkFail += OnApkDownloadFail;
        settingsBusiness.OnInstallingApk += OnInstallingApk;
    }

    private void OnLoginButtonClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.LOGIN);
    }

    private void OnUpdateButtonClick()
    {
        settingsBusiness.UpdateApp();
    }

    private void OnGetUpdateInfo(bool needUpdate,bool needShowTip)
    {
        updateNotification.SetActive(needUpdate);
        updateNotificationToApp.SetActive(needUpdate);
        // The toast appears only when no update is needed and needShowTip is set; otherwise only
        // the dots change.
        if (!needUpdate&& needShowTip)
        {
            Singleton<WindowManager>.Instance.ShowToast("当前版本为最新版本" + Application.version, 2f, -20f, null, 1f);
        }
    }

    private void OnDownloadApk()
    {
        // updateDownloadUrl must already be set by other code; this tip has no fade-out scheduled,
        // so it stays until another tip or HideUpdateUI replaces it.
        Singleton<FileDownloadManager>.Instance.DownloadApkFile(Application.productName, updateDownloadUrl);
        FadeInUpdateTip("安装包下载中...");
    }

    private void OnInstallingApk()
    {
        // A 3 s delay gives a tip that is fully visible from 1 s to 3 s and gone at 4 s, since the
        // fade-in and the delayed fade-out start together.
        FadeInUpdateTip("正在安装...",true,3f);
    }

    private void OnApkDownloadFail()
    {
        FadeInUpdateTip("下载安装包失败",true);
    }

    private void FadeInUpdateTip(string tip, bool needHide = false,float delayTime = 10f)
    {
        updateTipText.text = tip;
        updateTipBG.gameObject.SetActive(true);
        RectTransform textRect = updateTipText.GetComponent<RectTransform>();
        // The rebuild updates the text's sizeDelta for the new string; the background is then 40
        // wider, e.g. 200 becomes 240.
        LayoutRebuilder.ForceRebuildLayoutImmediate(textRect);
        updateTipBG.GetComponent<RectTransform>().sizeDelta = new Vector2(textRect.sizeDelta.x + 40, textRect.sizeDelta.y);
        updateCanvasGroup.DOPause();
        // Killing the tweens first stops a pending delayed fade-out from hiding this new tip.
        updateCanvasGroup.DOKill();
        updateCanvasGroup.alpha = 0f;
        updateCanvasGroup.DOFade(1f, 1f);
        if (needHide)
        {
            updateCanvasGroup.DOFade(0f,1f).SetDelay(delayTime).OnComplete(()=>
            {
                HideUpdateUI();
            });
        }
    }

    private void HideUpdateUI()
    {
        updateCanvasGroup.DOPause();
        updateCanvasGroup.DOKill();
        updateCanvasGroup.alpha = 0f;
        updateTipBG.gameObject.SetActive(false);
    }

    void OnGetSecondaryTokenCallback(SecondaryTokenValueObject secondaryToken)
    {
        // A non-null token leaves the bar unchanged here.
        if (secondaryToken == null)
        {
            ShowNotLoginBtn();
        }
    }

    private void OnGetUserInfoCallback(DetailUserInfoValueObject userInfo)
    {
        ShowAlreadyLogin(userInfo);
    }

    private void ShowNotLoginBtn()
    {
       
        userNameTxt.text = "登录";
        userHeadImg.texture = defaultTexture;

        ResizeBackGround();


    }

    private void ShowAlreadyLogin(DetailUserInfoValueObject userInfo)
    {
        string userName = string.Empty;
        string headerUrl = string.Empty;

        // A null userInfo is logged and falls through with an empty name and the default avatar.
        if (userInfo == null)
        {
            Debug.LogError("DORROVO UserInfo is Null");
        }
        else
        {
            userName = userInfo.body.data.sname;
            headerUrl = userInfo.body.data.picture;
        }

        userNameTxt.text = userName;
        // The avatar is downloaded only with a non-empty URL while GetWifiState is true; the
        // texture is assigned later in the callback.
        if (string.IsNullOrEmpty(headerUrl) || !settingsBusiness.GetWifiState())
        {
            userHeadImg.texture = defaultTexture;
        }
        else
        {
            HTTPController.Instance.GetPicture(headerUrl, (tex) =>
            {
                userHeadImg.texture = tex;
            });
        }

        // Width depends only on the name, so it can be fitted before the avatar arrives.
        ResizeBackGround();


    }

    /// <summary>
    /// 切换播放场景时上面的按钮改变
    /// </summary>
    public void ChangeForTheatre()
    {
        settingsBar.blueToothBtn.gameObject.SetActive(false);
        settingsBar.controllerBtn.gameObject.SetActive(false);
        settingsBar.settingsBtn.gameObject.SetActive(false);
        loginButton.gameObject.SetActive(false);
        settingsBar.GetComponent<Image>().sprite = theatreBG;

        // Moved out from under loginButton, which is hidden above; a child of an inactive object
        // would be hidden too.
        updateButton.GetComponent<RectTransform>().SetParent(transform);
        updateButton.GetComponent<RectTransform>().SetAsLastSibling();
        updateButton.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-250, 0, 0);
        // The theatre layout sets the bar at y 600, against 200 in the lounge.
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 600, 0);
    }

    /// <summary>
    /// 切换回客厅上面的按钮改变
    /// </summary>
    public void ChangeForSaloon()
    {
        settingsBar.blueToothBtn.gameObject.SetActive(true);
        settingsBar.controllerBtn.gameObject.SetActive(true);
        settingsBar.settingsBtn.gameObject.SetActive(true);
        loginButton.gameObject.SetActive(true);
        // Re-fits the login button to the current name after it is shown again.
        ResizeBackGround();
        settingsBar.GetComponent<Image>().sprite = saloonBG;

        // Put back as the last child of the login button at x 50, so it is drawn over it.
        updateButton.GetComponent<RectTransform>().SetParent(loginButton.transform);
        updateButton.GetComponent<RectTransform>().SetAsLastSibling();
        updateButton.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(50, 0, 0);
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 200, 0);
    }

    /// <summary>
    /// 未登陆/登陆状态改变
    /// </summary>
    private void ResizeBackGround()
    {
        RectTransform userNameRect = userNameTxt.GetComponent<RectTransform>();
        RectTransform loginButtonRect = loginButton.GetComponent<RectTransform>();
        LayoutRebuilder.ForceRebuildLayoutImmediate(userNameRect);
        float textLength = CommonUtils.CalculateLengthOfText(userNameTxt.text, userNameTxt);
        // The button is 80 wider than the measured name, e.g. 120 gives 200; the Vector3 is
        // converted to a Vector2, so its z is dropped and the height is kept.
        loginButton.GetComponent<RectTransform>().sizeDelta =new Vector3(textLength + 80, loginButtonRect.sizeDelta.y);
    }

    public void SearchButtonCallBack()
    {

        Singleton<WindowManager>.Instance.ShowPage(PageID.SEARCH);
    }
    public void HistoryButtonCallBack()
    {
        // These fields are set before ShowPage, because the history and download buttons open the
        // same page id and differ only in them.
        SingletonMono<LormeroWindowsController>.Instance.RecordType = RecordType.History;
        SingletonMono<LormeroWindowsController>.Instance.userPlayVideoInfoState = UserPlayVideoInfoState.HistoryVideo;
        Singleton<WindowManager>.Instance.ShowPage(PageID.UserVideo);
    }
    public void DownloadButtonCallBack()
    {
        SingletonMono<LormeroWindowsController>.Instance.RecordType = RecordType.UserVideo;
        SingletonMono<LormeroWindowsController>.Instance.userPlayVideoInfoState = UserPlayVideoInfoState.DownloadVideo;
        // Only the download path also sets userVideoType.
        SingletonMono<LormeroWindowsController>.Instance.userVideoType = UserVideoType.DownLoadVideo;
        Singleton<WindowManager>.Instance.ShowPage(PageID.UserVideo);
    }
    private void OnPandaClick()
    {
    }
}
