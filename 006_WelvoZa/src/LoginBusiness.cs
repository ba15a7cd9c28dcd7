using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxvoRa.Class;
using ZalteRia;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

/// <summary>
/// 登录业务: the SMS code and the sign-in go to the passport SDK on the Java side; the secondary
/// token comes from the passport server, and the user's details and membership from the app's
/// server. The token is kept under "SECONDARY_TOKEN_KEY", where AccountManager reads it too.
/// </summary>
public class LoginBusiness : BusinessBase
{
    private const string SecondaryTokenKey = "SECONDARY_TOKEN_KEY";
    private const string AgreementTextPath = "Localization/Agreement";
    private const int SuccessCode = 102000;

    /// <summary>
    /// The proxies are held so the Java side keeps live callback objects.
    /// </summary>
    private SmsCallbackListenerProxy smsCallbackListenerProxy;
    private LoginCallbackListenerProxy loginCallbackListenerProxy;

    private LoginInfo tokenSource;
    private SecondaryTokenValueObject secondaryToken;
    private string agreementString;

    /// <summary>
    /// The SMS result as the text to show the user.
    /// </summary>
    public Action<string> OnSmsLoginCallback { get; set; }
    /// <summary>
    /// Whether the sign-in got a secondary token, and the passport result code.
    /// </summary>
    public Action<bool, int> OnGetSecondaryTokenResult { get; set; }
    /// <summary>
    /// The secondary token after a sign-in or CheckLogin; null when signed out.
    /// </summary>
    public Action<SecondaryTokenValueObject> OnGetSecondaryTokenCallback { get; set; }
    public Action<DetailUserInfoValueObject> OnGetUserInfoCallback { get; set; }
    public Action<MemberInfoValueObject> OnGetMemberInfoCallback { get; set; }
    public Action<bool> OnLoginChange { get; set; }

    public DetailUserInfoValueObject DetailUserInfo { get; private set; }
    public MemberInfoValueObject MemberInfo { get; private set; }

    /// <summary>
    /// Agreement pages already cut, and the agreement text still to be paged.
    /// </summary>
    public List<string> AgreementCellString = new List<string>();
    public string AgreementCellStringTemp;

    /// <summary>
    /// The stored secondary token, or null when signed out.
    /// </summary>
    public SecondaryTokenValueObject SecondaryToken
    {
        get
        {
            LoginInfo loginInfo = SingletonSuperMono<AccountManager>.Instance.secondTokenData;
            if (loginInfo != tokenSource)
            {
                tokenSource = loginInfo;
                secondaryToken = loginInfo == null || string.IsNullOrEmpty(loginInfo.userToken) ? null : ToSecondaryToken(loginInfo);
            }
            return secondaryToken;
        }
    }

    public bool IsLogin
    {
        get { return SecondaryToken != null; }
    }

    public override void Init()
    {
        base.Init();
        smsCallbackListenerProxy = new SmsCallbackListenerProxy(OnSmsResult);
        loginCallbackListenerProxy = new LoginCallbackListenerProxy(OnLoginResult);
        SingletonMono<MessageCenter>.Instance.RegistMessage("SMS_CALLBACK", OnSmsMessage);
        SingletonMono<MessageCenter>.Instance.RegistMessage("LOGIN_RESULT", OnLoginResultMessage);
    }

    /// <summary>
    /// Reports the stored token, and when signed in fetches the user's details and membership.
    /// </summary>
    public void CheckLogin()
    {
        SecondaryTokenValueObject token = SecondaryToken;
        OnGetSecondaryTokenCallback?.Invoke(token);
        if (token != null)
        {
            GetUserInfo();
            GetMemberInfo();
        }
    }

    /// <summary>
    /// 发送短信验证码
    /// </summary>
    public void SendSms(string phoneNum)
    {
        AndroidJavaObject loginObject = Singleton<JavaObjectContainer>.Instance.LoginObject;
        loginObject.Call("SendSms", Singleton<JavaObjectContainer>.Instance.CurrentActivity, phoneNum, smsCallbackListenerProxy);
    }

    /// <summary>
    /// 短信验证码登录
    /// </summary>
    public void Login(string phoneNum, string smsCode)
    {
        AndroidJavaObject loginObject = Singleton<JavaObjectContainer>.Instance.LoginObject;
        loginObject.Call("Login", Singleton<JavaObjectContainer>.Instance.CurrentActivity, phoneNum, smsCode, loginCallbackListenerProxy);
    }

    public void Logout()
    {
        PlayerPrefs.DeleteKey(SecondaryTokenKey);
        PlayerPrefs.Save();
        DetailUserInfo = null;
        MemberInfo = null;
        OnGetSecondaryTokenCallback?.Invoke(null);
        MGVRRouter.UnityToLogout();
    }

    /// <summary>
    /// The user agreement text, read once from the resources.
    /// </summary>
    public string GetAgreementString()
    {
        if (agreementString == null)
        {
            TextAsset textAsset = Resources.Load<TextAsset>(AgreementTextPath);
            agreementString = textAsset != null ? textAsset.text : string.Empty;
        }
        return agreementString;
    }

    /// <summary>
    /// Java calls back on its own thread, so the result is handled in the message loop.
    /// </summary>
    private void OnSmsResult(string result)
    {
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new SmsMessage(result), DispatchMessageType.Queued);
    }

    private void OnSmsMessage(AbstractMessage message)
    {
        if (message.messageName == "SMS_CALLBACK")
        {
            int code = ParseResultCode((message as SmsMessage).result);
            string msg;
            if (!GlobalReturnCode.smsCodeDic.TryGetValue(code, out msg))
            {
                msg = "发送验证码失败";
            }
            OnSmsLoginCallback?.Invoke(msg);
        }
    }

    /// <summary>
    /// The passport SDK hands over the first token; a successful one is exchanged for the
    /// secondary token.
    /// </summary>
    private void OnLoginResult(string result)
    {
        FirstTokenValueObject firstToken = null;
        try
        {
            firstToken = JsonUtility.FromJson<FirstTokenValueObject>(result);
        }
        catch (Exception e)
        {
            Debug.LogError("LoginBusiness bad first token: " + e.Message);
        }
        int code = firstToken == null ? -1 : ParseCode(firstToken.resultCode);
        if (code != SuccessCode || string.IsNullOrEmpty(firstToken.token))
        {
            SingletonMono<MessageCenter>.Instance.DispatchMessage(new LoginResultMessage(false, code), DispatchMessageType.Queued);
            return;
        }

        Dictionary<string, string> bodyDic = new Dictionary<string, string>();
        bodyDic.Add("token", firstToken.token);
        string body = JsonMapper.ToJson(bodyDic);
        string sign = Singleton<JavaObjectContainer>.Instance.RSAClass.CallStatic<string>("sign", body);
        HTTPController.Instance.GetSecondaryToken(body, sign, response =>
        {
            SecondaryTokenValueObject token = null;
            try
            {
                token = JsonUtility.FromJson<SecondaryTokenValueObject>(response);
            }
            catch (Exception e)
            {
                Debug.LogError("LoginBusiness bad secondary token: " + e.Message);
            }
            if (token == null || token.userInfo == null || string.IsNullOrEmpty(token.userInfo.userToken))
            {
                SingletonMono<MessageCenter>.Instance.DispatchMessage(new LoginResultMessage(false, token == null ? -1 : ParseCode(token.resultCode)), DispatchMessageType.Queued);
                return;
            }
            SaveSecondaryToken(token);
            SingletonMono<MessageCenter>.Instance.DispatchMessage(new LoginResultMessage(true, code), DispatchMessageType.Queued);
        }, error =>
        {
            Debug.LogError("LoginBusiness GetSecondaryToken failed: " + error);
            SingletonMono<MessageCenter>.Instance.DispatchMessage(new LoginResultMessage(false, -1), DispatchMessageType.Queued);
        });
    }

    private void OnLoginResultMessage(AbstractMessage message)
    {
        if (message.messageName == "LOGIN_RESULT")
        {
            LoginResultMessage result = message as LoginResultMessage;
            OnGetSecondaryTokenResult?.Invoke(result.isSuccess, result.resultCode);
            if (result.isSuccess)
            {
                CheckLogin();
            }
        }
    }

    private void GetUserInfo()
    {
        HTTPController.Instance.GetUserInfo(json =>
        {
            DetailUserInfoValueObject userInfo = JsonUtility.FromJson<DetailUserInfoValueObject>(json);
            if (userInfo != null && userInfo.body != null && userInfo.body.data != null)
            {
                DetailUserInfo = userInfo;
                OnGetUserInfoCallback?.Invoke(DetailUserInfo);
            }
        }, error =>
        {
            Debug.LogError("LoginBusiness GetUserInfo failed: " + error);
        });
    }

    private void GetMemberInfo()
    {
        HTTPController.Instance.GetMemberInfo(json =>
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            if (jsonData.IsObject && jsonData.Keys.Contains("body") && jsonData["body"] != null)
            {
                MemberInfo = JsonMapper.ToObject<MemberInfoValueObject>(jsonData["body"].ToJson());
                OnGetMemberInfoCallback?.Invoke(MemberInfo);
            }
        }, error =>
        {
            Debug.LogError("LoginBusiness GetMemberInfo failed: " + error);
        });
    }

    /// <summary>
    /// Stored in the same flat form as the sign-in from the native side.
    /// </summary>
    private void SaveSecondaryToken(SecondaryTokenValueObject token)
    {
        LoginInfo loginInfo = new LoginInfo();
        loginInfo.userId = token.userInfo.userId;
        loginInfo.userNum = token.userInfo.userNum;
        loginInfo.mobile = token.userInfo.mobile;
        loginInfo.areaId = token.userInfo.areaId;
        loginInfo.clientCityId = token.userInfo.cityId;
        loginInfo.carrierCode = token.userInfo.carrierCode;
        loginInfo.passId = token.userInfo.passId;
        loginInfo.userToken = token.userInfo.userToken;
        loginInfo.expiredOn = token.userInfo.expiredOn;
        loginInfo.loginType = "0";
        loginInfo.sign = token.sign;
        PlayerPrefs.SetString(SecondaryTokenKey, JsonUtility.ToJson(loginInfo));
        PlayerPrefs.Save();
    }

    private static SecondaryTokenValueObject ToSecondaryToken(LoginInfo loginInfo)
    {
        SecondaryTokenValueObject token = new SecondaryTokenValueObject();
        token.sign = loginInfo.sign;
        token.userInfo = new UserInfoValueObject();
        token.userInfo.userId = loginInfo.userId;
        token.userInfo.userNum = loginInfo.userNum;
        token.userInfo.mobile = loginInfo.mobile;
        token.userInfo.areaId = loginInfo.areaId;
        token.userInfo.cityId = loginInfo.clientCityId;
        token.userInfo.carrierCode = loginInfo.carrierCode;
        token.userInfo.passId = loginInfo.passId;
        token.userInfo.userToken = loginInfo.userToken;
        token.userInfo.expiredOn = loginInfo.expiredOn;
        return token;
    }

    /// <summary>
    /// The SMS result is {"resultCode": n}; anything else counts as a failure (-1).
    /// </summary>
    private static int ParseResultCode(string result)
    {
        try
        {
            SmsValueObject sms = JsonUtility.FromJson<SmsValueObject>(result);
            return sms == null ? -1 : sms.resultCode;
        }
        catch (Exception)
        {
            return -1;
        }
    }

    private static int ParseCode(string resultCode)
    {
        int code;
        return int.TryParse(resultCode, out code) ? code : -1;
    }
}
