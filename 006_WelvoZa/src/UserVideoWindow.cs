/*
 * Runs the user's video page: a record menu switches between the user-video list and watch
 * history, a header group picks downloaded, local or other-device videos, and each choice becomes
 * a state change on a UserPlayInfoStateMachine whose states work against this window. OnWindowShow
 * fetches business objects, wires page-number reporting from all four marquee groups, builds the
 * state table once, and restores the last tab and state kept on LormeroWindowsController.
 * OnWindowHide undoes the subscriptions and parks the machine in Idel. Wi-Fi changes and a
 * TO_MY_DOWNLOAD message can also redirect the page while it is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class UserVideoWindow : WindowBase
{
    public MarqueeGroup historyMarqueeGroup;
    public MarqueeGroup downloadMarqueeGroup;
    public MarqueeGroup loaclVideoMarqueeGroup;
    public MarqueeGroup ExternalVideoMarqueeGroup;
    public SerialVideoPanel SerialVideoPanel;

    public RecordGroup recordGroup;
    public UserVideoHeadGroup UserPlayVideoGroup;

    public Button EditorBtn;
    public Button AllSelectBtn;
    public Button CancelSelectBtn;
    public Button DeleteBtn;

    public GameObject PageNumInfo;
    public Text CurrentPageNumText;
    public Text TotalPageNumText;

    public GameObject BackgroundImage;
    public Button exitButton;

    const int ITEM_PER_CELL = 10;

    List<RecordType> menuList = new List<RecordType> { RecordType.UserVideo, RecordType.History };

    private HistoryBusiness historyBusiness;
    private LoginBusiness loginBusiness;
    private SettingsBusiness settingsBusiness;

    private List<HistoryData> historyList;

    public UserPlayInfoStateMachine stateMachine;

    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);

        if (historyBusiness == null)
        {
            historyBusiness = Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness);
        }
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }

        if (stateMachine == null)
        {
            stateMachine = new UserPlayInfoStateMachine();
        }

        // Plain assignment replaces any earlier handler, so after each show only SetPageNumData is
        // attached, and the removal in OnWindowHide clears it.
        historyMarqueeGroup.PageNumAction = SetPageNumData;
        downloadMarqueeGroup.PageNumAction = SetPageNumData;
        loaclVideoMarqueeGroup.PageNumAction = SetPageNumData;
        ExternalVideoMarqueeGroup.PageNumAction = SetPageNumData;

        // The table is built and Init called only on the first show; later shows reuse the machine
        // and just switch to the saved state below.
        if (stateDic == null)
        {
            stateDic = new Dictionary<UserPlayVideoInfoState, IState<UserVideoWindow>>();
            stateDic.Add(UserPlayVideoInfoState.Idel, new ChangeIdleState());
            stateDic.Add(UserPlayVideoInfoState.DownloadVideo, new DownloadVideoState());
            stateDic.Add(UserPlayVideoInfoState.LocalVideo, new LocalVideoState());
            stateDic.Add(UserPlayVideoInfoState.OtherDeviceVideo, new ExternalVideoState());
            stateDic.Add(UserPlayVideoInfoState.HistoryVideo, new HistoryVideoState());
            stateMachine.Init(this, stateDic, UserPlayVideoInfoState.DownloadVideo);
        }

        Singleton<ChannelsEnvironment>.Instance.GetVersionEnvironment().ShowUserVideoWindow(BackgroundImage);
        Singleton<ChannelsEnvironment>.Instance.GetVersionEnvironment().RegistUserVideoReturn();
        // The state to resume comes from the controller, so reopening the window returns to the
        // list last viewed.
        stateMachine.ChangeState(SingletonMono<LormeroWindowsController>.Instance.userPlayVideoInfoState);

        recordGroup.Init(menuList, OnGroupButtonClick);
        // The saved RecordType's numeric value is used as the button index.
        recordGroup.SelectDefaultButton((int)SingletonMono<LormeroWindowsController>.Instance.RecordType);
        // These subscriptions and the exit listener are removed in OnWindowHide, so each show adds
        // them once per matching hide.
        settingsBusiness.OnWifiChange += OnWifiChange;
        SingletonMono<MessageCenter>.Instance.RegistMessage("TO_MY_DOWNLOAD", OnGetMessage);
        if (exitButton != null)
        {
            exitButton.onClick.AddListener(HandleExitButton);
        }
    }

    protected override void OnWindowHide()
    {
        recordGroup.Release();
        gameObject.SetActive(false);
        historyMarqueeGroup.PageNumAction -= SetPageNumData;
        downloadMarqueeGroup.PageNumAction -= SetPageNumData;
        loaclVideoMarqueeGroup.PageNumAction -= SetPageNumData;
        ExternalVideoMarqueeGroup.PageNumAction -= SetPageNumData;
        // Parks the machine in Idel, whose ChangeIdleState hooks are all empty.
        stateMachine.ChangeState(UserPlayVideoInfoState.Idel);
        if (settingsBusiness != null)
        {
            settingsBusiness.OnWifiChange -= OnWifiChange;
        }
        SingletonMono<MessageCenter>.Instance.UnRegistMessage("TO_MY_DOWNLOAD", OnGetMessage);

        if (exitButton != null)
        {
            exitButton.onClick.RemoveListener(HandleExitButton);
        }
    }

    /// <summary>
    /// Requested state changes are delayed 0.2 seconds by a coroutine, so they only happen if this
    /// component stays active that long.
    /// </summary>
    public void ChangeState(UserPlayVideoInfoState userPlayVideoInfoState)
    {
        StartCoroutine(StateMachineChangeState(userPlayVideoInfoState));
    }

    private IEnumerator StateMachineChangeState(UserPlayVideoInfoState userPlayVideoInfoState)
    {
        yield return new WaitForSeconds(0.2f);
        stateMachine.ChangeState(userPlayVideoInfoState);
    }

    public void OnGroupButtonClick(RecordType recordType)
    {
        // The choice is stored before the switch, so an unhandled RecordType is still remembered
        // even though no state changes.
        SingletonMono<LormeroWindowsController>.Instance.RecordType = recordType;
        switch (recordType)
        {
            case RecordType.UserVideo:
                OnGroupButtonUserVideoClick();
                break;
            case RecordType.History:
                OnGroupButtonHistoryClick();
                break;
            default:
                return;
        }
    }

    private void OnGroupButtonHistoryClick()
    {
        stateMachine.ChangeState(UserPlayVideoInfoState.HistoryVideo);
    }

    private void OnGroupButtonUserVideoClick()
    {
        SetUserVideoHeadDate();
    }

    /// <summary>
    /// Rebuilds the header buttons from the version environment's list and pre-selects the saved
    /// video type only if it appears in that list, using its numeric enum value as the index.
    /// </summary>
    private void SetUserVideoHeadDate()
    {
        UserPlayVideoGroup.ClearGroup();
        UserPlayVideoGroup.InitGroup(Singleton<ChannelsEnvironment>.Instance.GetVersionEnvironment().GetUserVideoHeadTypeList(), OnUserVideoHeadGroupClick);
        foreach (var item in Singleton<ChannelsEnvironment>.Instance.GetVersionEnvironment().GetUserVideoHeadTypeList())
        {
            if (item == SingletonMono<LormeroWindowsController>.Instance.userVideoType)
            {
                UserPlayVideoGroup.SelectDefaultButton((int)SingletonMono<LormeroWindowsController>.Instance.userVideoType);
                break;
            }
        }

    }

    private void OnUserVideoHeadGroupClick(UserVideoType userVideoType)
    {
        // Stores the type for the next show, then maps it to the matching state; any other type is
        // stored but changes nothing.
        SingletonMono<LormeroWindowsController>.Instance.userVideoType = userVideoType;
        switch (userVideoType)
        {
            case UserVideoType.DownLoadVideo:
                stateMachine.ChangeState(UserPlayVideoInfoState.DownloadVideo);
                break;
            case UserVideoType.LocalVideo:
                stateMachine.ChangeState(UserPlayVideoInfoState.LocalVideo);
                break;
            case UserVideoType.OtherDeviceVideo:
                stateMachine.ChangeState(UserPlayVideoInfoState.OtherDeviceVideo);
                break;
        }
    }

    /// <summary>
    /// Only a reconnect acts: it jumps to the history tab and clears the history page-count
    /// callback; a disconnect is ignored.
    /// </summary>
    private void OnWifiChange(bool isConnect)
    {
        if (isConnect)
        {
            OnGroupButtonClick(RecordType.History);
            historyBusiness.OnGetHistoryPageCount = null;
        }
    }


    private Dictionary<UserPlayVideoInfoState, IState<UserVideoWindow>> stateDic;
    /// <summary>
    /// currentPage is zero-based and shown one-based: (0, 3) displays 1 and 3; a total of 0 or less
    /// hides the page indicator.
    /// </summary>
    public void SetPageNumData(int currentPage, int totalPage)
    {
        if (totalPage > 0)
        {

            PageNumInfo.gameObject.SetActive(true);
            CurrentPageNumText.text = (currentPage + 1).ToString();
            TotalPageNumText.text = totalPage.ToString();
        }
        else
        {
            PageNumInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Forces the first button of both the record menu and the header group.
    /// </summary>
    private void OnGetMessage(AbstractMessage message)
    {
        if (message.messageName == "TO_MY_DOWNLOAD")
        {
            recordGroup.HardClickByIndex(0);
            UserPlayVideoGroup.HardClickByIndex(0);
        }
    }

    /// <summary>
    /// Treats the exit button like the back key.
    /// </summary>
    private void HandleExitButton()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
    }
}

/// <summary>
/// State object used for Idel: all three hooks are empty, so the machine can sit here while the
/// window is hidden.
/// </summary>
public class ChangeIdleState : IState<UserVideoWindow>
{
    public UserVideoWindow StateReference { get; set; }
    public void OnStateBreathe()
    {

    }

    public void OnStateEnter()
    {

    }

    public void OnStateExit()
    {

    }
}
