/*
 * Shares content to outside platforms through MGVRRouter. Each public On…Share method only fixes a
 * share type code from "0" to "4" and starts the Share coroutine. That coroutine fills a sharedara
 * record and sends it as JSON. With islocal set, it captures the screen through the scene object
 * named "Camera" and sends the PNG bytes with the JSON. If no bytes result, it falls back to the
 * image URL; without islocal it sends the image URL directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using IxvoRa.Class;
using IxvoRa;
using LitJson;

public class ShareManager : SingletonSuperMono<ShareManager>
{
    public int PlayerStatuBeforeSharing = -1;
    public void OnWechatFavouriteShare(string title, string text, string videourl,
        bool islocal, string imageurl)
    {
        StartCoroutine(Share("0", title, text, videourl,islocal, imageurl));
    }

    public void OnWechatMomentShare(string title, string text, string videourl,
        bool islocal, string imageurl)
    {
        StartCoroutine(Share("1", title, text, videourl, islocal, imageurl));
    }

    public void OnQQShare(string title, string text, string videourl,
        bool islocal, string imageurl)
    {
        StartCoroutine(Share("2", title, text, videourl, islocal, imageurl));
    }

    public void OnQQZoneShare(string title, string text, string videourl,
        bool islocal, string imageurl)
    {
        StartCoroutine(Share("3", title, text, videourl, islocal, imageurl));
    }

    public void OnSinaShare(string title, string text, string videourl,
        bool islocal, string imageurl)
    {
        StartCoroutine(Share("4", title, text, videourl, islocal, imageurl));
    }

    IEnumerator Share(string _sharetype, string _sharetitle, string _sharedescprition,
        string _shareUrl, bool islocal, string imageurl)
    {
        sharedara data = new sharedara();
        data.shareType = _sharetype;
        data.shareTitle = _sharetitle;

        if (_sharetype == "4")
        {
            // Type "4" always sends a single space as the description, dropping the one passed in.
            data.shareDescprition = " ";
        }
        else
        {
            data.shareDescprition = _sharedescprition;
        }
        data.shareUrl = _shareUrl;
        //图片微博分享
        if (islocal)
        {
            // Lets the current frame finish rendering before the capture.
            yield return new WaitForEndOfFrame();
            Camera mCamera = GameObject.Find("Camera").GetComponent<Camera>();
            if (mCamera)
            {
                LorroLin.MGPLogger.LogInfo("zz come in set image byte");
                Rect mRect = new Rect(0, 0, Screen.width, Screen.height);
                SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new PausePlayerBeforShareMessage());//分享前只暂停视频  
                // Filled with imageurl only on the fallback path below.
                data.shareImgUrl = ""; //20200615 ios 截图分享图片验证不通过需要shareImgUrl 为空 
                byte[] imagebyte = GetimageByte(mCamera, mRect, _sharetitle);
                string dataStr = JsonUtility.ToJson(data);

                //20200615 微博分享要求截图空间是正比的控制H5段缩放
                if (imagebyte != null && imagebyte.Length > 0  && !string.IsNullOrEmpty(dataStr))
                {
                    MGVRRouter.ShareToPlatformWithBytes(dataStr, imagebyte, imagebyte.Length);
                }
                else
                {
                    data.shareImgUrl = imageurl;
                    string dataStr2= JsonUtility.ToJson(data);
                    if (!string.IsNullOrEmpty(dataStr2))
                    {
                        MGVRRouter.ShareToPlatform(dataStr2);
                    }
                }
            }
        }
        else  //图文分享
        {
            data.shareImgUrl = imageurl;
            if (!string.IsNullOrEmpty(JsonUtility.ToJson(data)))
            {
                MGVRRouter.ShareToPlatform(JsonUtility.ToJson(data));
            }
        }
    }
   
    /// <summary>
    /// 分享链接复制
    /// </summary>
    /// <param name="texturl"></param>
    public void OnLinkShare(string texturl)
    {
        // Only copies the text through ClipboardHelper; nothing is sent to MGVRRouter.
        ClipboardHelper.copy(texturl);
    }

    private byte[] GetimageByte(Camera mCamera, Rect mRect, string filename)
    {
        // Screen-sized render target with a 16-bit depth buffer.
        RenderTexture rt = new RenderTexture((int)mRect.width, (int)mRect.height, 16);
        mCamera.targetTexture = rt;
        mCamera.Render();
        // ReadPixels copies from RenderTexture.active, so the target is made active first.
        RenderTexture.active = rt;
        // 将图片信息读出来保存到Texture2D中  
        Texture2D t2d = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB565, false);
        // RGB565 has no alpha channel, so the PNG is fully opaque.
        t2d.ReadPixels(mRect, 0, 0);
        t2d.Apply();
        // 相机的渲染目标设回为空  
        mCamera.targetTexture = null;
        // Clearing both returns the camera to rendering to the screen.
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        // 获取图片字节得到字节数组 
        byte[] bytes = t2d.EncodeToPNG();
        return bytes;
    }

    /// <summary>
    /// 分享的数据
    /// </summary>
    class sharedara
    {
        /// <summary>
        /// JsonUtility writes public fields under their names, so renaming a field changes the JSON
        /// keys sent out.
        /// </summary>
        public string shareType;
        public string shareTitle;
        public string shareDescprition;
        public string shareUrl; //链接分享不传图片，但传URL
        public string shareImgUrl; //分享给微信朋友圈或者qq控件不传链接传图片
    }
}
