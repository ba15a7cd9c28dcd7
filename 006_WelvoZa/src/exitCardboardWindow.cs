/*
 * Single-instance exit menu for card-board mode. From it the user can leave the mode, open the
 * controller guide, or choose left- or right-hand controller mode. Init runs on every ShowExitMenu
 * but wires buttons only once. While the menu is open, the home channel view's button stops
 * receiving raycasts. The hand-setting panel adds toggle and confirm listeners each time it opens
 * and removes them all on confirm. NoloC1Manager receives onResetHandPos so it can resync the
 * toggles with its current mode.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class ExitCardboardWindow : SingletonMono<ExitCardboardWindow>
{
    public GameObject exitMenu;
    public Button LeaveCardboardModeBtn;
    public Button ControllerGuideBtn;
    public Button ControllerPostSettingBtn;
    public Button ExitBackMenuBtn;
    public GameObject ControllerPostSettingGo;
    public Toggle LeftHandTog;
    public Toggle RightHandTog;
    public Button ControllerPostSettingComfirmBtn;
    bool isLeftHand;
    AllChannelsView allChannelsView;
    bool isInit;

    void Init()
    {
        // The object moves to the last sibling on every call, before the once-only check, so it
        // draws over siblings added since the last time.
        transform.SetAsLastSibling();
        if (isInit) { return; }
        isInit = true;
        LeaveCardboardModeBtn.onClick.AddListener(OnLeaveCardboardModeClick);
        ControllerGuideBtn.onClick.AddListener(OnControllerGuideClick);
        ControllerPostSettingBtn.onClick.AddListener(OnControllerPostSettingClick);
        ExitBackMenuBtn.onClick.AddListener(CloseExitMenu);

        NoloC1Manager.Instance.onResetHandPos = onResetHandPos;
        // The current window must be a HomeWindow. Otherwise the cast gives null and reading
        // AllChannelsView throws.
        allChannelsView = (Singleton<WindowManager>.Instance.GetCurrentWindow() as HomeWindow).AllChannelsView;
    }

    public void ShowExitMenu()
    {
        Init();
        ControllerPostSettingGo.SetActive(false);
        exitMenu?.SetActive(true);
        if (allChannelsView != null)
        {
            allChannelsView.OnExit();
            // With raycasts off, the channel button ignores the pointer while the menu is open;
            // CloseExitMenu turns them back on.
            allChannelsView.ChannelBtn.image.raycastTarget = false;
        }

        NoloC1Manager.Instance.ResetHandPos();
    }

    public void CloseExitMenu()
    {
        exitMenu?.SetActive(false);
        if (allChannelsView != null)
        {
            allChannelsView.ChannelBtn.image.raycastTarget = true;
        }
    }

    void OnLeaveCardboardModeClick()
    {
        Singleton<WindowManager>.Instance.ClearWindowToChanel();
        SingletonSuperMono<MainScenceModeManager>.Instance.HomeEnter = false;
        MGCardBoardNative.BackAction();
        CloseExitMenu();
    }

    void OnControllerGuideClick()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.NoloControllerGuideWindow);
        CloseExitMenu();
    }

    void OnControllerPostSettingClick()
    {
        CloseExitMenu();
        ControllerPostSettingGo.SetActive(true);
        onResetHandPos();
        LeftHandTog.onValueChanged.AddListener(OnLeftHandSelect);
        RightHandTog.onValueChanged.AddListener(OnRightHandSelect);

        // Confirm applies the chosen hand, then removes every listener from the confirm button and
        // both toggles. The next opening adds them again, so they do not stack.
        ControllerPostSettingComfirmBtn.onClick.AddListener(() =>
        {
            NoloC1Manager.Instance.SetLeftRightHandMode(isLeftHand);
            ControllerPostSettingGo.SetActive(false);
            ControllerPostSettingComfirmBtn.onClick.RemoveAllListeners();
            LeftHandTog.onValueChanged.RemoveAllListeners();
            RightHandTog.onValueChanged.RemoveAllListeners();
        });

    }

    void OnLeftHandSelect(bool isOn)
    {
        Text text = LeftHandTog.transform.GetComponentInChildren<Text>();
        isLeftHand = isOn;
        if (isOn)
        {
            text.color = new Color(0.13333334f, 0.6666667f, 0.96862745f);
            NoloC1Manager.Instance.ResetHandPos(true);
        }
        else text.color = new Color(0.7764706f, 0.7764706f, 0.7764706f);
    }

    void OnRightHandSelect(bool isOn)
    {
        Text text = RightHandTog.transform.GetComponentInChildren<Text>();
        // Right on means left-hand off. In onResetHandPos both calls agree: with isLeftMode true,
        // the left call sets true and the right call sets !false, which is also true.
        isLeftHand = !isOn;
        if (isOn)
        {
            text.color = new Color(0.13333334f, 0.6666667f, 0.96862745f);
            NoloC1Manager.Instance.ResetHandPos(false);
        }
        else text.color = new Color(0.7764706f, 0.7764706f, 0.7764706f);
    }

    /// <summary>
    /// Sets the toggles from the manager's current mode, then calls both handlers directly, so the
    /// label colors and isLeftHand match even when no toggle listener is attached.
    /// </summary>
    void onResetHandPos()
    {
        if (NoloC1Manager.Instance.isLeftMode)
        {
            LeftHandTog.Select();
            LeftHandTog.isOn = true;
            RightHandTog.isOn = false;
        }
        else
        {
            RightHandTog.isOn = true;
            LeftHandTog.isOn = false;
            RightHandTog.Select();
        }

        OnLeftHandSelect(NoloC1Manager.Instance.isLeftMode);
        OnRightHandSelect(!NoloC1Manager.Instance.isLeftMode);
    }
}
