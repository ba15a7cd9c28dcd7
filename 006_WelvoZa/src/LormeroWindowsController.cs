/*
 * Root controller of the main window. Its Start brings up the managers and SDK environment, builds
 * the top and bottom menus and starts the start-up delay statistic. It then shows the splash
 * image, and only once the splash completes does it enable its Canvas and select the default
 * bottom button. Afterward it switches pages for bottom-menu clicks, recording a click statistic
 * for each. It also routes the exit button into the back-key stack.
 */
using UnityEngine;
using UnityEngine.UI;
public class LormeroWindowsController : SingletonMono<LormeroWindowsController>
{
    public DownMenuGroup downMenuGroup;
    public GameObject downMenuContainer;
    public TopBarBehaviour topBarBehaviour;
    public CloudOnSchoolBtnControll cloudOnSchoolBtnControll;
    public Button ExitBtn;
    public VirtualHead virtalHead;
    public PageID EnterSearchPageId;
    public bool EnableSearch;
    public RecordType RecordType;
    public UserPlayVideoInfoState userPlayVideoInfoState = UserPlayVideoInfoState.DownloadVideo;
    public UserVideoType userVideoType;
    private StatisticBusiness statisticBusiness;
    private StartLoadDelayQualityStatistic startLoadDelayQualityStatistic;
    /// <summary>
    /// Guards UploadStartLoad so that the start-load statistic is uploaded at most once per
    /// instance.
    /// </summary>
    private bool isFirstStatistic = true;
    void Start()
    {
        // The managers initialise in this order before any menu data is set. statisticBusiness is
        // fetched only after BusinessManager.Instance.Init has run.
        GlobalEvent.Instance.InitLormeroDrmBroadCast();
        ChannelsEnvironment.Instance.Init();
        ChannelsEnvironment.Instance.GetVersionEnvironment().SetConfigID();
        SDKEnvironment.Instance.Init();
        WindowManager.Instance.Init();
        BusinessManager.Instance.Init();
        VoiceManager.Instance.Init();
        FileDownloadManager.Instance.Init();
        GlobalEvent.Instance.InitWifi();
        SDKEnvironment.Instance.GetSettingsEnvironment().SetLauncher();
        SDKEnvironment.Instance.GetHeadEnvironment().SetCameraMask();
        if (statisticBusiness == null)
        {
            statisticBusiness = BusinessManager.Instance.GetBusiness<StatisticBusiness>(BusinessName.StatisticBusiness);
        }
        // The exit button does not quit directly: it pops and runs the top of the back-key stack,
        // the same as a back press.
        ExitBtn.onClick.AddListener(ExitProgram);
        virtalHead.Init();
        InitTopMenuData();
        InitDownMenuData();
        // RecordStartLoad uses statisticBusiness, so it must stay after the GetBusiness call
        // above.
        RecordStartLoad();
        SQLManager.Instance.InitSQL();
        // OnSplashComplete is the completion callback; the Canvas is enabled only there.
        ChannelsEnvironment.Instance.GetVersionEnvironment().ShowSplashImage(OnSplashComplete);
    }

    public void RecordStartLoad()
    {
        Debug.Log("DEV statisticBusiness:" + (statisticBusiness == null));
        // Keeps the started event so UploadStartLoad can finish that same event later.
        startLoadDelayQualityStatistic = statisticBusiness.StartRecordStatisticEvent<StartLoadDelayQualityStatistic, StartLoadDelayStatisticData>("START_LOAD_DELAY_QUALITY_STATISTIC");
    }

    public void UploadStartLoad()
    {
        // The first call uploads with result "0"; every later call does nothing.
        if (isFirstStatistic)
        {
            isFirstStatistic = false;
            statisticBusiness.UploadStatisticEvent<StartLoadDelayQualityStatistic, StartLoadDelayStatisticData>(startLoadDelayQualityStatistic,
                new StartLoadDelayStatisticData() { result = "0" });
        }
    }

    private void InitDownMenuData()
    {
        ChannelsEnvironment.Instance.GetVersionEnvironment().SetDownMenuData();
    }
    private void InitTopMenuData()
    {
        ChannelsEnvironment.Instance.GetVersionEnvironment().SetTopMenuData();
    }

    public void OnGroupButtonClick(PageID pageId)
    {
        // Hides the cloud school button and its highlight before any page switch.
        cloudOnSchoolBtnControll.SwitchShowButton(ButtonShowType.Hide);
        cloudOnSchoolBtnControll.cloudOnSchoolButtonLau.HideHighLightBtn();

        // pageName stays empty except for HOT_POINT and MORE_MOVIE, which get fixed ids; it is
        // used only as the statistic's pageID.
        string pageName = "";

        switch (pageId)
        {
            case PageID.HOT_POINT:
                pageName = HTTPController.HotRecommendedNavID;
                break;
            case PageID.APP_STORE:
                break;
            case PageID.INTERACTIVE_CLOUD:
                break;
            case PageID.LIVING_HISTORY:
                break;
            case PageID.MORE_MOVIE:
                pageName = "e5fb54fde9ab48119c87b7945585bc42";
                break;
            case PageID.MY_APP:
                break;
            case PageID.PERSON_CENTER:
                break;
        }
        // Runs for every pageId, including those with no case in the switch.
        WindowManager.Instance.ShowPage(pageId);

        // Starts and immediately uploads a statistic event. location is the enum name, so
        // PageID.APP_STORE gives "APP_STORE".
        ClickBottomTabStatistic clickStatistic = statisticBusiness.StartRecordStatisticEvent<ClickBottomTabStatistic, ClickBottomTabStatisticData>("CLICK_BOTTOM_TAB_STATISTIC");


        statisticBusiness.UploadStatisticEvent<ClickBottomTabStatistic, ClickBottomTabStatisticData>(clickStatistic,
          new ClickBottomTabStatisticData()
          { eventParams = new StatisticParams { pageID = pageName, location = pageId.ToString() } });
    }

    void OnDestroy()
    {
        // Releases the file download manager when this controller is destroyed.
        FileDownloadManager.Instance.OnRelease();
    }

    void ExitProgram()
    {
        LormeroInputManager.Instance.HandleBackKey();
    }

    void OnSplashComplete()
    {
        // Enabling this object's Canvas here means the main window appears only after the splash
        // finishes.
        GetComponent<Canvas>().enabled = true;
        downMenuGroup.SelectDefaultButton();

    }
}
