/*
 * Bridges to an Android payment SDK through Unity's Java interop. InitSunPlanSDK registers a
 * listener proxy, created once and reused, and starts the SDK with the current activity;
 * CloseSunPlanSDK shuts it down. PaySunPlan builds the SDK's common-info and pay-info Java objects
 * and requests payment with this component as the callback. Results then come in through onResult
 * and pass on through sunPlanCallBack, except the start and end notifications.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using LorroLin;
using sunshine;

public class SunPlanPay : MonoBehaviour, AppSunshineCallback
{
    /// <summary>
    /// Kept in a field so every init hands Java the same proxy object.
    /// </summary>
    private SunPlanInitCallbackListenerProxy initSunPlanListener; // 用于创建固定ID回调对象

    public Action<int, string, string> sunPlanCallBack;

    public void InitSunPlanSDK()
    {
        if (initSunPlanListener == null)
        {
            initSunPlanListener = new SunPlanInitCallbackListenerProxy(OnInitSunPlanSDKCallBack); // 监听管理类
        }

        LorroLin.MGPLogger.LogInfo("InitSunPlan");
        AndroidJavaObject sunPlanReceiver = new AndroidJavaObject("com.mgpvr.migusunplan.SunPlanReceiver");
        // The listener is set before InitializeSunPlan, so an init result reported right away
        // still has a receiver.
        sunPlanReceiver.CallStatic("SetSunPlanInitListener", initSunPlanListener);
        sunPlanReceiver.CallStatic("InitializeSunPlan", JavaObjectContainer.Instance.CurrentActivity);
    }

    public void CloseSunPlanSDK()
    {
        LorroLin.MGPLogger.LogInfo("关闭阳光计划SDK");
        AndroidJavaObject sunPlanReceiver = new AndroidJavaObject("com.mgpvr.migusunplan.SunPlanReceiver");
        sunPlanReceiver.CallStatic("CloseSunPlan", JavaObjectContainer.Instance.CurrentActivity);
    }

    /// <summary>
    /// Pay sun.
    /// </summary>
    /// <param name="orderId">订单ID.</param>
    /// <param name="price">订单金额.</param>
    /// <param name="productId">购买的计费号.</param>
    /// <param name="servCode">服务代码.</param>
    /// <param name="mobile">Mobile.</param>
    /// <param name="isMonthly">是否包月.</param>
    public void PaySunPlan(string orderId, string price, string productId, string servCode, string mobile, bool isMonthly)
    {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject commInfo = new AndroidJavaObject("com.lormero.sdk.api.CommonInfo");
        commInfo.Call("setcType", "5"); //default 5
        commInfo.Call("setOrderId", orderId);
        commInfo.Call("setTel", mobile);
        commInfo.Call("setPrice", price);
        commInfo.Call("setMonthly", isMonthly);
        commInfo.Call("setOperType", "0");
        commInfo.Call("setBusinessType", "1");

        AndroidJavaObject[] payInfos = new AndroidJavaObject[1];
        AndroidJavaObject payInfo = new AndroidJavaObject("com.lormero.sdk.api.PayInfo");
        payInfo.Call("setChannelId", GlobalConstant.GetChannelId());
        payInfo.Call("setProductId", productId);
        payInfo.Call("setCpId", "YOUR_CP_ID");
        payInfo.Call("setOrderId", orderId);
        payInfo.Call("setPrice", price);
        payInfo.Call("setVasType", "5");
        payInfo.Call("setSpCode", "YOUR_SP_CODE");
        payInfo.Call("setServCode", servCode);
        payInfos[0] = payInfo;

        AndroidJavaObject payInfoForVr = new AndroidJavaObject("com.lormero.sdk.api.PayInfoForVR");
        // The cast to object makes Call pass the array as a single argument instead of spreading
        // it as its params list.
        payInfoForVr.Call("setPayInfos", (object)payInfos);

        var canvas = GameObject.Find("DialogCanvas");
        // A missing DialogCanvas is only logged; requestPolicy is still called with a null canvas.
        if (canvas == null)
        {
            LorroLin.MGPLogger.LogInfo("fatherObj null");
        }

        sunshine.SunshineSDK.SDK.requestPolicy(activity, commInfo, payInfoForVr, "", "", this, canvas, 1);
    }

    private void OnInitSunPlanSDKCallBack(int resultCode, string message)
    {
        LorroLin.MGPLogger.LogInfo("SunPlan Init ResultCode : {0}  message : {1}", resultCode, message);
    }

    /// <summary>
    /// Called by the SDK through AppSunshineCallback. Start and end notifications stop after the
    /// log, and every other status goes to sunPlanCallBack if it is set.
    /// </summary>
    public void onResult(int resultCode, string statusCode, string message)
    {
        LorroLin.MGPLogger.LogInfo("App 计费回调 " + "resultCode=" + resultCode + ",statusCode=" +
                   statusCode + ",message=" + message);
        if (statusCode == PayReultStatusCode.NOTIFY_PAY_START_TYPE
                || statusCode == PayReultStatusCode.NOTIFY_PAY_END_TYPE)
        {
            return;
        }
        sunPlanCallBack?.Invoke(resultCode, statusCode, message);
    }

    /// <summary>
    /// Destorys the message box.
    /// </summary>
    public void DestoryMessageBox()
    {
        if (sunshine.SunshineSDK.Messagebox != null) //top layer msg
            GameObject.Destroy(sunshine.SunshineSDK.Messagebox);
    }
}
