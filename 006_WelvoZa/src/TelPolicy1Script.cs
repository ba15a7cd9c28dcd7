/*
 * Drives a payment dialog that needs no verification code. It shows the price and phone number,
 * and on submit calls the SDK's pay with an empty VerifyInfo and an IPayCallback tied to this
 * script. Cancel closes the dialog and reports a cancellation, while SDK results come back through
 * handlePay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using sunshine;

public class TelPolicy1Script : PolicyBaseScript
{
    public Button cancelBt;
    public Button submitBt;
    public Text priceText;
    public Text phoneText;
    public string mPrice { get; set; }
    public string mTel { get; set; }
    public string mCpparam { get; set; }
    public string mReservedParam { get; set; }

    public Sprite imageUp;
    public Sprite imageDown;

    void Start()
    {
        // initCache must have filled mPrice first; any parse or Java failure is only logged and
        // leaves the labels unchanged.
        Debug.Log("TelPolicy1Script Start");
        try
        {
            //获取手机号码
            AndroidJavaClass javaClass = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            mTel = javaClass.CallStatic<string>("getPolicyTel");
            //计算费率
            float price = Convert.ToSingle(mPrice);
            // The stored price is divided by 100 for display, so "150" shows as 1.5.
            price = price / 100;
            priceText.text = "支付金额：" + price.ToString() + "元";
            phoneText.text = "支付号码：" + mTel;
        }
        catch (Exception e)
        {
            Debug.Log("TelPolicy1Script Start Exception=" + e.Message);
        }
    }

    void Update()
    {

    }

    public void onCancelUP()
    {
        cancelBt.image.overrideSprite = imageUp;
        // On cancel the dialog is destroyed before the app hears result 3 with status CT0004, so
        // an exception in the app callback cannot keep it open.
        Destroy(SunshineSDK.Messagebox);
        try
        {
            mAppCallback.onResult(3, "CT0004", "");
        }
        catch (Exception e)
        {
            Debug.Log("mAppCallback Exception=" + e.Message);
        }
    }
    /// <summary>
    /// The buttons swap sprites on press and release: down sets imageDown, up sets imageUp.
    /// </summary>
    public void onCancelDown()
    {
        Debug.Log("TelPolicy1Script onCancelDown");
        cancelBt.image.overrideSprite = imageDown;
    }

    public void onSubmitDown()
    {
        submitBt.image.overrideSprite = imageDown;
    }

    public void onSubmitUp()
    {
        try
        {
            submitBt.image.overrideSprite = imageUp;
            //实例化VerifyInfo
            AndroidJavaObject verifyInfo = new AndroidJavaObject("com.migu.sdk.api.VerifyInfo");

            //调用计费接口
            IPayCallback callback = new IPayCallback();
            callback.iPolicyBaseScript = this;
            try
            {
                // The start notification reaches the app before pay is called, so it precedes any
                // result from IPayCallback.
                this.mAppCallback.onResult(0, PayReultStatusCode.NOTIFY_PAY_START_TYPE, "");
            }
            catch (Exception e)
            {
                Debug.Log("mAppCallback Exception=" + e.Message);
            }

            AndroidJavaClass javaClass = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            // Passes the literal "1", where the picture-code dialog passes "2", together with a
            // VerifyInfo that has no fields set.
            javaClass.CallStatic("pay", context, false, mTel, "1", verifyInfo, mCpparam, mReservedParam, callback);
        }
        catch (Exception e)
        {
            Debug.Log("TelPolicy1Script onSubmitUp Exception=" + e.Message);
        }
    }

    public override void handlePay(object state)
    {
        // Only 2 and 3 close the dialog; 1 (success) and 0 (retryable verification failure) leave
        // it open.
        int result = (int)state;
        if (result != 0 && result != 1)
        {
            Destroy(SunshineSDK.Messagebox);
        }
    }

    /// <summary>
    /// Copies the pending payment from the SDK singleton; toasts need mFatherObject.
    /// </summary>
    public override void initCache()
    {
        this.mPrice = SunshineSDK.SDK.payPrice;
        this.mCpparam = SunshineSDK.SDK.payCpparam;
        this.mReservedParam = SunshineSDK.SDK.payReservedParam;
        this.context = SunshineSDK.SDK.payContext;
        this.mAppCallback = SunshineSDK.SDK.payAppCallback;
        this.mFatherObject = SunshineSDK.FatherObject;
    }
}
