/*
 * Bridges a native Android payment callback into Unity and gives payment dialogs a shared base. A
 * subclass fills the callback, parent object and context fields through initCache, then hands the
 * Java SDK an IPayCallback that points back at itself. When the SDK answers, IPayCallback first
 * tells the app that the payment ended. It then maps the result to a number for the subclass's
 * handlePay and, for most outcomes, forwards the raw result to the app callback. Every hop into
 * Unity code, toasts included, goes through the SynchronizationContext captured when the script
 * was constructed.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Threading;

public abstract class PolicyBaseScript : MonoBehaviour
{
    /// <summary>
    /// Receives the start, end and final payment notifications; subclasses set it in initCache, and
    /// it must be set before any payment callback arrives.
    /// </summary>
    public AppSunshineCallback mAppCallback;
    /// <summary>
    /// Maps SDK status codes for failed verifications to the text shown in a toast. A code found
    /// here keeps the dialog open and is not reported to the app, while any other result-2 code
    /// reaches the app. An empty entry, as for CT1019, makes the toast show the SDK's own message
    /// instead.
    /// </summary>
    public Hashtable VERIFY_MAP = new Hashtable();
    public SynchronizationContext mSynchronizationContext;
    public GameObject mFatherObject;

    public PolicyBaseScript()
    {
        Debug.Log("policyBaseScript PolicyBaseScript()");
        VERIFY_MAP.Clear();
        VERIFY_MAP.Add("G1200", "图形验证码验证失败,请重新输入");
        VERIFY_MAP.Add("G1201", "图形验证码验证超时,请重新请求");
        VERIFY_MAP.Add("G1202", "短信验证码验证错误,请重新输入");
        VERIFY_MAP.Add("G1203", "短信验证码验证超时,请重新请求");
        VERIFY_MAP.Add("G1301", "验证码验证错误,请尝试重新请求一次");
        VERIFY_MAP.Add("G9115", "验证码验证错误,请尝试重新请求一次");
        VERIFY_MAP.Add("G9116", "验证码验证错误,请尝试重新请求一次");
        VERIFY_MAP.Add("G1220", "密码验证错误,请重新输入");
        VERIFY_MAP.Add("CT2001", "请先输入密码");
        VERIFY_MAP.Add("CT1019", "");
        // Captured on the constructing thread so that callbacks arriving on Java threads can run
        // their Unity work there; when no context exists, a plain SynchronizationContext is used,
        // whose Send runs the delegate on the calling thread.
        mSynchronizationContext = SynchronizationContext.Current;
        if (mSynchronizationContext == null)
        {
            mSynchronizationContext = new SynchronizationContext();
        }
    }

    /// <summary>
    /// Java-side proxy for the SDK's payment callback interface; iPolicyBaseScript must be assigned
    /// before the object is handed to the SDK.
    /// </summary>
    public class IPayCallback : AndroidJavaProxy
    {
        public PolicyBaseScript iPolicyBaseScript;

        internal IPayCallback() : base(new AndroidJavaClass("com.migu.sdk.api.CallBack$IPayCallback")) { }

        public void onResult(int resultCode, string statusCode, string message)
        {
            Debug.Log("resultCode=" + resultCode + ",statusCode=" + statusCode + ",message=" + message);
            // Sent before any branch is taken, so the app learns the payment ended, with an empty
            // message, ahead of the final result.
            PayCallBackBean start_pay = new PayCallBackBean();
            start_pay.resultCode = resultCode;
            start_pay.statusCode = PayReultStatusCode.NOTIFY_PAY_END_TYPE;
            start_pay.message = "";
            this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallAppBack), start_pay);

            PayCallBackBean payCallBackBean = new PayCallBackBean();
            payCallBackBean.resultCode = resultCode;
            payCallBackBean.statusCode = statusCode;
            payCallBackBean.message = message;
            try
            {
                if (iPolicyBaseScript == null)
                {
                    Debug.Log("IPayCallback iPolicyBaseScript null");
                    return;
                }
                // Result 1 is success: handlePay gets 1, then the app gets the SDK's own status
                // and message.
                if (resultCode == 1)
                {
                    //支付成功
                    this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallBack), 1);
                    try
                    {
                        this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallAppBack), payCallBackBean);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("mAppCallback Exception=" + e.Message);
                    }

                }
                else if (resultCode == 2)
                {
                    // A mapped status code is a verification failure the user can retry: the toast
                    // shows the mapped or SDK text, handlePay gets 0, and the app receives no
                    // final result.
                    if (this.iPolicyBaseScript.VERIFY_MAP.Contains(statusCode))
                    {
                        if (String.IsNullOrEmpty(this.iPolicyBaseScript.VERIFY_MAP[statusCode].ToString()))
                        {
                            this.iPolicyBaseScript.toastText(message);
                        }
                        else
                        {
                            this.iPolicyBaseScript.toastText(this.iPolicyBaseScript.VERIFY_MAP[statusCode]);
                        }
                        this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallBack), 0);
                    }
                    else
                    {
                        // An unmapped failure with result 2 becomes 2 for handlePay and is passed
                        // on to the app.
                        this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallBack), 2);
                        try
                        {
                            this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallAppBack), payCallBackBean);
                        }
                        catch (Exception e)
                        {
                            Debug.Log("mAppCallback Exception=" + e.Message);
                        }
                    }
                }
                else
                {
                    // Any other result code becomes 3 for handlePay; for example, resultCode 0 or
                    // 5 both end up here.
                    this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallBack), 3);
                    try
                    {
                        this.iPolicyBaseScript.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallAppBack), payCallBackBean);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("mAppCallback Exception=" + e.Message);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("IPayCallback Exception=" + e.Message);
            }

        }

        /// <summary>
        /// Runs on the captured context and hands the mapped code to the owning script.
        /// </summary>
        public void ThreadCallBack(object state)
        {
            Debug.Log("IPayCallback ThreadCallBack=" + Thread.CurrentThread.ManagedThreadId);
            this.iPolicyBaseScript.handlePay(state);
        }
        /// <summary>
        /// Unwraps a PayCallBackBean and forwards its three fields to the app; an exception from
        /// the app callback is only logged.
        /// </summary>
        public void ThreadCallAppBack(object state)
        {
            try
            {
                PayCallBackBean tansfer = (PayCallBackBean)state;
                this.iPolicyBaseScript.mAppCallback.onResult(tansfer.resultCode, tansfer.statusCode, tansfer.message);
            }
            catch (Exception e)
            {
                Debug.Log("ThreadCallAppBack Exception=" + e.Message);
            }
        }
    }

    /** 生成一个30个字符长度的随机码 */
    public String getRandom30ByUUId()
    {
        // The "N" format yields 32 hex digits with no hyphens, and dropping the last two leaves 30
        // characters. The empty-string return covers any other length.
        String uuidStr = Guid.NewGuid().ToString("N");
        if (uuidStr.Length == 32)
        {
            return uuidStr.Substring(0, uuidStr.Length - 2);
        }
        return "";
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void toastText(object str)
    {
        Debug.Log("PolicyBaseScript toastText str=" + str);
        // Uses Send, not Post, so the toast exists before this call returns.
        mSynchronizationContext.Send(new SendOrPostCallback(toastThreadCallBack), str);
    }
    public void toastThreadCallBack(object state)
    {
        string result = state.ToString();
        // Builds the toast from the ToastCanvas prefab at the parent's pose; mFatherObject must be
        // set by initCache before the first toast.
        GameObject toastBox = Instantiate((GameObject)Resources.Load("Prefab/ToastCanvas"), mFatherObject.transform.position, mFatherObject.transform.rotation);
        if (toastBox == null)
        {
            Debug.Log("Toastbox null");
        }
        // Reparenting and then resetting local position and scale keeps the toast centered in the
        // parent at unit size, whatever the parent's transform.
        toastBox.transform.SetParent(mFatherObject.transform);
        toastBox.transform.localPosition = Vector3.zero;
        toastBox.transform.localScale = Vector3.one;
        toastBox.SetActive(true);
        toastBox.GetComponent<ToastScript>().showToast(result, toastBox);
    }

    /// <summary>
    /// Receives 0 for a retryable verification failure, 1 for success, 2 for other result-2
    /// failures and 3 for any other result; each subclass decides whether the dialog closes.
    /// </summary>
    public abstract void handlePay(object state);
    /// <summary>
    /// Copies the pending payment's parameters into the script's fields; the price, context and
    /// callbacks used elsewhere come only from here.
    /// </summary>
    public abstract void initCache();

    /// <summary>
    /// Android context passed to the SDK's pay call.
    /// </summary>
    public AndroidJavaObject context { get; set; }
}
