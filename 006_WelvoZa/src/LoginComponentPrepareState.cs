/*
 * Drives the sign-in panel of the login component. Entering shows only the prepare panel, wires
 * the four buttons and subscribes to the LoginBusiness SMS and login results; leaving removes
 * every one of those bindings, so enter and exit must stay paired. The phone number and the code
 * are checked with regexes before any call reaches LoginBusiness. Each frame the SMS button stays
 * locked and counts down until 60 seconds after the last SMS reply, a time kept in a static field
 * and cleared by a login result or by Back. A successful login raises OnLoginChange, saves the
 * phone number and moves to the signed-in state.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using LoginComponentStateEnum = LoginWindowStateEnum;

/// <summary>
/// 登录组件尚未登录的准备登录状态, as PrepareLoginState is for the login window.
/// </summary>
public class LoginComponentPrepareState : IState<LoginComponent>
{
    /// <summary>
    /// Eleven digits: a 1, then one of 3, 4, 5, 7 or 8, then nine more; a number starting 16, or
    /// one with ten digits, fails. The code below must be exactly six digits.
    /// </summary>
    private const string mobileStrRegex = @"^1[34578]\d{9}$";
    private const string verityStrRegex = @"^\d{6}$";
    /// <summary>
    /// Static, so the 60-second resend cooldown outlasts a state exit.
    /// </summary>
    private static DateTime lastClickDate = DateTime.MinValue;
    private LoginBusiness loginBusiness;
    private LormeroInputTextField phoneInputTextField;
    private LormeroInputTextField smsCodeTextField;
    private Button agreementButton;
    private Button getSmsCodeBtn;
    private Button loginBtn;
    private Button backBtn;
    private Text smsCodeText;

    public LoginComponent StateReference { get; set; }

    public void OnStateEnter()
    {
        StateReference.alreadyLoginBG.gameObject.SetActive(false);
        StateReference.prepareLoginBG.gameObject.SetActive(true);
        StateReference.agreeMentBG.gameObject.SetActive(false);
        // The business is looked up once and reused on later entries.
        if (loginBusiness == null)
        {
            loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        phoneInputTextField = StateReference.phoneInputTextField;
        smsCodeTextField = StateReference.smsCodeTextField;
        getSmsCodeBtn = StateReference.getSmsCodeBtn;
        loginBtn = StateReference.loginBtn;
        backBtn = StateReference.backBtn;
        agreementButton = StateReference.agreementBtn;
        smsCodeText = StateReference.smsCodeText;
        // Every listener added here is removed in OnStateExit; entering twice without an exit
        // would run each handler twice.
        getSmsCodeBtn.onClick.AddListener(GetSmsCode);
        loginBtn.onClick.AddListener(Login);
        backBtn.onClick.AddListener(Back);
        agreementButton.onClick.AddListener(GetAgreement);
        loginBusiness.OnSmsLoginCallback += OnSmsCodeResultCallback;
        loginBusiness.OnGetSecondaryTokenResult += OnLoginResult;
    }

    public void OnStateBreathe()
    {
        // With lastClickDate at DateTime.MinValue the span is huge, so the button is enabled.
        // Example: 15.4 s after the reply, 60 - 15.4 = 44.6 is cut to 44, and the text reads
        // 44秒后可重新获取.
        TimeSpan timeSpan = DateTime.Now - lastClickDate;
        if (timeSpan.TotalSeconds < 60)
        {
            smsCodeText.text = ((int)(60 - timeSpan.TotalSeconds)).ToString() + "秒后可重新获取";
            getSmsCodeBtn.interactable = false;
        }
        else
        {
            smsCodeText.text = "获取短信验证码";
            getSmsCodeBtn.interactable = true;
        }
    }

    public void OnStateExit()
    {
        getSmsCodeBtn.onClick.RemoveListener(GetSmsCode);
        loginBtn.onClick.RemoveListener(Login);
        backBtn.onClick.RemoveListener(Back);
        agreementButton.onClick.RemoveListener(GetAgreement);
        loginBusiness.OnSmsLoginCallback -= OnSmsCodeResultCallback;
        loginBusiness.OnGetSecondaryTokenResult -= OnLoginResult;
    }

    private void Login()
    {
        if (!Regex.IsMatch(phoneInputTextField.text, mobileStrRegex))
        {
            Singleton<WindowManager>.Instance.ShowToast("请输入正确的手机号", 3f);
            return;
        }
        if (!Regex.IsMatch(smsCodeTextField.text, verityStrRegex))
        {
            Singleton<WindowManager>.Instance.ShowToast("请输入正确的验证码", 3f);
            return;
        }
        Singleton<WindowManager>.Instance.ShowToast("正在登录", 2f);
        loginBusiness.Login(phoneInputTextField.text, smsCodeTextField.text);
    }

    /// <summary>
    /// Both success and failure clear the cooldown so the SMS button unlocks at once. A failure
    /// code missing from loginCodeDic shows the generic message.
    /// </summary>
    private void OnLoginResult(bool isSuccess, int code)
    {
        if (isSuccess)
        {
            if (loginBusiness.OnLoginChange != null)
            {
                loginBusiness.OnLoginChange.Invoke(true);
            }
            Singleton<WindowManager>.Instance.ShowToast("登录成功!", 2f);
            PlayerPrefs.SetString("phoneNum", phoneInputTextField.text);
            PlayerPrefs.Save();
            StateReference.ChangeState(LoginComponentStateEnum.alreadyLogin);
        }
        else
        {
            string msg;
            if (!GlobalReturnCode.loginCodeDic.TryGetValue(code, out msg))
            {
                msg = "登录失败!";
            }
            Singleton<WindowManager>.Instance.ShowToast(msg, 2f);
        }
        lastClickDate = DateTime.MinValue;
    }

    private void GetSmsCode()
    {
        // Only the phone number is checked here. The cooldown starts in OnSmsCodeResultCallback
        // when the reply arrives, not on the click.
        if (!Regex.IsMatch(phoneInputTextField.text, mobileStrRegex))
        {
            Singleton<WindowManager>.Instance.ShowToast("请输入正确的手机号", 3f);
            return;
        }
        loginBusiness.SendSms(phoneInputTextField.text);
    }

    private void GetAgreement()
    {
        StateReference.ChangeState(LoginComponentStateEnum.agreement);
    }

    /// <summary>
    /// The component's owner decides what cancelling the login closes.
    /// </summary>
    private void Back()
    {
        // Also clears the cooldown before the owner handles the cancel.
        lastClickDate = DateTime.MinValue;
        if (StateReference.onCancelLoginBtnClick != null)
        {
            StateReference.onCancelLoginBtnClick();
        }
    }

    /// <summary>
    /// Any SMS reply, whether its text reports success or failure, starts the 60-second cooldown.
    /// </summary>
    private void OnSmsCodeResultCallback(string result)
    {
        Singleton<WindowManager>.Instance.ShowToast(result, 3f);
        lastClickDate = DateTime.Now;
    }
}
