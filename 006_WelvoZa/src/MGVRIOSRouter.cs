/*
 * Bridges Unity managed code and iOS native code in both directions. The externs bound to
 * "__Internal" are native functions linked into the app and called directly from C#. In the other
 * direction, RegisterInit wraps static handler methods in delegates, turns them into native
 * function pointers kept in the public IntPtr fields, and registers most of them with native code.
 * When native code calls back, each handler logs and forwards the result as a message to
 * NotificationCenter or MessageCenter, or hands it to the deep-link handler. RegisterInit has to
 * run before native code can call any registered handler.
 */
using System;
using System.Runtime.InteropServices;
using AOT;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;

/// <summary>
/// Until RegisterInit runs, every IntPtr field below holds IntPtr.Zero, because new IntPtr() is the
/// zero pointer.
/// </summary>
public class MGVRIOSRouter : Singleton<MGVRIOSRouter>
{
    // 登录回调
    public IntPtr LoginPtr=new IntPtr();
    // 支付回调
    public IntPtr PayPtr=new IntPtr();
    // 分享回调
    public IntPtr SharePtr = new IntPtr();
    // 返回Unity回调
    public IntPtr BackToUnityPtr=new IntPtr();
    // 打开系统相机回调
    public IntPtr CameraPtr = new IntPtr();
    // 获取系统音量回调
    public IntPtr SystemVolumePtr = new IntPtr();
    // ify语音回调
    public IntPtr ifyResultPtr = new IntPtr();

    // 获取iOS隐私弹窗授权返回信息回调
    public IntPtr PrivacyPermissionPtr = new IntPtr();

    //卡片盒子返回遥控
    public IntPtr CardboardBackActionPtr = new IntPtr();

    //deep link
    public IntPtr deepLinkPtr = new IntPtr();

    //从后台回到前台
    public IntPtr enterForgroundPtr = new IntPtr();


//获取app版本信息
    [DllImport("__Internal")]
    public static extern string getSystemVersion();

    //获取网络类型
    [DllImport("__Internal")]
    public static extern string getNetworkType();

    //获取UA
    [DllImport("__Internal")]
    public static extern string getUA();

    //获取设备ID
    [DllImport("__Internal")]
    public static extern string getDeviceUuid();

    //冷启动到调unity方法的时间间隔
    [DllImport("__Internal")]
    public static extern string getApplicationStartTimeInterval();

    //获取加密的播放链接参数
    [DllImport("__Internal")]
    public static extern string getEncryptPlayUrlParam(string appVersion, string contId);

    #region 静态方法

    // 发起IAP支付
    [DllImport("__Internal")]
    public static extern void pushToIAPPay( string salePriceInfo, IntPtr payHandler);

    // APP内 跳转登录页面
    [DllImport("__Internal")]
    public static extern void pushToLogin(IntPtr loginHandler);

    // 加密播放链接playUrl
    [DllImport("__Internal")]
    public static extern string encryptPlayUrl(string playUrl);

    // 注册登录回调
    [DllImport("__Internal")]
    public static extern void registerLoginCallback(IntPtr loginHandler);

    // 注册分享回调
    [DllImport("__Internal")]
    public static extern void registerShareCallback(IntPtr shareHandler);

    // 注册返回Unity回调
    [DllImport("__Internal")]
    public static extern void registerBackToUnityCallback(IntPtr backToUnityHandler);

    // 注册打开系统相机回调
    [DllImport("__Internal")]
    public static extern void registerCameraCallback(IntPtr cameraHandler);

    // 注册从后台回到前台回调
    [DllImport("__Internal")]
    public static extern void registerApplicationWillEnterForegroundCallBack(IntPtr enterForgroundHandler);

    // 打开帮助中心浏览器
    [DllImport("__Internal")]
    public static extern void pushToHelpCenter(string url);

    // 打开在线反馈
    [DllImport("__Internal")]
    public static extern void pushToFeedback();

    // 判断是否需要调整页面适配iPhone X
    [DllImport("__Internal")]
    public static extern string isNeedScrollViewContentInsetAdjust();

    //获取是否是iphonex
    [DllImport("__Internal")]
    public static extern string isIPhoneX();

    //获取iphoneX的高度
    [DllImport("__Internal")]
    public static extern int iPhoneXHeight();

    // 调起SDK进行分享
    [DllImport("__Internal")]
    public static extern void shareToPlatform( string shareInfoJsonString);
    // 调起SDK进行分享
    [DllImport("__Internal")]
    public static extern void shareToPlatformWithBytes( string shareInfoJsonString, byte[] data, int dataLength);
    // 状态栏字体颜色设置成白色
    [DllImport("__Internal")]
    public static extern void setLightStyleStatusBar();
    // 状态栏字体颜色设置成黑色
    [DllImport("__Internal")]
    public static extern void setDarkStyleStatusBar();
    // 调用摄像头
    [DllImport("__Internal")]
    public static extern void showCameraView(string type);

    /// <summary>
    /// Takes a URL and a title and returns nothing; like every extern here it binds by name to a
    /// native symbol, so this parameter list must match the native signature exactly.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void pushToWebView(string url,string title);

    /// 登出
    [DllImport("__Internal")]
    public static extern void unityToLogout();

    /// 修改密码
    [DllImport("__Internal")]
    public static extern void unityToChangePassword();

    /// 注销账户
    [DllImport("__Internal")]
    public static extern void unityToCancelAccount();

    /// 刷新自动登录状态
    [DllImport("__Internal")]
    public static extern void unityToAutoLogin();


    // 注册获取系统音量回调
    [DllImport("__Internal")]
    public static extern void registerSystemVolumeCallback(IntPtr systemVolumeHandler);

    // 获取系统音量
    [DllImport("__Internal")]
    public static extern float getSystemVolume();

    // 设置系统音量
    [DllImport("__Internal")]
    public static extern void setSystemVolume(float value);

    // 音量+
    [DllImport("__Internal")]
    public static extern void setVolumeUp();

    // 音量-
    [DllImport("__Internal")]
    public static extern void setVolumeDown();

    // 获取系统亮度
    [DllImport("__Internal")]
    public static extern float getSystemBrightness();

    // 设置系统亮度
    [DllImport("__Internal")]
    public static extern void setSystemBrightness(float value);

    // 亮度+
    [DllImport("__Internal")]
    public static extern void setBrightnessUp();

    // 亮度-
    [DllImport("__Internal")]
    public static extern void setBrightnessDown();

    // 弹出toast声明方式
    [DllImport("__Internal")]
    public static extern void showToast(string message,string duration =null);

    /// <summary>
    /// Returns a string rather than a number, so any numeric use needs parsing on the managed side.
    /// </summary>
    [DllImport("__Internal")]
    public static extern string getMainScale();

    /// <summary>
    /// Takes no arguments; starting a recording is separate, through startIfyRecord, which takes
    /// the handler pointer built for IfyVoiceResult as its argument.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void launchIfyService();

    // 开启talkback
    [DllImport("__Internal")]
    public static extern void startIfyRecord(IntPtr handler);

    // 关闭talkback
    [DllImport("__Internal")]
    public static extern void stopIfyRecord();

    //方便原生测试环境切换
    [DllImport("__Internal")]
    public static extern void setCurrentEnvironment(string currentEnviroment);

    // 获取隐私弹窗授权信息
    [DllImport("__Internal")]
    public static extern string getPrivacyPermissionInfo();

    // 打开隐私弹窗
    [DllImport("__Internal")]
    public static extern void pushToPrivacyPermission();

    // 注册隐私弹窗授权回调
    [DllImport("__Internal")]
    public static extern void registerPrivacyPermissionCallback(IntPtr privacyPermissionPtr);
    
    /// <summary>
    /// Receives CardboardBackActionPtr from RegisterInit, whose handler posts a
    /// NativeCallbackMessage.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void registerCardboardBackActionCallback(IntPtr cardboardBackActionHandler);
    

    /// <summary>
    /// Receives deepLinkPtr from RegisterInit, whose handler passes the URL straight to
    /// MGVRDeepLinkHandler.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void registerDeepLinkCallback(IntPtr deepLinkPtr);

    [DllImport("__Internal")]
    public static extern string getProtocolVersionInfo();
    
    /// <summary>
    /// Paired with HideNativeCardBoardView below; neither takes arguments nor returns a value.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void ShowNativeCardBoardView();
    
    [DllImport("__Internal")]
    public static extern void HideNativeCardBoardView();
    
    /// <summary>
    /// Paired with cancelScreenAlwaysLighted below; both take no arguments.
    /// </summary>
    [DllImport("__Internal")]
    public static extern void setScreenAlwaysLighted();
    
    [DllImport("__Internal")]
    public static extern void cancelScreenAlwaysLighted();

    /// <summary>
    /// Returns its answer as a string, not a bool, so callers compare text.
    /// </summary>
    [DllImport("__Internal")]
    public static extern string hasMicrophoneAuth();

    [DllImport("__Internal")]
    public static extern void pushToAppStore(string appId);

    [DllImport("__Internal")]
    public static extern string getDeepLinkUrl();

    [DllImport("__Internal")]
    public static extern void removeDeepLinkUrl();

    [DllImport("__Internal")]
    public static extern void refreshToken();

    [DllImport("__Internal")]
    public static extern string createExternalOrderId();
    
    /// <summary>
    /// Returns an int, while getSystemVersion above returns a string.
    /// </summary>
    [DllImport("__Internal")]
    public static extern int currentAppVersion();

    /// <summary>
    /// The long return here and in freeDiskSpace is a 64-bit value, wide enough for byte counts
    /// beyond the int range.
    /// </summary>
    [DllImport("__Internal")]
    public static extern long totalDiskSpace();

    [DllImport("__Internal")]
    public static extern long freeDiskSpace();

    #endregion

    /// <summary>
    /// Builds a delegate for each static handler, converts it with
    /// Marshal.GetFunctionPointerForDelegate, and stores the pointer in its field. It then
    /// registers nine of the eleven pointers with native code and finishes with a login step chosen
    /// from PlayerPrefs.
    /// </summary>
    public void RegisterInit()
    {
        // Each handler is static and marked MonoPInvokeCallback, which AOT builds such as iOS need
        // before a managed method can be called through a native function pointer.
        LoginResultHandle loginDelegation = new LoginResultHandle(LoginResult);
        LoginPtr=Marshal.GetFunctionPointerForDelegate<LoginResultHandle>(loginDelegation);

        PayResultHandle payDelegation = new PayResultHandle(PayResult);
        // PayPtr is built but not registered; pushToIAPPay and pushToLogin take a handler pointer
        // as an argument on each call instead.
        PayPtr= Marshal.GetFunctionPointerForDelegate<PayResultHandle>(payDelegation);

        ShareResultHandle shareDelegation = new ShareResultHandle(ShareResult);
        SharePtr = Marshal.GetFunctionPointerForDelegate<ShareResultHandle>(shareDelegation);

        BackToUnityResultHandle backToUnityDelegation = new BackToUnityResultHandle(BackToUnityResult);
        BackToUnityPtr = Marshal.GetFunctionPointerForDelegate<BackToUnityResultHandle>(backToUnityDelegation);

        CameraResultHandle cameraDelegation = new CameraResultHandle(CameraResult);
        CameraPtr = Marshal.GetFunctionPointerForDelegate<CameraResultHandle>(cameraDelegation);

        SystemVolumeResultHandle systemVolumeDelegation = new SystemVolumeResultHandle(SystemVolumeResult);
        SystemVolumePtr = Marshal.GetFunctionPointerForDelegate<SystemVolumeResultHandle>(systemVolumeDelegation);

        IfyVoiceResultHandle ifyVoiceDelegation = new IfyVoiceResultHandle(IfyVoiceResult);
        // ifyResultPtr is likewise built but not registered here; startIfyRecord takes its handler
        // pointer as an argument.
        ifyResultPtr = Marshal.GetFunctionPointerForDelegate<IfyVoiceResultHandle>(ifyVoiceDelegation);

        PrivacyPermissionResultHandle privacyPermissionDelegation = new PrivacyPermissionResultHandle(PrivacyPermissionResult);
        PrivacyPermissionPtr = Marshal.GetFunctionPointerForDelegate<PrivacyPermissionResultHandle>(privacyPermissionDelegation);
        
        CardboardBackActionResultHandle cardboardBackActionDelegation = new CardboardBackActionResultHandle(CardboardBackActionResult);
        CardboardBackActionPtr = Marshal.GetFunctionPointerForDelegate<CardboardBackActionResultHandle>(cardboardBackActionDelegation);
        
        DeepLinkResultHandle deepLinbDelegation = new DeepLinkResultHandle(DeepLinkBackActionResult);
        deepLinkPtr = Marshal.GetFunctionPointerForDelegate<DeepLinkResultHandle>(deepLinbDelegation);

        ApplicationWillEnterForegroundHandle applicationWillEnterForegroundHandle =new ApplicationWillEnterForegroundHandle(ApplicationWillEnterForegroundActionResult);
        enterForgroundPtr = Marshal.GetFunctionPointerForDelegate<ApplicationWillEnterForegroundHandle>(applicationWillEnterForegroundHandle);
        
        // Registration comes before the login calls below, so the login callback is already
        // registered when unityToAutoLogin or refreshToken is called.
        registerShareCallback(SharePtr);
        registerLoginCallback(LoginPtr);
        registerBackToUnityCallback(BackToUnityPtr);
        registerCameraCallback(CameraPtr);
        registerSystemVolumeCallback(SystemVolumePtr);
        registerPrivacyPermissionCallback(PrivacyPermissionPtr);
        registerCardboardBackActionCallback(CardboardBackActionPtr);
        registerDeepLinkCallback(deepLinkPtr);
        registerApplicationWillEnterForegroundCallBack(enterForgroundPtr);
        
        // Only the presence of the key is checked, not its value: with no stored
        // "SECONDARY_TOKEN_KEY" the automatic login path runs, and with one, refreshToken runs
        // instead.
        if (!PlayerPrefs.HasKey("SECONDARY_TOKEN_KEY"))
        {
            unityToAutoLogin();
        }
        else
        {
            refreshToken();
        }
    }
  #region 回调
    public void OnApplicationQuit()
    {

    }
    /// <summary>
    /// Native code passes both values as strings; isSuccess is logged and passed on unparsed.
    /// </summary>
    [MonoPInvokeCallback(typeof(LoginResultHandle))]
    public static void LoginResult(string isSuccess, string userInfoJsonString)
    {
        MGPLogger.LogInfo("loginresult =="+isSuccess);
        // Passes the user JSON first and the success flag second, the reverse of this method's
        // parameter order.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new LoginCallbaclMessage(userInfoJsonString, isSuccess), PostMessageType.Unity);
    }
    [MonoPInvokeCallback(typeof(ShareResultHandle))]
    public static void ShareResult(string isSuccess, string platformType)
    {
        MGPLogger.LogInfo("shareResult="+isSuccess+ " platformType=" +platformType);
        // Share results are posted with PostMessageType.Message, while login results above use
        // PostMessageType.Unity.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ShareCallbackMessage(isSuccess,platformType), PostMessageType.Message);
    }

    /// <summary>
    /// Unlike the string-based handlers, the payment result arrives as a marshalled bool.
    /// </summary>
    [MonoPInvokeCallback(typeof(PayResultHandle))]
    public static  void PayResult(bool issuccess)
    {
        
        MGPLogger.LogInfo("支付方法回调"+issuccess.ToString());
        // The bool is wrapped as it is and posted with PostMessageType.Message.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PayCallbaclMessage(issuccess),PostMessageType.Message);

    }

    [MonoPInvokeCallback(typeof(BackToUnityResultHandle))]
    public static void BackToUnityResult(string isSuccess)
    { 
        // The string is forwarded unparsed in a NativeViewReturnMessage, with no logging.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new NativeViewReturnMessage(isSuccess), PostMessageType.Unity);
    }
    [MonoPInvokeCallback(typeof(CameraResultHandle))]
    public static  void CameraResult(string imgData)
    { 
        // imgData arrives as one string and is posted without logging or decoding.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new CameraCallbackMessage(imgData), PostMessageType.Message);
    }


    [MonoPInvokeCallback(typeof(SystemVolumeResultHandle))]
    public static void SystemVolumeResult(float value)
    { 
        MGPLogger.LogInfo("Unity==SystemVolumeResult==="+value);
        // The float volume is logged, then wrapped in a VoiceCallbackMessage and posted with
        // PostMessageType.Unity.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new VoiceCallbackMessage(value), PostMessageType.Unity);
    }

    [MonoPInvokeCallback(typeof(IfyVoiceResultHandle))]
    public static void IfyVoiceResult(string success, string isOver , string result, string message)
    {
        MGPLogger.LogInfo("Unity===IfyVoiceResultHandle==");
        // Flags arrive as strings and only exactly "1" becomes true, so "0", "true" or null all
        // give false; for example, success "1" and isOver "0" yield true and false. This handler
        // alone dispatches through MessageCenter with PostMessageType.Queued instead of
        // NotificationCenter.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new VoiceResultMessage(success == "1" ,isOver == "1", result, message), PostMessageType.Queued);
    }

    [MonoPInvokeCallback(typeof(PrivacyPermissionResultHandle))]
    public static void PrivacyPermissionResult(string permissionInfoJsonString)
    {
        MGPLogger.LogInfo("Unity==PrivacyPermissionResult==="+permissionInfoJsonString);
        // The permission JSON is logged and posted exactly as received.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PrivacyPermissionCallbackMessage(permissionInfoJsonString), PostMessageType.Unity);
    }

    [MonoPInvokeCallback(typeof(CardboardBackActionResultHandle))]
    public static void CardboardBackActionResult(string isSuccess)
    {
        MGPLogger.LogInfo("Unity==CardboardBackActionResultHandle==="+isSuccess);
        // isSuccess is only logged; NativeCallbackMessage is built with no arguments, so
        // subscribers get no value from this callback.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new NativeCallbackMessage(), PostMessageType.Unity);
    }

    [MonoPInvokeCallback(typeof(DeepLinkResultHandle))]
    public static void DeepLinkBackActionResult(string deeplinkUrl)
    {
        // The URL bypasses both message centers and is handled synchronously inside the native
        // callback.
        MGVRDeepLinkHandler.handleDeepLinkURL(deeplinkUrl);
    }
    
    [MonoPInvokeCallback(typeof(ApplicationWillEnterForegroundHandle))]
    public static void  ApplicationWillEnterForegroundActionResult()
    {
        MGPLogger.LogInfo("Unity==ApplicationWillEnterForegroundActionResult===");
        // Carries no data, so the message type alone is what subscribers react to.
        SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new ApplicationWillEnterForegroundMessage(), PostMessageType.Message);
    }

    #endregion

    #region 回调委托

    // 登录回调
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void LoginResultHandle(string isSuccess, string userInfoJsonString);

    // 支付回调
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void PayResultHandle(bool payResult);

    // 分享回调
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ShareResultHandle(string isSuccess, string platformType);

    // 返回Unity回调
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void BackToUnityResultHandle(string isSuccess);

    // 打开系统相机回调
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void CameraResultHandle(string imgData);

    // 获取系统音量
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void SystemVolumeResultHandle(float value);

    // ify语音回调
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void IfyVoiceResultHandle(string success, string isOver , string result, string message);

    //  获取隐私弹窗授权返回信息
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void PrivacyPermissionResultHandle(string permissionInfoJsonString);

    /// <summary>
    /// Each delegate type's parameter list must match how native code calls the pointer, and it
    /// matches the handler method built from it in RegisterInit.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void CardboardBackActionResultHandle(string success);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void DeepLinkResultHandle(string deeplinkUrl);

    /// <summary>
    /// Takes no arguments, matching ApplicationWillEnterForegroundActionResult.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void ApplicationWillEnterForegroundHandle();
    #endregion
}
