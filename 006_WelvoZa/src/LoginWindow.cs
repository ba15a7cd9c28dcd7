/*
 * Hosts the login UI: it holds the scene references shared by the three login states and owns the
 * state machine that switches between them. Showing the window hides the bottom menu and prepares
 * the phone and SMS fields. It also creates the business, machine and states on first use, then
 * enters the signed-in or sign-in state according to LoginBusiness.IsLogin. Update drives the
 * current state's breathe each frame, and hiding the window restores the menu and releases the
 * machine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRKeyboard.Utils;

/// <summary>
/// 登录界面内通用属性集合。
/// </summary>
public class LoginWindow : WindowBase
{
    public GameObject alreadyLoginBG;
    public GameObject prepareLoginBG;
    public GameObject agreeMentBG;
    public LormeroInputTextField phoneInputTextField;
    public LormeroInputTextField smsCodeTextField;
    public KeyboardManager keyboard;
    public Button agreementBtn;
    public Button getSmsCodeBtn;
    public Button loginBtn;
    public Button backBtn;
    public Text smsCodeText;

    public RawImage headImg;
    public GameObject diamondImg;
    public Text diamondDateText;
    public Text userName;
    public Button logoutBtn;
    public Texture defaultTexture;

    public Button agreementBackBtn;
    public MarqueeGroup agreementMarquee;

    private LoginWindowStateMachine stateMachine = null;
    private LoginBusiness loginBusiness = null;
    Dictionary<LoginWindowStateEnum, IState<LoginWindow>> stateDic = null;

    /// <summary>
    /// 窗口开启。
    /// </summary>
    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        LormeroWindowsController.Instance.downMenuContainer.SetActive(false);

        // A phone number saved by a successful login becomes the field's initial text. Otherwise a
        // hint is shown.
        string tempPhoneNumUserHope = null;
        if (PlayerPrefs.HasKey("phoneNum"))
        {
            tempPhoneNumUserHope = PlayerPrefs.GetString("phoneNum");
        }
        else
        {
            tempPhoneNumUserHope = "请输入手机号登录";
        }
        // The length limits 11 and 6 match the exact lengths that the phone and code patterns in
        // PrepareLoginState accept.
        phoneInputTextField.Init(11, tempPhoneNumUserHope, keyboard, new Vector3(0, -270, 0));
        smsCodeTextField.Init(6, "请输入短信验证码", keyboard, new Vector3(0, -270, 0));
        if (null == loginBusiness)
        {
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (null == stateMachine)
        {
            stateMachine = new LoginWindowStateMachine();
        }
        // States are built and Init runs only on the first show. Later shows reuse the same state
        // objects, so state fields such as AgreementState's flags persist across shows.
        if (null == stateDic)
        {
            stateDic = new Dictionary<LoginWindowStateEnum, IState<LoginWindow>>();
            stateDic.Add(LoginWindowStateEnum.alreadyLogin, new AlreadyLoginState());
            stateDic.Add(LoginWindowStateEnum.prepareLogin, new PrepareLoginState());
            stateDic.Add(LoginWindowStateEnum.agreement, new AgreementState());
            stateMachine.Init(this, stateDic, LoginWindowStateEnum.prepareLogin);
        }
        if (!loginBusiness.IsLogin)
        {
            Debug.Log("not Login!!!!");
            ChangeState(LoginWindowStateEnum.prepareLogin);
        }
        else
        {
            ChangeState(LoginWindowStateEnum.alreadyLogin);
        }
        LormeroInputManager.Instance.RegistBackKey(BackKeyCode.Back, WindowManager.Instance.ReturnToPrevious);
    }

    /// <summary>
    /// 窗口关闭。
    /// </summary>
    protected override void OnWindowHide()
    {
        gameObject.SetActive(false);
        LormeroWindowsController.Instance.downMenuContainer.SetActive(true);
        stateMachine.Release();
    }

    /// <summary>
    /// 每帧驱动状态机。
    /// </summary>
    public void Update()
    {
        // Update can run before the first OnWindowShow has created the machine.
        if (null != stateMachine)
        {
            stateMachine.Breathe();
        }
    }

    /// <summary>
    /// 后退。
    /// </summary>
    public void Back()
    {
        LormeroInputManager.Instance.HandleBackKey(true);
    }

    /// <summary>
    /// 更改状态机当前状态。
    /// </summary>
    /// <param name="state"></param>
    public void ChangeState(LoginWindowStateEnum state)
    {
        stateMachine.ChangeState(state);
    }
}
