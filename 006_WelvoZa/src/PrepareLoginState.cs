/*
 * Handles sign-in with a phone number and SMS code. Entering the state wires up the buttons,
 * keyboard and LoginBusiness callbacks, and OnStateExit removes each of them; this pairing matters
 * because the state object is reused. Input is checked against the phone and code patterns before
 * SendSms or Login is called. Results come back through OnSmsLoginCallback and
 * OnGetSecondaryTokenResult. The static lastClickDate drives a 60-second cooldown on the SMS
 * button, checked on every breathe.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using VRKeyboard.Utils;

/// <summary>
/// 尚未登录的准备登录状态。
/// </summary>
public class PrepareLoginState : IState<LoginWindow>
{
    public LoginWindow StateReference
    {
        get; set;
    }

    /// <summary>
    /// Accepts 11 digits that start with 1 and whose second digit is 3, 4, 5, 7 or 8.
    /// </summary>
    private const string mobileStrRegex = @"^1[34578]\d{9}$";
    private const string verityStrRegex = @"^\d{6}$";
    /// <summary>
    /// DateTime.MinValue means no cooldown. Because the field is static, its value is kept across
    /// state objects and window shows.
    /// </summary>
    private static DateTime lastClickDate = DateTime.MinValue;
    private LoginBusiness loginBusiness = null;
    private LormeroInputTextField phoneInputTextField;
    private LormeroInputTextField smsCodeTextField;
    private KeyboardManager keyboard;
    private Button agreementButton;
    private Button getSmsCodeBtn;
    private Button loginBtn;
    private Button backBtn;
    private Text smsCodeText;

    public void OnStateEnter()
    {
        StateReference.alreadyLoginBG.gameObject.SetActive(false);
        StateReference.prepareLoginBG.gameObject.SetActive(true);
        StateReference.agreeMentBG.gameObject.SetActive(false);

        if (null == loginBusiness)
        {
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }

        phoneInputTextField = StateReference.phoneInputTextField;
        smsCodeTextField = StateReference.smsCodeTextField;
        keyboard = StateReference.keyboard;
        getSmsCodeBtn = StateReference.getSmsCodeBtn;
        loginBtn = StateReference.loginBtn;
        backBtn = StateReference.backBtn;
        agreementButton = StateReference.agreementBtn;
        smsCodeText = StateReference.smsCodeText;
        getSmsCodeBtn.onClick.AddListener(GetSmsCode);
        loginBtn.onClick.AddListener(Login);
        backBtn.onClick.AddListener(Back);
        agreementButton.onClick.AddListener(GetAgreement);
        keyboard.onKeyboardShow+=OnKeyboardShow;
        loginBusiness.OnSmsLoginCallback += OnSmsCodeResultCallback;
        loginBusiness.OnGetSecondaryTokenResult += OnLoginResult;
    }

    public void OnStateBreathe()
    {
        // For example, 15.7 seconds after an SMS reply, 60 - 15.7 truncates to 44, so 44 is shown
        // and the button is disabled. With MinValue the span is huge, so the button is enabled.
        TimeSpan timeSpan = DateTime.Now - lastClickDate;
        if (timeSpan.TotalSeconds < 60)
        {
            smsCodeText.text = ((int)(60 - timeSpan.TotalSeconds)).ToString()+"秒后可重新获取";
            getSmsCodeBtn.interactable = false;
        }
        else
        {
            smsCodeText.text ="获取短信验证码";
            getSmsCodeBtn.interactable = true;
        }
    }

    public void OnStateExit()
    {
        getSmsCodeBtn.onClick.RemoveListener(GetSmsCode);
        loginBtn.onClick.RemoveListener(Login);
        backBtn.onClick.RemoveListener(Back);
        agreementButton.onClick.RemoveListener(GetAgreement);
        keyboard.onKeyboardShow -= OnKeyboardShow;
        loginBusiness.OnSmsLoginCallback -= OnSmsCodeResultCallback;
        loginBusiness.OnGetSecondaryTokenResult -= OnLoginResult;
    }

    private void OnKeyboardShow(bool isShow)
    {
    }

    /// <summary>
    /// 登录。
    /// </summary>
    private void Login()
    {
        if (!Regex.IsMatch(phoneInputTextField.text, mobileStrRegex))
        {
            WindowManager.Instance.ShowToast("请输入正确的手机号", 3f);
            return;
        }
        if (!Regex.IsMatch(smsCodeTextField.text, verityStrRegex))
        {
            WindowManager.Instance.ShowToast("请输入正确的验证码", 3f);
            return;
        }
        WindowManager.Instance.ShowToast("正在登录", 2f);
        loginBusiness.Login(phoneInputTextField.text, smsCodeTextField.text);
    }

    /// <summary>
    /// 登录结果监听。
    /// </summary>
    /// <param name="isSuccess">是否成功。</param>
    /// <param name="code">返回码。</param>
    private void OnLoginResult(bool isSuccess, int code)
    {
        if (isSuccess)
        {
            if (null != loginBusiness.OnLoginChange)
            {
                loginBusiness.OnLoginChange.Invoke(true);
            }
            WindowManager.Instance.ShowToast("登录成功!", 2f);
            // LoginWindow reads this saved number into the phone field the next time it is shown.
            PlayerPrefs.SetString("phoneNum", phoneInputTextField.text);
            PlayerPrefs.Save();
            // Changing to alreadyLogin before calling Back leaves the window with the signed-in
            // state current.
            StateReference.ChangeState(LoginWindowStateEnum.alreadyLogin);
            Back();
        }
        else
        {
            string msg = "登录失败!";
            // On a miss, TryGetValue writes null to msg and overwrites the default, so the check
            // below restores it.
            GlobalReturnCode.loginCodeDic.TryGetValue(code, out msg);
            if (msg == null)
            {
                msg = "登录失败!";
            }
            WindowManager.Instance.ShowToast(msg, 2f);
        }
        // Any login result, success or failure, clears the SMS cooldown.
        lastClickDate = DateTime.MinValue;
    }

    /// <summary>
    /// 获取短信验证码。
    /// </summary>
    private void GetSmsCode()
    {
        if (!Regex.IsMatch(phoneInputTextField.text, mobileStrRegex))
        {
            WindowManager.Instance.ShowToast("请输入正确的手机号", 3f);
            return;
        }
        // The cooldown does not start here but in OnSmsCodeResultCallback when the reply arrives.
        // Repeated clicks before the reply are therefore not blocked.
        loginBusiness.SendSms(phoneInputTextField.text);
    }

    private void GetAgreement()
    {
        StateReference.ChangeState(LoginWindowStateEnum.agreement);
    }

    private void Back()
    {
        StateReference.Back();
        lastClickDate = DateTime.MinValue;
    }

    private void OnSmsCodeResultCallback(string result)
    {
        WindowManager.Instance.ShowToast(result, 3f);
        // Every reply, whatever its text, starts the 60-second cooldown.
        lastClickDate = DateTime.Now;
    }
}
