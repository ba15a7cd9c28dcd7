/*
 * Drives a payment dialog protected by a picture verification code. On Start it shows the price
 * and phone number and asks the SDK for a picture using two fresh 30-character sequence numbers.
 * The IPicCallBack reply stores a picture token and, through the captured context, starts a
 * coroutine that downloads the image into picImage. Submit sends the sequence numbers, the token
 * and the typed code in a VerifyInfo to pay, and handlePay requests a new picture after a
 * retryable failure. IPicCallBack reaches the dialog only through a static instance, so only the
 * most recently started dialog receives picture results.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using sunshine;

public class TelPolicy2Script : PolicyBaseScript
{
    /// <summary>
    /// Set in Start and read by IPicCallBack, which holds no reference of its own; a newer dialog
    /// replaces it.
    /// </summary>
    public static TelPolicy2Script mPolicy2ScriptInstance;

    public string mPrice { get; set; }
    public string mTel { get; set; }
    public string mCpparam { get; set; }
    public string mReservedParam { get; set; }
    /// <summary>
    /// Holds the same payContext as context; queryPicCode uses this field, while pay uses context.
    /// </summary>
    public AndroidJavaObject mContext;

    public Image picImage;
    public Text priceText;
    public Text phoneText;
    public Button cancelBt;
    public Button submitBt;

    public Sprite imageUp;
    public Sprite imageDown;

    /// <summary>
    /// Both are regenerated on each picture request and sent back with the typed code, so a submit
    /// pairs with the latest picture.
    /// </summary>
    private String mSDKSeq;
    private String mFeeRequestSeq;
    private const String PICTURE_PIXEL = "2";
    /// <summary>
    /// Token taken from the message field of a successful picture reply; it is cleared to empty on
    /// failure.
    /// </summary>
    private string picToken;

    public InputField checkCodeInputField;

    void Start()
    {
        Debug.Log("TelPolicy2Script Start");
        try
        {
            // Assigned before the Java calls so the picture callback can find this script.
            mPolicy2ScriptInstance = this;
            //获取手机号码
            AndroidJavaClass javaClass = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            mTel = javaClass.CallStatic<string>("getPolicyTel");
            //计算费率
            float price = Convert.ToSingle(mPrice);
            price = price / 100;
            priceText.text = "支付金额：" + price.ToString() + "元";
            phoneText.text = "支付号码：" + mTel;
            //触发请求图形验证码
            onRequestPic();
        }
        catch (Exception e)
        {
            Debug.Log("TelPolicy2Script Start Exception=" + e.Message);
        }
    }

    void Update()
    {

    }
    public void onCancelUP()
    {
        cancelBt.image.overrideSprite = imageUp;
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
        Debug.Log("TelPolicy2Script onCancelDown");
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
            //实例化VerifyInfo，并设置信息
            AndroidJavaObject verifyInfo = new AndroidJavaObject("com.migu.sdk.api.VerifyInfo");
            verifyInfo.Call("setSdkSeq", mSDKSeq);
            verifyInfo.Call("setFeeRequestSeq", mFeeRequestSeq);
            verifyInfo.Call("setPicToken", picToken);
            Debug.Log("TelPolicy2Script onSubmitUp picCodeInput=" + checkCodeInputField.text);
            // An empty code stops the submit with a toast, with no start notification and no pay
            // call.
            if ("".Equals(checkCodeInputField.text) || checkCodeInputField.text == null)
            {
                toastText("请输入正确的图形验证码");
                return;
            }
            else
            {
                verifyInfo.Call("setPicCode", checkCodeInputField.text);
            }

            //调用计费接口
            IPayCallback callback = new IPayCallback();
            callback.iPolicyBaseScript = this;
            try
            {
                this.mAppCallback.onResult(0, PayReultStatusCode.NOTIFY_PAY_START_TYPE, "");
            }
            catch (Exception e)
            {
                Debug.Log("mAppCallback Exception=" + e.Message);
            }

            AndroidJavaClass javaClass = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            // Passes "2" here, where the plain dialog passes "1"; the result comes back through
            // handlePay as in the base class.
            javaClass.CallStatic("pay", context, false, mTel, "2", verifyInfo, mCpparam, mReservedParam, callback);
        }
        catch (Exception e)
        {
            Debug.Log("onSubmitUp Exception=" + e.Message);
        }
    }
    public void onRequestPic()
    {
        Debug.Log("TelPolicy2Script onRequestPic");
        try
        {
            // Fresh sequence numbers per request, so the values tied to an old picture are not
            // reused after a retry.
            mSDKSeq = getRandom30ByUUId();
            mFeeRequestSeq = getRandom30ByUUId();
            IPicCallBack callback = new IPicCallBack();
            //向咪咕SDK请求图形验证码
            AndroidJavaClass javaClass = new AndroidJavaClass("com.migu.sdk.api.MiguSdk");
            javaClass.CallStatic("queryPicCode", mContext, PICTURE_PIXEL, mSDKSeq, mFeeRequestSeq, callback);
        }
        catch (Exception e)
        {
            Debug.Log("TelPolicy2Script onRequestPic Exception=" + e.Message);
        }
    }

    public void getPic(string url)
    {
        // The coroutine is started from the main thread, which is why IPicCallBack reaches this
        // method through Send.
        StartCoroutine(DownSprite(url));
    }

    IEnumerator DownSprite(string url)
    {
        Debug.Log("DownSprite url=" + url);
        UnityEngine.Networking.UnityWebRequest wr = new UnityEngine.Networking.UnityWebRequest(url);
        UnityEngine.Networking.DownloadHandlerTexture texDl = new UnityEngine.Networking.DownloadHandlerTexture(true);
        wr.downloadHandler = texDl;
        // Once the yield returns, the request has finished; only isNetworkError is tested before
        // the texture is read.
        yield return wr.SendWebRequest();
        int width = 120;
        int height = 40;
        if (!wr.isNetworkError)
        {
            Texture2D texture = new Texture2D(width, height);
            texture = texDl.texture;
            Debug.Log("DownSprite url width=" + texture.width + ",height=" + texture.height);
            // The sprite covers the whole downloaded texture with a centered pivot, whatever its
            // actual size.
            Sprite sp = UnityEngine.Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            picImage.sprite = sp;
        }
    }
    public override void handlePay(object state)
    {
        int result = (int)state;
        // 0 marks a mapped verification failure, so a new picture and new sequence numbers are
        // fetched while the dialog stays open; 1 also keeps it open, while 2 and 3 close it.
        if (result == 0)
        {
            onRequestPic();
        }
        else if (result != 1)
        {
            Destroy(SunshineSDK.Messagebox);
        }
    }

    public override void initCache()
    {
        this.mPrice = SunshineSDK.SDK.payPrice;
        this.mCpparam = SunshineSDK.SDK.payCpparam;
        this.mReservedParam = SunshineSDK.SDK.payReservedParam;
        this.context = SunshineSDK.SDK.payContext;
        this.mAppCallback = SunshineSDK.SDK.payAppCallback;
        this.mContext = SunshineSDK.SDK.payContext;
        this.mFatherObject = SunshineSDK.FatherObject;
    }

    /// <summary>
    /// Java proxy for the picture-code callback; it reaches the dialog through
    /// mPolicy2ScriptInstance.
    /// </summary>
    public class IPicCallBack : AndroidJavaProxy
    {
        internal IPicCallBack() : base(new AndroidJavaClass("com.migu.sdk.api.CallBack$IPicCallBack")) { }

        public void onResult(int resultCode, string statusCode, string message, string picUrl)
        {
            Debug.Log("IPicCallBack resultCode=" + resultCode + ",statusCode=" + statusCode + ",message=" + message + ",picUrl=" + picUrl);
            try
            {
                // On success the message carries the picture token and picUrl the image address,
                // which is downloaded on the captured context.
                if (1 == resultCode)
                {
                    TelPolicy2Script.mPolicy2ScriptInstance.picToken = message;
                    TelPolicy2Script.mPolicy2ScriptInstance.mSynchronizationContext.Send(new SendOrPostCallback(ThreadCallBack), picUrl);
                }
                else
                {
                    // On failure the token is cleared, so a later submit sends an empty one, and a
                    // toast asks the user to fetch the picture again.
                    TelPolicy2Script.mPolicy2ScriptInstance.picToken = "";
                    TelPolicy2Script.mPolicy2ScriptInstance.toastText("获取图验失败，请重新获取");
                }
            }
            catch (Exception e)
            {
                Debug.Log("IPicCallBack Exception=" + e.Message);
            }
        }

        /// <summary>
        /// Runs on the captured context; state is the picture URL.
        /// </summary>
        public void ThreadCallBack(object state)
        {
            Debug.Log("IPicCallBack ThreadCallBack=" + System.Threading.Thread.CurrentThread.ManagedThreadId);
            TelPolicy2Script.mPolicy2ScriptInstance.getPic((string)state);
        }
    }
}
