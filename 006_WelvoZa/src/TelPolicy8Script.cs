/*
 * Drives a phone-bill payment dialog that needs an SMS verification code. initCache copies the
 * pending order from SunshineSDK into the fields. Start reads the number to charge from the
 * Android SDK and shows it with the price. onRequestSmsCode asks the SDK to send a code and starts
 * a 60-second lockout, and the nested ISmsCallBack stores the returned token through the static
 * instance. onSubmitUp packs the sequence numbers, token and typed code into a verify object and
 * calls the SDK pay method. Cancel closes the message box and reports a result to the app
 * callback, and handlePay closes it for any state other than 0 or 1.
 */
using IxvoRa.Class;
using sunshine;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Log = LorroLin.MGPLogger;


public class TelPolicy8Script : PolicyBaseScript
{ 
    /// <summary>
    /// Set in Start. ISmsCallBack has no reference of its own and writes the token through this
    /// field, so a callback that arrives before Start finds it unset, and its exception is caught
    /// and logged.
    /// </summary>
    public static TelPolicy8Script mPolicy8ScriptInstance;

    public Text priceText;
    public Text phoneText;
    public Button cancelBt;
    public Button submitBt;
    public Button SmsCodeBt;

    /// <summary>
    /// The Down handlers swap in the pressed sprites and the Up handlers restore the released ones.
    /// The SMS button has its own pair.
    /// </summary>
    public Sprite imageUp;
    public Sprite imageDown;
    public Sprite smsCodeBtImageUp;
    public Sprite smsCodeBtImageDown;

    /// <summary>
    /// Both are generated together on each SMS code request and sent again with the payment, so the
    /// payment carries the same pair as the last code request.
    /// </summary>
    private String mSDKSeq;
    private String mFeeRequestSeq;
    /// <summary>
    /// Empty until ISmsCallBack reports success. onSubmitUp refuses to pay while it is empty.
    /// </summary>
    private String smsToken;

    public AndroidJavaObject mContext;
    public string mPolicy;

    public string mPrice { get; set; }
    public string mTel { get; set; }
    public string mCpparam { get; set; }
    public string mReservedParam { get; set; }

    public Text SmsCodeBtText;
    /// <summary>
    /// True from a code request until Timer finishes its 60-second countdown. Repeat requests are
    /// blocked while it is set.
    /// </summary>
    private bool isOnSmsCodeRequest;
    public InputField checkCodeInputField;


    void Start()
    {
        Debug.Log("TelPolicy8Script Start");
        try
        {
            mPolicy8ScriptInstance = this;
            smsToken = "";
            AndroidJavaClass SDK = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            // This number is shown to the user and later passed to pay.
            mTel = SDK.CallStatic<String>("getPolicyTel");

            // mPrice is in hundredths, so "1500" is shown as 15. A non-numeric string throws here,
            // the exception is logged below, and neither text is set.
            float price = Convert.ToSingle(mPrice);
            price = price / 100;
            priceText.text = "支付金额：" + price.ToString() + "元";
            phoneText.text = "支付号码：" + mTel;
        }
        catch (Exception e)
        {
            Debug.Log("TelPolicy8Script Start Exception=" + e.Message);
        }
    }

    void Update()
    {

    }

    public void onCancelUP()
    {
        cancelBt.image.overrideSprite = imageUp;
        // The dialog closes first, then the app receives code 3 with status CT0004. A throwing
        // callback is only logged.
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

    public void onCancelDown()
    {
        Debug.Log("TelPolicy8Script onCancelDown");
        cancelBt.image.overrideSprite = imageDown;
    }

    public void onSubmitDown()
    {
        submitBt.image.overrideSprite = imageDown;
    }

    public void onSmsCodeBtDown()
    {
        SmsCodeBt.image.overrideSprite = smsCodeBtImageDown;
    }

    public void onSmsCodeBtUp()
    {
        SmsCodeBt.image.overrideSprite = smsCodeBtImageUp;
        // Releasing the button both restores the sprite and triggers the request. During the
        // countdown onRequestSmsCode ignores it.
        onRequestSmsCode();
    }


    public void onSubmitUp()
    {
        Debug.Log("TelPolicy8Script onSubmitUp");
        try
        {
            submitBt.image.overrideSprite = imageUp;

            // The verify object is filled before the checks, so an early return simply discards
            // it.
            AndroidJavaObject rVerifyInfo = new AndroidJavaObject("com.migu.sdk.api.VerifyInfo");
            rVerifyInfo.Call("setSdkSeq", mSDKSeq);
            rVerifyInfo.Call("setFeeRequestSeq", mFeeRequestSeq);
            rVerifyInfo.Call("setSmsToken", smsToken);

            Debug.Log("TelPolicy8Script onSubmitUp picCodeInput entered=" + !string.IsNullOrEmpty(checkCodeInputField.text));

            // Each check shows a toast and returns without paying. First a code must have been
            // requested successfully, then the field must not be empty. The typed text is not
            // otherwise validated.
            if ("".Equals(smsToken) || smsToken == null)
            {
                toastText("请先获取短信验证码");
                return;
            }
            if ("".Equals(checkCodeInputField.text) || checkCodeInputField.text == null)
            {
                toastText("请输入正确的短信验证码");
                return;
            }

            rVerifyInfo.Call("setSmsCode", checkCodeInputField.text);

            IPayCallback callback = new IPayCallback();
            callback.iPolicyBaseScript = this;
            try
            {
                // The app is told that payment has started before the SDK call. If that callback
                // throws, payment still goes ahead.
                mAppCallback.onResult(0, PayReultStatusCode.NOTIFY_PAY_START_TYPE, "");
            }
            catch (Exception e)
            {
                Debug.Log("mAppCallback Exception=" + e.Message);
            }
            AndroidJavaClass SDK = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            // The outcome comes back asynchronously through IPayCallback, which holds a reference
            // to this script.
            SDK.CallStatic("pay", context, false, mTel, mPolicy, rVerifyInfo, mCpparam, mReservedParam, callback);
        }
        catch (Exception e)
        {
            Debug.Log("onSubmitUp Exception=" + e.Message);
        }
    }

    public void onRequestSmsCode()
    {
        Debug.Log("TelPolicy8Script onRequestSmsCode");
        try
        {

            // Taps during the countdown return here without contacting the SDK.
            if (isOnSmsCodeRequest)
            {
                return;
            }
            isOnSmsCodeRequest = true;
            // The countdown starts before the SDK call, so even a request that throws keeps the
            // button locked for the full 60 seconds.
            StartCoroutine(Timer());

            // A fresh pair is made on every request, and submitting always uses the pair from the
            // latest request.
            mSDKSeq = getRandom30ByUUId();
            mFeeRequestSeq = getRandom30ByUUId();

            ISmsCallBack callback = new ISmsCallBack();

            AndroidJavaClass SDK = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");

            // The SDK sends the code, and ISmsCallBack later receives the token for it.
            SDK.CallStatic("querySmsCode", mContext, false, "", mSDKSeq, mFeeRequestSeq, callback);
        }
        catch (Exception e)
        {
            Debug.Log("TelPolicy8Script onRequestPic Exception=" + e.Message);
        }
    }


    IEnumerator Timer()
    {
        // The label counts 60, 59 … 1 at one-second steps. After about 60 seconds it resets the
        // label text and clears the flag.
        int timeCount = 60;
        while (timeCount > 0)
        {
            SmsCodeBtText.text = "（" + timeCount + "秒）";
            yield return new WaitForSeconds(1.0f);
            if(timeCount > 0)
                timeCount--;

        }
        isOnSmsCodeRequest = false;
        SmsCodeBtText.text = "获取验证码";


    }

    /// <summary>
    /// Proxy that implements the SDK's Java SMS callback interface. Its onResult reaches the dialog
    /// only through mPolicy8ScriptInstance.
    /// </summary>
    public class ISmsCallBack : AndroidJavaProxy
    {
        internal ISmsCallBack() : base("com.migu.sdk.api.CallBack$ISmsCallBack")
        {
        }

        public void onResult(int resultCode, string statusCode, string message)
        {
            // On success the message carries the token, so it is masked in the log.
            Debug.Log("ISmsCallBack resultCode=" + resultCode + ",statusCode=" + statusCode + ",message=" + (1 == resultCode ? "***" : message));
            try
            {
                // resultCode 1 means success, and the message becomes the token. Any other code
                // clears the token, so a failed re-request also invalidates an earlier one, and
                // the user gets a toast.
                if (1 == resultCode)
                {
                    mPolicy8ScriptInstance.smsToken = message;
                }
                else
                {
                    mPolicy8ScriptInstance.smsToken = "";
                    mPolicy8ScriptInstance.toastText("获取短验失败，请重新获取");
                }
            }
            catch (Exception e)
            {
                Debug.Log("ISmsCallBack Exception=" + e.Message);
            }

        }

    }

    public override void handlePay(object state)
    {
        // state must be a boxed int, otherwise the cast throws here.
        int code = (int)state;
        switch (code)
        {
            case 0:
                break;
            case 1:
                break;
            default:
                // Codes 0 and 1 leave the dialog open. Any other code closes it.
                Destroy(SunshineSDK.Messagebox);
                break;

        }
    }

    public override void initCache()
    {
        // Start and both SDK calls read these fields, so this has to run before them. The pay
        // context is stored twice: in context for pay and in mContext for the SMS request.
        mPrice = SunshineSDK.SDK.payPrice;
        mCpparam = SunshineSDK.SDK.payCpparam;
        mReservedParam = SunshineSDK.SDK.payReservedParam;
        context = SunshineSDK.SDK.payContext;
        mAppCallback = SunshineSDK.SDK.payAppCallback;
        mContext = SunshineSDK.SDK.payContext;
        mFatherObject = SunshineSDK.FatherObject;
        mPolicy = SunshineSDK.SDK.policy;
    }


}
