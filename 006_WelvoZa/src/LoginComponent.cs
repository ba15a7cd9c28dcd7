using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRKeyboard.Utils;
using IxvoRa.Class;
using LoginComponentStateEnum = LoginWindowStateEnum;

/// <summary>
/// 登录界面
/// </summary>
public class LoginComponent : LormeroComponent
{
    // Token: 0x04000B08 RID: 2824
    public Action onComponentShow;

    // Token: 0x04000B09 RID: 2825
    public Action onComponentHide;

    // Token: 0x04000B0A RID: 2826
    public Action onLogoutBtnClick;

    // Token: 0x04000B0B RID: 2827
    public Action onCancelLoginBtnClick;

    // Token: 0x04000B0C RID: 2828
    public GameObject alreadyLoginBG;

    // Token: 0x04000B0D RID: 2829
    public GameObject prepareLoginBG;

    // Token: 0x04000B0E RID: 2830
    public GameObject agreeMentBG;

    // Token: 0x04000B0F RID: 2831
    public LormeroInputTextField phoneInputTextField;

    // Token: 0x04000B10 RID: 2832
    public LormeroInputTextField smsCodeTextField;

    // Token: 0x04000B11 RID: 2833
    public KeyboardManager keyboard;

    // Token: 0x04000B12 RID: 2834
    public Button agreementBtn;

    // Token: 0x04000B13 RID: 2835
    public Button getSmsCodeBtn;

    // Token: 0x04000B14 RID: 2836
    public Button loginBtn;

    // Token: 0x04000B15 RID: 2837
    public Button backBtn;

    // Token: 0x04000B16 RID: 2838
    public Text smsCodeText;

    // Token: 0x04000B17 RID: 2839
    public RawImage headImg;

    // Token: 0x04000B18 RID: 2840
    public GameObject diamondImg;

    // Token: 0x04000B19 RID: 2841
    public Text diamondDateText;

    // Token: 0x04000B1A RID: 2842
    public Text userName;

    // Token: 0x04000B1B RID: 2843
    public Button logoutBtn;

    // Token: 0x04000B1C RID: 2844
    public Texture defaultTexture;

    // Token: 0x04000B1D RID: 2845
    public Button agreementBackBtn;

    // Token: 0x04000B1F RID: 2847
    public MarqueeGroup agreementMarquee;

    // Token: 0x04000B1E RID: 2846
    private LoginComponentStateMachine stateMachine;

    // Token: 0x04000B21 RID: 2849
    private LoginBusiness loginBusiness;

    // Token: 0x04000B20 RID: 2848
    private Dictionary<LoginComponentStateEnum, IState<LoginComponent>> stateDic;

    // Token: 0x06000E21 RID: 3617 RVA: 0x0004AA38 File Offset: 0x00048C38
    public override void InitComponent()
    {
        // Each part is built only once, so a repeat InitComponent keeps the current state machine
        // and states.
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        if (stateMachine == null)
        {
            stateMachine = new LoginComponentStateMachine();
        }
        if (stateDic == null)
        {
            stateDic = new Dictionary<LoginComponentStateEnum, IState<LoginComponent>>();
            stateDic.Add(LoginComponentStateEnum.alreadyLogin, new LoginComponentAlreadyState());
            stateDic.Add(LoginComponentStateEnum.prepareLogin, new LoginComponentPrepareState());
            stateDic.Add(LoginComponentStateEnum.agreement, new LoginComponentAgreementState());
            // The machine starts on the prepare-login page; Show then moves it to the state that
            // matches the login status.
            this.stateMachine.Init(this, this.stateDic, LoginComponentStateEnum.prepareLogin);
        }
    }

    // Token: 0x06000E22 RID: 3618 RVA: 0x0004AABA File Offset: 0x00048CBA
    public override void ReleaseComponent()
    {
        this.stateMachine.Release();
    }

    // Token: 0x06000E23 RID: 3619 RVA: 0x0004AAC8 File Offset: 0x00048CC8
    public override void Show()
    {
        this.gameObject.SetActive(true);
        string msg = null;
        // A stored number becomes the field's starting text; otherwise a prompt asking for a phone
        // number is shown.
        if (PlayerPrefs.HasKey("phoneNum"))
        {
            msg = PlayerPrefs.GetString("phoneNum");
        }
        else
        {
            msg = "请输入手机号登录";
        }
        // Eleven characters for the phone number and six for the SMS code; both fields share one
        // keyboard placed 270 units below.
        this.phoneInputTextField.Init(11, msg, this.keyboard, new Vector3(0f, -270f, 0f));
        this.smsCodeTextField.Init(6, "请输入短信验证码", this.keyboard, new Vector3(0f, -270f, 0f));
        // The page shown follows the login status at the moment Show is called.
        if (!loginBusiness.IsLogin)
        {
            this.ChangeState(LoginComponentStateEnum.prepareLogin);
        }
        else
        {
            this.ChangeState(LoginComponentStateEnum.alreadyLogin);
        }
        if (this.onComponentShow != null)
        {
            this.onComponentShow();
        }
    }

    // Token: 0x06000E24 RID: 3620 RVA: 0x0004ABA9 File Offset: 0x00048DA9
    public override void Hide()
    {
        // Listeners are told before the object is turned off, while it is still active.
        if (this.onComponentHide != null)
        {
            this.onComponentHide();
        }
        this.gameObject.SetActive(false);
    }

    // Token: 0x06000E25 RID: 3621 RVA: 0x0004ABCF File Offset: 0x00048DCF
    public void ChangeState(LoginComponentStateEnum state)
    {
        this.stateMachine.ChangeState(state);
    }

    // Token: 0x06000E26 RID: 3622 RVA: 0x0004ABE2 File Offset: 0x00048DE2
    public override void OnComponentBreathe()
    {
        // Breathe may come before InitComponent has built the machine, so it is checked for null
        // first.
        if (this.stateMachine != null)
        {
            this.stateMachine.Breathe();
        }
    }
}
