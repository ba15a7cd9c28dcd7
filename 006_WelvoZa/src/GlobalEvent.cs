/*
 * App-wide singleton with two jobs. For DRM, InitLormeroDrmBroadCast registers a message handler,
 * gives a proxy to the Java broadcast object and starts it; error codes reported through the proxy
 * are queued on the MessageCenter and turned into dialogs. For connectivity, InitWifi records the
 * current reachability, and Update compares against it each frame and reports changes through
 * SettingsBusiness.OnWifiChange.
 */
using UnityEngine;
using IxvoRa.Class;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class GlobalEvent : SingletonMono<GlobalEvent>
{
    private NetworkReachability currentReachability;

    private SettingsBusiness settingsBusiness;

    private DRMBroadCastProxy drmBroadCastProxy;

    public void InitLormeroDrmBroadCast()
    {
        SingletonMono<MessageCenter>.Instance.RegistMessage("DRM_BROADCAST_MESSAGE", OnGetVideoInfoMessage);
        // The proxy is built once and reused, so repeated initialisation hands the same listener
        // to the Java side.
        if (drmBroadCastProxy == null) {
             drmBroadCastProxy = new DRMBroadCastProxy();
             drmBroadCastProxy.DrmErrorCodeAction = DrmErrorCodeCallBack;
        }
        Singleton<JavaObjectContainer>.Instance.DrmBroadCast.Call("SetDRMBroadCastListener", drmBroadCastProxy);
        Singleton<JavaObjectContainer>.Instance.DrmBroadCast.Call("InitBroadCast", Singleton<JavaObjectContainer>.Instance.CurrentActivity);
    }

    public void DrmErrorCodeCallBack(int code) {
        Debug.LogError("DrmErrorCodeCallBack: code = " + code);
        // The code is wrapped in a DRMBroadCastMessage and dispatched as Queued, so
        // OnGetVideoInfoMessage handles it through the MessageCenter rather than inside this
        // callback.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new DRMBroadCastMessage(code), DispatchMessageType.Queued);
    }

    private void OnGetVideoInfoMessage(AbstractMessage message)
    {
        if (message.messageName == "DRM_BROADCAST_MESSAGE")
        {
            // Each listed code opens a single-button dialog with its own message; codes -8 to -11
            // and any unlisted code show nothing. For example, code -2 gives the
            // server-error-or-no-network dialog.
            switch ((message as DRMBroadCastMessage).Value)
            {
                case -100:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("抱歉，发生错误，请稍后再试。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -10:
                case -8:
                case -9:
                case -11:
                    break;
                case -12:
                case -1:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("请确认登陆账户是否有该内容的使用权限。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -2:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("抱歉，服务器出错或无网络，请稍后再试。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -3:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("Viveport账号未登录，请先登录。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -4:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("Viveport未安装，请先安装Viveport。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -5:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("请检查您的网络，或者您的授权是否已到期。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -6:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("其他设备正在使用该账户使用此内容，请先从其他设备退出再使用。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
                case -7:
                    Singleton<WindowManager>.Instance.ShowDialogSingle("您的账户已达到设备使用数量上限，请从其他设备注销以继续。\n如果此问题仍存在，请联系customerservice@viveport.com 或微信ID：viveport_vr。", null, "确定");
                    break;
            }
        }
    }

    public void InitWifi()
    {
        if (settingsBusiness == null)
        {
            settingsBusiness = Singleton<BusinessManager>.Instance.GetBusiness<SettingsBusiness>(BusinessName.SettingsBusiness);
        }

        // A device that is already offline at start is reported at once, because Update only
        // reports changes.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ChangeNoWifi();
        }
        currentReachability = Application.internetReachability;
    }

    private void Update()
    {
        // Only transitions count: going offline reports false, and moving to carrier data or local
        // network reports true, including a switch between those two; an unchanged state reports
        // nothing.
        if (Application.internetReachability != currentReachability && Application.internetReachability == NetworkReachability.NotReachable)
        {
            ChangeNoWifi();
        }
        else if (Application.internetReachability != currentReachability)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                ChangeConnectWifi();
            }
        }

        // The state is stored every frame, so the next frame compares against it.
        currentReachability = Application.internetReachability;
    }

    private void ChangeNoWifi()
    {
        // settingsBusiness is assigned only in InitWifi, so these calls rely on it having run; a
        // null OnWifiChange is skipped.
        if (settingsBusiness.OnWifiChange != null)
        {
            settingsBusiness.OnWifiChange(false);
        }
    }
    private void ChangeConnectWifi()
    {
        if (settingsBusiness.OnWifiChange != null)
        {
            settingsBusiness.OnWifiChange(true);
        }
    }
}
