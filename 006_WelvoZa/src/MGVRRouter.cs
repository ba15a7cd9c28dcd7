/*
 * Each call checks Application.platform when it runs and forwards to the matching native router.
 * In the editor the same code still runs: string queries return empty, flags return false, numbers
 * return zero, and the play url comes back as given. Only the lifecycle methods go through the
 * singleton instance; every other member is static. On iOS, login and payment pass the native side
 * a pointer held by the iOS router singleton. Volume and brightness keep fallback values in this
 * class, so editor controls still move within 0 to 1.
 */
using System;
using IxvoRa;
using IxvoRa.Class;
using UnityEngine;

/// <summary>
/// Platform facade over the native bridges: Android calls go to MGVRAndroidRouter (volume to
/// AndroidDeviceInfosManager), iOS calls to MGVRIOSRouter. In the editor and on other players no
/// native side exists, so each call returns a plain default.
/// </summary>
public class MGVRRouter : Singleton<MGVRRouter>
{
    // Page the native help center opens.
    private static string HelpCenterUrl { get { return "https://passport.example/portal/helpcenter?sourceid=" + GlobalConstant.SOURCE_ID; } }

    /// <summary>
    /// Set when the native side reports that the account was deleted.
    /// </summary>
    public bool IsDeleteCount;

    /// <summary>
    /// Evaluated on every access, not cached, so each routed call costs one enum comparison.
    /// </summary>
    private static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    private static bool IsIOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    // The native flags arrive as strings: "1" or "true" mean yes.
    private static bool IsTrue(string flag)
    {
        // Example: "1", "true" and "TRUE" give true, while "0" or "yes" give false. A null flag
        // also gives false without throwing, because both comparisons return false for null.
        return flag == "1" || string.Equals(flag, "true", StringComparison.OrdinalIgnoreCase);
    }

    #region 生命周期

    /// <summary>
    /// Starts the native bridge on Android or iOS; on any other player nothing happens.
    /// </summary>
    public void RegisterInit()
    {
        if (IsAndroid)
        {
            Singleton<MGVRAndroidRouter>.Instance.RegisterInit();
        }
        else if (IsIOS)
        {
            Singleton<MGVRIOSRouter>.Instance.RegisterInit();
        }
    }

    /// <summary>
    /// Passes the Unity quit event to whichever native router is active; elsewhere it does nothing.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (IsAndroid)
        {
            Singleton<MGVRAndroidRouter>.Instance.OnApplicationQuit();
        }
        else if (IsIOS)
        {
            Singleton<MGVRIOSRouter>.Instance.OnApplicationQuit();
        }
    }

    /// <summary>
    /// The stage the app runs against, as the app's system settings name it.
    /// </summary>
    public static SystemEnvironment GetCurrentVREnviroment()
    {
        // Does not depend on the platform: it calls GenerateSystemSettings on every request and
        // reads only its Environment.
        return Singleton<SettingsFactory>.Instance.GenerateSystemSettings().Environment;
    }

    #endregion

    #region 设备信息

    public static string GetSystemVersion()
    {
        if (IsAndroid) return MGVRAndroidRouter.getSystemVersion();
        if (IsIOS) return MGVRIOSRouter.getSystemVersion();
        return string.Empty;
    }

    public static string GetNetworkType()
    {
        if (IsAndroid) return MGVRAndroidRouter.getNetworkType();
        if (IsIOS) return MGVRIOSRouter.getNetworkType();
        return string.Empty;
    }

    public static string GetUA()
    {
        if (IsAndroid) return MGVRAndroidRouter.getUA();
        if (IsIOS) return MGVRIOSRouter.getUA();
        return string.Empty;
    }

    public static string GetDeviceUuid()
    {
        if (IsAndroid) return MGVRAndroidRouter.getDeviceUuid();
        if (IsIOS) return MGVRIOSRouter.getDeviceUuid();
        return string.Empty;
    }

    /// <summary>
    /// Only Android reports a chip; iOS and the editor get an empty string.
    /// </summary>
    public static string GetDeviceChip()
    {
        if (IsAndroid) return MGVRAndroidRouter.GetDeviceChip();
        return string.Empty;
    }

    /// <summary>
    /// Both arguments go to the native side unchanged; off device the result is an empty string.
    /// </summary>
    public static string GetEncryptPlayUrlParam(string appVersion, string contId)
    {
        if (IsAndroid) return MGVRAndroidRouter.getEncryptPlayUrlParam(appVersion, contId);
        if (IsIOS) return MGVRIOSRouter.getEncryptPlayUrlParam(appVersion, contId);
        return string.Empty;
    }

    /// <summary>
    /// Decrypts a play url with the native key; without a native side the url is kept as it is.
    /// </summary>
    public static string EncryptPlayUrl(string playUrl)
    {
        if (IsAndroid) return MGVRAndroidRouter.encryptPlayUrl(playUrl);
        if (IsIOS) return MGVRIOSRouter.encryptPlayUrl(playUrl);
        return playUrl;
    }

    public static bool HasNotchInScreen()
    {
        // Both platforms answer with a string flag that IsTrue parses. On iOS the notch check is
        // the same isIPhoneX query that IsFullScreenDevice uses.
        if (IsAndroid) return IsTrue(MGVRAndroidRouter.HasNotchInScreen());
        if (IsIOS) return IsTrue(MGVRIOSRouter.isIPhoneX());
        return false;
    }

    public static int NotchHeight()
    {
        if (IsAndroid) return MGVRAndroidRouter.NotchHeight();
        if (IsIOS) return MGVRIOSRouter.iPhoneXHeight();
        return 0;
    }

    public static bool IsFullScreenDevice()
    {
        // Android returns a bool directly, while iOS reuses the notch flag, so on iOS "full
        // screen" and "has notch" always agree.
        if (IsAndroid) return MGVRAndroidRouter.isFullScreenDevice();
        if (IsIOS) return IsTrue(MGVRIOSRouter.isIPhoneX());
        return false;
    }

    /// <summary>
    /// The app's start time in milliseconds (off the device: now less the time since startup).
    /// </summary>
    public static long getApplicationStartTimeInterval()
    {
        // Android gives a long directly. iOS gives a string, and a value that does not parse as a
        // long yields 0 instead of throwing.
        if (IsAndroid) return MGVRAndroidRouter.getLaunchTime();
        if (IsIOS)
        {
            long interval;
            return long.TryParse(MGVRIOSRouter.getApplicationStartTimeInterval(), out interval) ? interval : 0;
        }
        // Example: a timestamp of 1,000,000 ms with realtimeSinceStartup at 2.5 s gives 1,000,000
        // − 2,500 = 997,500. The cast truncates any fraction of a millisecond.
        return IxvoRa.Method.MethodUtils.GetTimeStampMiliseconds() - (long)(Time.realtimeSinceStartup * 1000);
    }

    public static string GetProtocolVersionInfo()
    {
        if (IsAndroid) return MGVRAndroidRouter.getProtocolVersionInfo();
        if (IsIOS) return MGVRIOSRouter.getProtocolVersionInfo();
        return string.Empty;
    }

    #endregion

    #region 日志

    /// <summary>
    /// Both log switches exist only on Android; on iOS and in the editor these calls do nothing.
    /// </summary>
    public static void SetLogEnable(bool enable)
    {
        if (IsAndroid) MGVRAndroidRouter.setLogEnable(enable);
    }

    public static void SetAnalyticLogEnable(bool enable)
    {
        if (IsAndroid) MGVRAndroidRouter.setAnalyticLogEnable(enable);
    }

    #endregion

    #region 页面跳转

    public static void PushToLogin()
    {
        if (IsAndroid)
        {
            MGVRAndroidRouter.pushToLogin();
        }
        else if (IsIOS)
        {
            // iOS passes the LoginPtr held by the MGVRIOSRouter instance, read at the moment of
            // the call.
            MGVRIOSRouter.pushToLogin(Singleton<MGVRIOSRouter>.Instance.LoginPtr);
        }
    }

    public static void UnityToLogout()
    {
        if (IsAndroid) MGVRAndroidRouter.unityToLogout();
        else if (IsIOS) MGVRIOSRouter.unityToLogout();
    }

    /// <summary>
    /// This call has no Android branch. Android, the editor and other players all open the url
    /// through Application.OpenURL, and title is used only on iOS.
    /// </summary>
    public static void PushToWebView(string url, string title)
    {
        if (IsIOS)
        {
            MGVRIOSRouter.pushToWebView(url, title);
        }
        else
        {
            Application.OpenURL(url);
        }
    }

    public static void PushToHelpCenter()
    {
        if (IsAndroid)
        {
            // Both platforms receive the same HelpCenterUrl, which is rebuilt from
            // GlobalConstant.SOURCE_ID on each access.
            MGVRAndroidRouter.pushToHelpCenter(HelpCenterUrl);
        }
        else if (IsIOS)
        {
            MGVRIOSRouter.pushToHelpCenter(HelpCenterUrl);
        }
    }

    public static void PushToPay(PaymentBusiness.PaymentWay paymentWay, string salePriceInfo, IPaymentCallback callback)
    {
        if (IsAndroid)
        {
            // Android gets the payment way, the price info and the callback. iOS takes only the
            // price info plus the instance's PayPtr, so paymentWay and callback are not passed on
            // there. On other players no payment starts and the callback is never called.
            MGVRAndroidRouter.pushToPay(paymentWay, salePriceInfo, callback);
        }
        else if (IsIOS)
        {
            MGVRIOSRouter.pushToIAPPay(salePriceInfo, Singleton<MGVRIOSRouter>.Instance.PayPtr);
        }
    }

    public static void ChangePassword()
    {
        if (IsAndroid) MGVRAndroidRouter.unityToChangePassword();
        else if (IsIOS) MGVRIOSRouter.unityToChangePassword();
    }

    public static void CancelAccount()
    {
        if (IsAndroid) MGVRAndroidRouter.unityToCancelAccount();
        else if (IsIOS) MGVRIOSRouter.unityToCancelAccount();
    }

    public static void NotifySplashStart()
    {
        // The splash notification and the top button view exist only on Android.
        if (IsAndroid) MGVRAndroidRouter.NotifySplashStart();
    }

    public static void AddButtonTopView()
    {
        if (IsAndroid) MGVRAndroidRouter.AddButtonTopView();
    }

    public static void RemoveButtonTopView()
    {
        if (IsAndroid) MGVRAndroidRouter.RemoveButtonTopView();
    }

    #endregion

    #region Deeplink

    public static string getDeepLinkUrl()
    {
        // getDeepLinkUrl only reads the url. removeDeepLinkUrl is the separate call that clears
        // it, and the Android router names that call clearDeepLinkUrl.
        if (IsAndroid) return MGVRAndroidRouter.getDeepLinkUrl();
        if (IsIOS) return MGVRIOSRouter.getDeepLinkUrl();
        return string.Empty;
    }

    public static void removeDeepLinkUrl()
    {
        if (IsAndroid) MGVRAndroidRouter.clearDeepLinkUrl();
        else if (IsIOS) MGVRIOSRouter.removeDeepLinkUrl();
    }

    #endregion

    #region 分享与提示

    public static void ShareToPlatform(string shareInfoJsonString)
    {
        if (IsAndroid) MGVRAndroidRouter.shareToPlatform(shareInfoJsonString);
        else if (IsIOS) MGVRIOSRouter.shareToPlatform(shareInfoJsonString);
    }

    public static void ShareToPlatformWithBytes(string shareInfoJsonString, byte[] data, int dataLength)
    {
        // data and dataLength are passed through as given; the length is not compared with
        // data.Length here.
        if (IsAndroid) MGVRAndroidRouter.shareToPlatformWithBytes(shareInfoJsonString, data, dataLength);
        else if (IsIOS) MGVRIOSRouter.shareToPlatformWithBytes(shareInfoJsonString, data, dataLength);
    }

    /// <summary>
    /// Native toast; duration in seconds.
    /// </summary>
    public static void ShowToast(string msg, int duration)
    {
        // Android takes the duration as an int, and iOS takes it as its decimal string (3 becomes
        // "3"). On other players the message only goes to the Unity log.
        if (IsAndroid) MGVRAndroidRouter.showToast(msg, duration);
        else if (IsIOS) MGVRIOSRouter.showToast(msg, duration.ToString());
        else Debug.Log("Toast: " + msg);
    }

    #endregion

    #region 状态栏

    public static void SetLightStyleStatusBar()
    {
        if (IsAndroid) MGVRAndroidRouter.setLightStyleStatusBar();
        else if (IsIOS) MGVRIOSRouter.setLightStyleStatusBar();
    }

    public static void SetDarkStyleStatusBar()
    {
        if (IsAndroid) MGVRAndroidRouter.setDarkStyleStatusBar();
        else if (IsIOS) MGVRIOSRouter.setDarkStyleStatusBar();
    }

    #endregion

    #region 音量与亮度

    // Volume and brightness are fractions from 0 to 1; without a native side they are kept here.
    private static float editorVolume = 1f;
    private static float editorBrightness = 1f;
    /// <summary>
    /// Step is used by the editor Up/Down methods. From 1, one SetVolumeDown gives 0.9, and about
    /// ten steps reach 0, where Clamp01 holds the value.
    /// </summary>
    private const float Step = 0.1f;

    public static float GetSystemVolume()
    {
        // On Android, volume goes through the AndroidDeviceInfosManager instance rather than the
        // Android router; brightness goes through the router.
        if (IsAndroid) return Singleton<AndroidDeviceInfosManager>.Instance.GetSystemVolume();
        if (IsIOS) return MGVRIOSRouter.getSystemVolume();
        return editorVolume;
    }

    public static void SetSystemVolume(float value)
    {
        if (IsAndroid) Singleton<AndroidDeviceInfosManager>.Instance.SetSystemVolume(value);
        else if (IsIOS) MGVRIOSRouter.setSystemVolume(value);
        else editorVolume = Mathf.Clamp01(value);
    }

    /// <param name="isShowUI">show the system volume panel (Android)</param>
    public static void SetVolumeUp(bool isShowUI = false)
    {
        // isShowUI matters only on Android. iOS steps without it, and the editor steps by Step.
        if (IsAndroid) Singleton<AndroidDeviceInfosManager>.Instance.SetVolumeUp(isShowUI);
        else if (IsIOS) MGVRIOSRouter.setVolumeUp();
        else editorVolume = Mathf.Clamp01(editorVolume + Step);
    }

    public static void SetVolumeDown(bool isShowUI = false)
    {
        if (IsAndroid) Singleton<AndroidDeviceInfosManager>.Instance.SetVolumeDown(isShowUI);
        else if (IsIOS) MGVRIOSRouter.setVolumeDown();
        else editorVolume = Mathf.Clamp01(editorVolume - Step);
    }

    public static float GetSystemBrightness()
    {
        // Android reads and sets the window's brightness through the router, while iOS uses its
        // system brightness calls.
        if (IsAndroid) return MGVRAndroidRouter.getWindowBrightnessValue();
        if (IsIOS) return MGVRIOSRouter.getSystemBrightness();
        return editorBrightness;
    }

    public static void SetSystemBrightness(float value)
    {
        if (IsAndroid) MGVRAndroidRouter.setWindowBrightness(value);
        else if (IsIOS) MGVRIOSRouter.setSystemBrightness(value);
        else editorBrightness = Mathf.Clamp01(value);
    }

    public static void SetBrightnessUp()
    {
        if (IsAndroid) MGVRAndroidRouter.addWindowBrightness();
        else if (IsIOS) MGVRIOSRouter.setBrightnessUp();
        else editorBrightness = Mathf.Clamp01(editorBrightness + Step);
    }

    public static void SetBrightnessDown()
    {
        if (IsAndroid) MGVRAndroidRouter.reduceWindowBrightness();
        else if (IsIOS) MGVRIOSRouter.setBrightnessDown();
        else editorBrightness = Mathf.Clamp01(editorBrightness - Step);
    }

    #endregion
}
