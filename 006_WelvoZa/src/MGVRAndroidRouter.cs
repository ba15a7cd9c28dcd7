/*
 * Bridges Unity C# code to the Android host through AndroidJavaObject and AndroidJavaClass calls.
 * Most members are static wrappers that take a Java object from the JavaObjectContainer singleton
 * and invoke one named Java method on it. RegisterInit hands the C# listener proxies to Java and
 * starts either automatic login or a token refresh, depending on whether a token is already stored
 * in PlayerPrefs. Results from Android come back through LoginResult, ShareResult and
 * AndroidCallBackMethod, which turn them into NotificationCenter messages, flags or permission
 * dialogs. Login JSON read from Android is reshaped from the nested LoginUserInfo143 layout into
 * flat LoginTokenData JSON and kept under the SECONDARY_TOKEN_KEY preference.
 */
using UnityEngine;
using IxvoRa;
using IxvoRa.Class;
using System;
using Newtonsoft.Json.Linq;

using UnityEngine.Purchasing;
using System.Collections.Generic;
using LorroLin;
using LoginTokenData = ZalteRia.LoginInfo;
using Nolovr.mgc1;



/// <summary>
/// Singleton that owns the C# callback objects handed to Android. The instance methods use these
/// fields or the stored token, while the many static wrappers below keep no state of their own.
/// </summary>
public class MGVRAndroidRouter : Singleton<MGVRAndroidRouter>
{
    /// <summary>
    /// Created lazily in RegisterInit and kept in a field, so the same proxy instance is reused on
    /// every registration and stays referenced from C# after Java receives it.
    /// </summary>
    public LoginSuccessListener loginSuccessListenerProxy;
    public ShareResultListener shareResultListenerProxy;
    public AndroidCallBack androidCallBack;
    public C1ConnectStatusCallback c1ConnectStatusCallback;

    public C1ScanResultCallback c1ScanResultCallback;

    public C1SwitchListener c1SwitchListener;



    /// <summary>
    /// 初始化Nativesdk
    /// </summary>
    public void RegisterInit()
    {
        // Each proxy is built only when its field is still null, so calling RegisterInit again
        // re-registers the existing objects instead of creating new ones.
        if (loginSuccessListenerProxy == null)
        {
            loginSuccessListenerProxy = new LoginSuccessListener(LoginResult);//注册listener
        }
        // The login listener wraps LoginResult and is handed to Android before autoLogin or
        // refreshToken is called further down, so it is already set when that call runs.
        Singleton<JavaObjectContainer>.Instance.LoginObject.Call("SetloginSuccessListener", loginSuccessListenerProxy);//将登录入口的listener传递进android端
        if (shareResultListenerProxy == null)
        {
            shareResultListenerProxy = new ShareResultListener(ShareResult);
        }
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        // The share and generic callbacks are registered as statics on the helper class, not on a
        // particular activity instance.
        _LormeroLanmetoUnityHelper.CallStatic("SetShareResultListener", shareResultListenerProxy);


        if (androidCallBack == null)
        {
            androidCallBack = new AndroidCallBack(AndroidCallBackMethod);
        }
        _LormeroLanmetoUnityHelper.CallStatic("SetAndroidCallBack", androidCallBack);



        // The activity is fetched here straight from UnityPlayer rather than from the container;
        // both calls below receive the same app id, key and SDK constants.
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // With no stored token the activity runs autoLogin; once SECONDARY_TOKEN_KEY exists it
        // runs refreshToken instead.
        if (!PlayerPrefs.HasKey("SECONDARY_TOKEN_KEY"))
        {
            currentActivity.Call("autoLogin", GlobalConstant.TSG_APP_ID, GlobalConstant.TSG_APP_KEYT, GlobalConstant.SDKCEId);
        }
        else
        {
            currentActivity.Call("refreshToken", GlobalConstant.TSG_APP_ID, GlobalConstant.TSG_APP_KEYT, GlobalConstant.SDKCEId);
        }

        //初始化udp请求 
        Singleton<AndroidDeviceInfosManager>.Instance.Init();



        if (c1ConnectStatusCallback == null)
        {
            c1ConnectStatusCallback = new C1ConnectStatusCallback();
        }

        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Unlike the share and login listeners, both C1 callbacks are registered together with the
        // current activity as an extra argument.
        _LormeroLanmetoUnityHelper.CallStatic("registC1ConnectStatusCallBack", _currentActivity, c1ConnectStatusCallback);


        if (c1ScanResultCallback == null)
        {
            c1ScanResultCallback = new C1ScanResultCallback();
        }

        _LormeroLanmetoUnityHelper.CallStatic("registC1ScanResultCallBack", _currentActivity, c1ScanResultCallback);



    }


    /// <summary>
    /// 接受已启动 deeplink 数据
    /// </summary>
    public static void playDeeplinkAsset()
    {

        // Reads the pending deep link from Android. Handling and clearing happen only for a
        // non-empty value, and the clear comes after handling, so if handleDeepLinkURL throws, the
        // stored URL is not cleared.
        string urlData = getDeepLinkUrl();
        Debug.Log("Unity========" + urlData);
        if (!string.IsNullOrEmpty(urlData))
        {
            MGVRDeepLinkHandler.handleDeepLinkURL(urlData);
            clearDeepLinkUrl();
        }
    }


    /// <summary>
    /// Static Java call on the AndroidUiLogin object with the activity as its argument; may return
    /// null or empty when nothing is pending.
    /// </summary>
    public static string getDeepLinkUrl()
    {

        AndroidJavaObject currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject lormeroLoginSpUtils = Singleton<JavaObjectContainer>.Instance.AndroidUiLogin;
        return lormeroLoginSpUtils.CallStatic<string>("getDeepLinkUrl", currentActivity);
    }


    public static void clearDeepLinkUrl()
    {

        AndroidJavaObject currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject lormeroLoginSpUtils = Singleton<JavaObjectContainer>.Instance.AndroidUiLogin;
        lormeroLoginSpUtils.CallStatic("clearDeepLinkUrl", currentActivity);
    }


    /// <summary>
    /// Returns the raw login JSON held on the Android side; setUserInfoForm1432 consumes it and
    /// then calls clearLoginInfoFromAndrpoid.
    /// </summary>
    private string getLoginInfoFromAndrpoid()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;

        return _LormeroLanmetoUnityHelper.CallStatic<string>("getLoginJsonForm143", _currentActivity);


    }

    private void clearLoginInfoFromAndrpoid()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;

        _LormeroLanmetoUnityHelper.CallStatic("clearLoginJsonForm143", _currentActivity);


    }


    /// <summary>
    /// Converts Android login JSON in the LoginUserInfo143 shape into LoginTokenData and stores it.
    /// A null or empty string does nothing, and invalid JSON makes JObject.Parse throw before
    /// anything is saved.
    /// </summary>
    private void setUserInfoForm1432(string json)
    {

        if (!string.IsNullOrEmpty(json))
        {

            JObject _Jobj = JObject.Parse(json);
            // The Newtonsoft lookup only checks that a top-level userInfo key exists; the actual
            // mapping is done by JsonUtility on the same string.
            JToken jToken = _Jobj["userInfo"];

            if (jToken != null)
            {
                LoginUserInfo143 info = JsonUtility.FromJson<LoginUserInfo143>(json);

                if (info != null && info.userInfo != null)
                {
                    LoginTokenData temp = new LoginTokenData();



                    // Field names mostly match one for one, but cityId lands in clientCityId, sign
                    // is taken from the top level rather than from userInfo, and loginType is
                    // always "0".
                    temp.userId = info.userInfo.userId;
                    temp.userNum = info.userInfo.userNum;
                    temp.mobile = info.userInfo.mobile;
                    temp.areaId = info.userInfo.areaId;
                    temp.clientCityId = info.userInfo.cityId;
                    temp.carrierCode = info.userInfo.carrierCode;
                    temp.passId = info.userInfo.passId;
                    temp.userToken = info.userInfo.userToken;
                    temp.expiredOn = info.userInfo.expiredOn;
                    temp.loginType = "0";
                    temp.sign = info.sign;

                    string str = JsonUtility.ToJson(temp);
                    // The new value overwrites any earlier token under the same key. The Android
                    // copy is cleared only after Save, so if an earlier step throws, the data
                    // still exists on the Android side.
                    PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", str);
                    PlayerPrefs.Save();
                    clearLoginInfoFromAndrpoid();
                }

            }


        }




    }


    /// <summary>
    /// Rewrites the value already stored under SECONDARY_TOKEN_KEY into LoginTokenData form, but
    /// only when that stored JSON has a top-level userInfo key; anything else is left unchanged.
    /// Unlike setUserInfoForm1432, it does not clear the Android copy.
    /// </summary>
    private void setUserInfoForm143()
    {

        if (PlayerPrefs.HasKey("SECONDARY_TOKEN_KEY"))
        {
            string strData = PlayerPrefs.GetString("SECONDARY_TOKEN_KEY");
            if (!string.IsNullOrEmpty(strData))
            {

                JObject _Jobj = JObject.Parse(strData);
                JToken jToken = _Jobj["userInfo"];

                if (jToken != null)
                {
                    LoginUserInfo143 info = JsonUtility.FromJson<LoginUserInfo143>(strData);

                    if (info != null && info.userInfo != null)
                    {
                        LoginTokenData temp = new LoginTokenData();



                        temp.userId = info.userInfo.userId;
                        temp.userNum = info.userInfo.userNum;
                        temp.mobile = info.userInfo.mobile;
                        temp.areaId = info.userInfo.areaId;
                        temp.clientCityId = info.userInfo.cityId;
                        temp.carrierCode = info.userInfo.carrierCode;
                        temp.passId = info.userInfo.passId;
                        temp.userToken = info.userInfo.userToken;
                        temp.expiredOn = info.userInfo.expiredOn;
                        temp.loginType = "0";
                        temp.sign = info.sign;


                        // Same conversion and fields as setUserInfoForm1432, written back under
                        // the key it was read from.
                        string str = JsonUtility.ToJson(temp);
                        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", str);
                        PlayerPrefs.Save();


                    }

                }




            }

        }

    }





    #region 通用工具

    /// <summary>
    /// Releases what AndroidDeviceInfosManager.Init set up during RegisterInit.
    /// </summary>
    public void OnApplicationQuit()
    {
        Singleton<AndroidDeviceInfosManager>.Instance.Release();
    }
    /// <summary>
    /// 系统的版本
    /// </summary>
    public static string getSystemVersion()
    {
        // Static Java call with no arguments; the string is returned as the Java side builds it.
        return Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic<string>("GetSystemVersion");
    }
    /// <summary>
    /// 统一unity向安卓发消息，修改密码
    /// </summary>
    public static void unityToChangePassword()
    {
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        _LormeroLanmetoUnityHelper.CallStatic("resetPassword", GlobalConstant.TSG_APP_ID, GlobalConstant.TSG_APP_KEYT);
    }

    public static void unityToCancelAccount()
    {
        // Does nothing unless AccountManager reports a logged-in user; it then passes the stored
        // mobile, the fixed value 1 and the app id and key.
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
            _LormeroLanmetoUnityHelper.CallStatic("CancelAccount", SingletonSuperMono<AccountManager>.Instance.secondTokenData.mobile, 1, GlobalConstant.TSG_APP_ID, GlobalConstant.TSG_APP_KEYT);
        }
    }

    /// UUID

    public static string getDeviceUuid()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _CommonUtils = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        // Returns whatever string GetSerialNumber gives for the current activity; no formatting is
        // applied here.
        return _CommonUtils.CallStatic<string>("GetSerialNumber", _currentActivity);
    }

    public static string getNetworkType()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        // The Java side returns an int, converted here to its decimal string, for example 4
        // becomes "4".
        return _LormeroLanmetoUnityHelper.CallStatic<int>("getCurrentNetworkNumber", _currentActivity).ToString();
    }

    public static void pushToLogin()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        // Opens the login SDK screen with the same three constants RegisterInit uses for
        // autoLogin.
        _LormeroLanmetoUnityHelper.CallStatic("go2LoginSDKActivity", _currentActivity, GlobalConstant.TSG_APP_ID, GlobalConstant.TSG_APP_KEYT, GlobalConstant.SDKCEId);
    }

    public static string getUA()
    {
        AndroidJavaObject _CommonUtils = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        return _CommonUtils.CallStatic<string>("GetDeviceName");
    }

    public static string getEncryptPlayUrlParam(string appVersion, string contId)
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _encryptObject = Singleton<JavaObjectContainer>.Instance.EncryptObject;
        // Encrypt must return at least four elements: elements 3 and 2 and element 1 parsed as a
        // long build the WelvoZa.Encrypt object, which is returned as JSON, and element 0 is not
        // read. A shorter array throws IndexOutOfRangeException, and a non-numeric element 1 makes
        // long.Parse throw FormatException.
        string[] result = _encryptObject.Call<string[]>("Encrypt", appVersion, contId, _currentActivity);
        return JsonUtility.ToJson(new WelvoZa.Encrypt(result[3], result[2], long.Parse(result[1])));
    }

    public static string encryptPlayUrl(string encryptedUrl)
    {
        AndroidJavaObject _CommonUtils = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        return _CommonUtils.CallStatic<string>("parsePlayUrl", encryptedUrl);
    }

    public static string HasNotchInScreen()
    {

        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroDeviceUtil = Singleton<JavaObjectContainer>.Instance.LormeroDeviceUtil;
        // The notch check comes back as a string, not a bool, and is passed through unchanged.
        return _LormeroDeviceUtil.CallStatic<string>("hasNotchScreen", _currentActivity);
    }

    public static int NotchHeight()
    {

        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroDeviceUtil = Singleton<JavaObjectContainer>.Instance.LormeroDeviceUtil;
        return _LormeroDeviceUtil.CallStatic<int>("getNotchHeight", _currentActivity);
    }

    public static void shareToPlatform(string shareInfoJsonString)
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        _LormeroLanmetoUnityHelper.CallStatic("shareOnlinePicture", _currentActivity, shareInfoJsonString);
    }

    /// <summary>
    /// 安卓主屏状态栏  亮色  
    /// </summary>
    public static void setLightStyleStatusBar()
    {
        // Type 0 is used here and 1 by setDarkStyleStatusBar; setStyleStatusBar passes the value
        // straight to setStatusBarColorLightOrBlack.
        setStyleStatusBar(0);
    }


    private static void setStyleStatusBar(int type)
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroStatusBarUtils = Singleton<JavaObjectContainer>.Instance.LormeroStatusBarUtils;
        _LormeroStatusBarUtils.CallStatic("setStatusBarColorLightOrBlack", _currentActivity, type);
    }

    /// <summary>
    /// 安卓主屏状态栏  浅色 
    /// </summary>
    public static void setDarkStyleStatusBar()
    {
        setStyleStatusBar(1);
    }




    #endregion 

    #region 分享

    /// <summary>
    /// The byte array and its length go to Java unchanged; nothing here checks dataLength against
    /// data.Length.
    /// </summary>
    public static void shareToPlatformWithBytes(string shareInfoJsonString, byte[] data, int dataLength)
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        _LormeroLanmetoUnityHelper.CallStatic("shareLocalPicture", _currentActivity, shareInfoJsonString, data, dataLength);
    }

    #endregion

    #region 回调方式 方便调用
    /// <summary>
    /// Target of loginSuccessListenerProxy. Both strings, including isSuccess, are forwarded
    /// unchanged to every listener through NotificationCenter.
    /// </summary>
    private void LoginResult(string isSuccess, string userInfoJsonString)
    {

        MGPLogger.LogInfo("loginresult ==" + isSuccess);
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new LoginCallbaclMessage(userInfoJsonString, isSuccess), PostMessageType.ToAll);

    }

    /// <summary>
    /// Target of shareResultListenerProxy; the success flag and platform stay strings, as with
    /// login.
    /// </summary>
    public static void ShareResult(string isSuccess, string platformType)
    {
        MGPLogger.LogInfo("shareResult=" + isSuccess + " platformType=" + platformType);
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ShareCallbackMessage(isSuccess, platformType), PostMessageType.ToAll);
    }


    /// <summary>
    /// Target of androidCallBack. The integer type selects the action, and type 4 or any value not
    /// listed only produces the log line.
    /// </summary>
    public static void AndroidCallBackMethod(int type, string content)
    {
        MGPLogger.LogInfo("AndroidCallBackMethod type=" + type + " imageContent=" + content);
        switch (type)
        {
            // The content string is forwarded unchanged inside a CameraCallbackMessage.
            case 0:
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new CameraCallbackMessage(content), PostMessageType.ToAll);
                break;
            case 1:   //返回到原生登录页。

                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new NativeCallbackMessage(), PostMessageType.ToAll);
                break;
            // Only sets a flag on MGVRRouter; no notification is posted for this type.
            case 2:
                Singleton<MGVRRouter>.Instance.IsDeleteCount = true;
                break;
            // Needs a scene object named MSCanvasSpace: without it GameObject.Find returns null
            // and the transform access throws. allow is passed as the second argument and
            // HideDialog as the third; the last argument is 0 here and 2 in the location case.
            case 3:
                //请求录音权限。
                Transform m_parent = GameObject.Find("MSCanvasSpace").transform;
                SingletonSuperMono<DialogManager>.Instance.ShowDialogAudioPerssion(null, allow, SingletonSuperMono<DialogManager>.Instance.HideDialog, "", "", 0).transform.SetParent(m_parent);

                break;
            case 4:
                break;

            case 5:
                //申请 定位权限   丢掷包等 功能使用

                Transform m_parent2 = GameObject.Find("MSCanvasSpace").transform;
                // Same dialog call as the audio case but with allowLocation and final argument 2.
                SingletonSuperMono<DialogManager>.Instance.ShowDialogAudioPerssion(null, allowLocation, SingletonSuperMono<DialogManager>.Instance.HideDialog, "", "", 2).transform.SetParent(m_parent2);

                break;
            case 6:
                //接受已启动deeplink 数据

                Debug.Log("接受已启动deeplink 数据  回调===========");
                // Takes the same path as a direct call: read the URL, handle it if present, then
                // clear it.
                playDeeplinkAsset();

                break;
        }

    }
     
     /// <summary>
     /// Asks the activity for the audio permission, then closes the dialog that offered it.
     /// </summary>
     private static void allow()
     {
         AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("requestAudioPerssion");
         SingletonSuperMono<DialogManager>.Instance.HideDialog();
     }

     /// <summary>
     /// Same pattern as allow, requesting the location permission instead.
     /// </summary>
     private static void allowLocation()
     {

         AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("requestLocationPerssion");
         SingletonSuperMono<DialogManager>.Instance.HideDialog();

     }


     private static void allowStorage()
     {
         AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
         currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("requestStoragePerssion");
         SingletonSuperMono<DialogManager>.Instance.HideDialog();
     }

    //关闭activity  回上页
    public static void finishActivity()
    {
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("finishActivity");

    }

    /// <summary>
    /// Unlike the login and share callbacks, this one posts with default(PostMessageType) instead
    /// of PostMessageType.ToAll, and the flag is a bool rather than a string.
    /// </summary>
    public static void PayResult(bool issuccess)
    {
        MGPLogger.LogInfo("支付方法回调" + issuccess);
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PayCallbaclMessage(issuccess), default(PostMessageType));
    }

    /// <summary>
    /// Also posts with default(PostMessageType), carrying the string unchanged.
    /// </summary>
    public static void BackToUnityResult(string isSuccess)
    {
        MGPLogger.LogInfo("Unity BackToUnityResult");
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new NativeViewReturnMessage(isSuccess), default(PostMessageType));
    }


    #endregion 

    public static void pushToHelpCenter(string url)
    {
        // The URL reaches the new activity under the CustomerServiceUrl key of this dictionary.
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("CustomerServiceUrl", url);
        Singleton<JavaObjectContainer>.Instance.OpenNewActivity("com.mgpvr.miguloginui.CustomerServiceActivity", dic);

    }

    public static string GetDeviceChip()
    {

        AndroidJavaObject currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject utils = Singleton<JavaObjectContainer>.Instance.CommonUtils;
        return utils.CallStatic<string>("getCpuName", currentActivity);
    }


    public static void TakePhotoBySys()
    {
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("takePhotoBySys");
    }

    public static void accessPermission()
    {
        //拍照权限
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("accessPermission");
    }


    public static void accessPermissionCamera()
    {
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("accessPermissionCamera");
    }

    /// <summary>
    /// Sends 1 to accessPermissionStoarg; accessPermissionStoargGlass calls the same Java method
    /// with 0.
    /// </summary>
    public static void accessPermissionStoarg()
    {
        //拍照权限
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("accessPermissionStoarg", 1);
    }

    public static void accessPermissionStoargGlass()
    {
        //拍照权限
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("accessPermissionStoarg", 0);
    }

    public static void accessPermissionDevice()
    {
        //配网权限
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Asks the activity for the permissions used in device network setup.
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("accessPermissionDevice");
    }

    public static void TakePhotoByViewAlbum()
    {
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("viewAlbum");
    }



    public static void AddButtonTopView()
    {


        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("addTopViewButton");

    }

    public static void RemoveButtonTopView()
    {


        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call("removeTopViewButton");

    }


    /// <summary>
    /// Maps the payment way to the flag Pay expects: AliPay gives 1, WechatPay gives 2, and any
    /// other value gives 0. The callback is wrapped in PaymentManager.AndroidPaymentCallback
    /// together with the payment way.
    /// </summary>
    public static void pushToPay(PaymentBusiness.PaymentWay paymentWay, string salePriceInfo, IPaymentCallback callback)
    {
        int payFlag;
        switch (paymentWay)
        {
            case PaymentBusiness.PaymentWay.AliPay:
                payFlag = 1;
                break;
            case PaymentBusiness.PaymentWay.WechatPay:
                payFlag = 2;
                break;
            default:
                payFlag = 0;
                break;
        }
        AndroidJavaObject _payments = Singleton<JavaObjectContainer>.Instance.Payments;
        _payments.CallStatic("Pay", Singleton<JavaObjectContainer>.Instance.CurrentActivity, payFlag, salePriceInfo, new PaymentManager.AndroidPaymentCallback(paymentWay, callback));
    }

    public static void showToast(string msg, int duration)
    {
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        // Any duration above 2 becomes 1, anything else 0; for example 3 sends 1, while 2, 0 or a
        // negative number sends 0.
        _LormeroLanmetoUnityHelper.CallStatic("showToast", Singleton<JavaObjectContainer>.Instance.CurrentActivity, msg, duration > 2 ? 1 : 0);
    }

    public static void copyLink(string _copyText)
    {
        //复制链接

        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        _LormeroLanmetoUnityHelper.CallStatic<int>("copyLink", _currentActivity, _copyText);
    }


    public static void setCurrentEnvironment(SystemEnvironment environment)//环境切换
    {
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        // Sends the enum member's name, not its number; Enum.GetName returns null for a value that
        // is not a defined member.
        _LormeroLanmetoUnityHelper.CallStatic("setEnvironment", System.Enum.GetName(typeof(SystemEnvironment), environment));

    }


    /// 判断手机是否是有凸起的 全面屏
    public static bool isFullScreenDevice()
    {
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        return _LormeroLanmetoUnityHelper.CallStatic<bool>("isFullScreenDevice");
    }


    public static long getLaunchTime()
    {
        // Instance call on the application object from the container, not a static helper call.
        return Singleton<JavaObjectContainer>.Instance.LormeRoApplicationObj.Call<long>("getLaunchTime");
    }

    /// 获取运行权限
    public static string getPrivacyPermissionInfo()
    {
        AndroidJavaClass currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Returns the permission list string straight from the activity, fetched through
        // UnityPlayer.
        return currentActivity.GetStatic<AndroidJavaObject>("currentActivity").Call<string>("getPerssionList");
    }

    //进入权限设置。
    public static void pushToPrivacyPermission()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        _LormeroLanmetoUnityHelper.CallStatic("toSelfSetting", _currentActivity);
    }

    /// 获取版本
    public static void getProtocolVersion()
    {

        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        // Only triggers the Java call; nothing is returned, and getProtocolVersionInfo reads
        // protocol data separately.
        _LormeroLanmetoUnityHelper.CallStatic("getLoginProtocolVersion", GlobalConstant.TSG_APP_ID, GlobalConstant.TSG_APP_KEYT);

    }

    ///内容

    public static string getProtocolVersionInfo()
    {
        AndroidJavaObject _LormeroLanmetoUnityHelper = Singleton<JavaObjectContainer>.Instance.LormeroLanmetoUnityHelper;
        return _LormeroLanmetoUnityHelper.CallStatic<string>("getProtocolVersionInfo");
    }


    public static void NotifySplashStart()
    {

        Singleton<JavaObjectContainer>.Instance.CurrentActivity.Call("UnitySplashStarted");
    }

    public static bool hasMicrophoneAuth()
    {
        // Logs the result before returning it unchanged.
        bool state = Singleton<JavaObjectContainer>.Instance.CurrentActivity.Call<bool>("isAudioGetPerssion");
        Debug.Log("=======录音权限======" + state);
        return state;
    }

    public static void getMicrophoneAuth()
    {
        Singleton<JavaObjectContainer>.Instance.CurrentActivity.Call("accessPermissionAudio", 0);
    }


    public static void getLocationAuth()
    {
        // Calls accessPermissionBluettoth with 0 on the current activity.
        Singleton<JavaObjectContainer>.Instance.CurrentActivity.Call("accessPermissionBluettoth", 0);
    }





    public static int getWindowBrightness()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Returns the raw integer; getWindowBrightnessValue and the step helpers treat it as a 0
        // to 255 scale.
        return Singleton<JavaObjectContainer>.Instance.LormeroBrightnessUtil.CallStatic<int>("getWindowBrightness", _currentActivity);
    }

    public static float getWindowBrightnessValue()
    {
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        // Divides the integer by 255, for example 128 gives about 0.502.
        return Singleton<JavaObjectContainer>.Instance.LormeroBrightnessUtil.CallStatic<int>("getWindowBrightness", _currentActivity) / 255.0f;
    }

    public static void setWindowBrightness(float value)
    {
        // The cast truncates toward zero, so 0.5 gives 127 rather than 128.
        int intV = (int)(255f * value);
        AndroidJavaObject _currentActivity = Singleton<JavaObjectContainer>.Instance.CurrentActivity;
        Singleton<JavaObjectContainer>.Instance.LormeroBrightnessUtil.CallStatic("setWindowBrightness", _currentActivity, intV);
    }


    public static void addWindowBrightness()
    {
        // Steps up by a tenth of the 0 to 255 range. Example: 200 becomes 225.5, passed as
        // 225.5/255 and truncated back to 225 by setWindowBrightness; 240 would pass 255, so the
        // last line sets full brightness instead. At exactly 255 nothing is sent.
        double v = getWindowBrightness();

        if (v == 255)
            return;

        if (v < 255 && v + 25.5 <= 255)
        {
            setWindowBrightness((float)(v + 25.5) / 255.0f);
            return;
        }

        setWindowBrightness(1f);




    }


    public static void reduceWindowBrightness()
    {

        // Mirror of addWindowBrightness: 100 becomes 74.5 and ends as 74, 20 would go below 0 so
        // brightness is set to 0, and at exactly 0 nothing is sent.
        double v = getWindowBrightness();

        if (v == 0)
            return;

        if (v > 0 && v - 25.5 >= 0)
        {
            setWindowBrightness((float)(v - 25.5) / 255.0f);
            return;
        }

        setWindowBrightness(0f);

    }


    public static void installApk(string apkPath)
    {

        // Passes the path and the activity to InstallApk unchanged.
        Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic("InstallApk", Singleton<JavaObjectContainer>.Instance.CurrentActivity, apkPath);
    }

    public static void setLogEnable(bool enable)
    {

        Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic("enableLog", enable);
    }

    public static void setAnalyticLogEnable(bool enable)
    {

        Singleton<JavaObjectContainer>.Instance.CommonUtils.CallStatic("enableAnalyticLog", enable);
    }

    public static void unityToLogout()
    {
        // The null-conditional operator skips the call when the container has no current activity;
        // the other wrappers call it directly.
        Singleton<JavaObjectContainer>.Instance.CurrentActivity?.Call("logout");
    }

    public static void pushToFeedback()
    {

        // This Java class is loaded by name here instead of being taken from the container.
        AndroidJavaClass MGFeedback = new AndroidJavaClass("com.mgpvr.miguloginui.api.MGFeedback");
        MGFeedback.CallStatic("openFeedback", Singleton<JavaObjectContainer>.Instance.CurrentActivity);
    }

    public static void initShareSdk()
    {
        Singleton<JavaObjectContainer>.Instance.CurrentActivity.Call("initShareSdk");
    }


    public static void SetAgreeProtocol(bool agree)
    {
        Singleton<JavaObjectContainer>.Instance.LormeRoApplicationObj.Call("SetAgreeProtocol", agree);
    }

    public static void SetAgentEngine()
    {
        Singleton<JavaObjectContainer>.Instance.LormeRoApplicationObj.Call("SetAgentEngine");
    }

    #region 解析json 
    /// <summary>
    /// Mirrors the login JSON returned by Android. JsonUtility needs [Serializable] and public
    /// fields, and each field name must match its JSON key exactly.
    /// </summary>
    [Serializable]
    public class LoginUserInfo143
    {
        public string resultCode;
        public string loginId;
        public string sign;
        public LoginUserInfo userInfo;
    }

    /// <summary>
    /// Nested userInfo object whose fields are copied into LoginTokenData by both setUserInfo
    /// methods, with cityId mapped to clientCityId.
    /// </summary>
    [Serializable]
    public class LoginUserInfo
    {
        public string userId;

        public string userNum;

        public string mobile;

        public string areaId;

        public string cityId;

        public string carrierCode;

        public string passId;

        public string userToken;

        public string expiredOn;
    }
    #endregion

}
