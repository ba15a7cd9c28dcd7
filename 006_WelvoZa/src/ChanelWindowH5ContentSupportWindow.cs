/*
 * Shows a web page inside a UniWebView under a title bar, with a share panel that raises the web
 * view's bottom edge while the panel is open. The static Url, Name, Detail and shareImageUrl must
 * be set before the window is shown. Url and Name are used when the web view is created, and all
 * four are passed to ShareManager by each share button. OnWindowShow and OnWindowHide add and
 * remove the same button handlers and share-result observer as a pair, and share outcomes come
 * back through NotificationCenter as a toast.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class ChanelWindowH5ContentSupportWindow : WindowBase
{

    public Text H5Title;


    /// <summary>
    /// Created in OnWindowShow and destroyed in H5CloseFunction; Unity's null check on the
    /// destroyed component makes the next show create a fresh one.
    /// </summary>
    private UniWebView webView;
    public Button H5CloseBtn;
    public Button SharePanelCloseBtn;
    public Button H5ShareBtn;
    public Button H5ShareToWeChatBtn;
    public Button H5ShareToCircleofFriendsBtn;
    public Button H5ShareToWeiBoBtn;
    public Button H5ShareTOQQBtn;
    public Button H5ShareToQQZoomBtn;



    public GameObject H5SharePanel;

    public GameObject WebViewReferenceRectTransform;

    public GameObject TittlePanel;

    public GameObject SharePanel;
    public static string shareImageUrl = "";

    public static string Url = "";

    public static string Detail = "";

    public static string Name = "";

    /// <summary>
    /// Only this close path discards the page; a plain hide keeps the web view, so the loaded page
    /// is reused on the next show.
    /// </summary>
    private void H5CloseFunction()
    {
        if (webView)
        {
            webView.CleanCache();
            Destroy(webView.gameObject);
        }
        H5SharePanel.SetActive(false);
        gameObject.SetActive(false);
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    /// <summary>
    /// Toggles the share panel. Opening sets the web view's bottom offset to 296 so the panel is
    /// not covered, and closing sets it back to -1. The share button and the panel's close button
    /// both use this handler.
    /// </summary>
    private void H5ShareFunction()
    {
        if (H5SharePanel.activeSelf)
        {
            ControWebViewSize(-1);
            H5SharePanel.SetActive(false);
        }
        else
        {
            ControWebViewSize(296);
            H5SharePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Each share handler first calls H5ShareFunction, which closes the open panel and restores the
    /// web view size. It then passes the static page data, with false, to the matching ShareManager
    /// method.
    /// </summary>
    private void H5ShareToWeChatFunction()
    {
        H5ShareFunction();
        SingletonSuperMono<ShareManager>.Instance.OnWechatFavouriteShare(Name, Detail, Url, false, shareImageUrl);
    }

    private void H5ShareToCircleofFriendsFunction()
    {
        H5ShareFunction();
        SingletonSuperMono<ShareManager>.Instance.OnWechatMomentShare(Name, Detail, Url, false, shareImageUrl);
    }

    private void H5ShareToWeiBoFunction()
    {
        H5ShareFunction();
        SingletonSuperMono<ShareManager>.Instance.OnSinaShare(Name, Detail, Url, false, shareImageUrl);
    }

    private void H5ShareTOQQFunction()
    {
        H5ShareFunction();
        SingletonSuperMono<ShareManager>.Instance.OnQQShare(Name, Detail, Url, false, shareImageUrl);
    }

    private void H5ShareToQQZoomFunction()
    {
        H5ShareFunction();
        SingletonSuperMono<ShareManager>.Instance.OnQQZoneShare(Name, Detail, Url, false, shareImageUrl);
    }


    protected override void OnWindowShow()
    {
        gameObject.SetActive(true);
        AdaptiveAndroidSharePanelPosition();
        H5CloseBtn.onClick.AddListener(H5CloseFunction);
        SharePanelCloseBtn.onClick.AddListener(H5ShareFunction);
        H5ShareBtn.onClick.AddListener(H5ShareFunction);
        H5ShareToWeChatBtn.onClick.AddListener(H5ShareToWeChatFunction);
        H5ShareToCircleofFriendsBtn.onClick.AddListener(H5ShareToCircleofFriendsFunction);
        H5ShareToWeiBoBtn.onClick.AddListener(H5ShareToWeiBoFunction);
        H5ShareTOQQBtn.onClick.AddListener(H5ShareTOQQFunction);
        H5ShareToQQZoomBtn.onClick.AddListener(H5ShareToQQZoomFunction);
        // Loading, titling and sizing happen only when no web view exists, so a new Url takes
        // effect only after the window was closed through H5CloseFunction.
        if (!webView)
        {
            var go = new GameObject("webviewObj");
            webView = go.AddComponent<UniWebView>();
            webView.Load(Url);
            H5Title.text = Name;
            webView.Show();
            ControWebViewSize(-1);
        }
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("share_callback_result", OnShareCallback);
    }

    private void AdaptiveAndroidSharePanelPosition()
    {
        // Fixed heights of 298 and 210 and a title y of 210; an x of 0 in sizeDelta keeps each
        // width equal to its anchor span.
        H5SharePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 298);
        TittlePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 210);
        SharePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 210);
    }

    protected override void OnWindowHide()
    {
        H5CloseBtn.onClick.RemoveListener(H5CloseFunction);
        SharePanelCloseBtn.onClick.RemoveListener(H5ShareFunction);
        H5ShareBtn.onClick.RemoveListener(H5ShareFunction);
        H5ShareToWeChatBtn.onClick.RemoveListener(H5ShareToWeChatFunction);
        H5ShareToCircleofFriendsBtn.onClick.RemoveListener(H5ShareToCircleofFriendsFunction);
        H5ShareToWeiBoBtn.onClick.RemoveListener(H5ShareToWeiBoFunction);
        H5ShareTOQQBtn.onClick.RemoveListener(H5ShareTOQQFunction);
        H5ShareToQQZoomBtn.onClick.RemoveListener(H5ShareToQQZoomFunction);
        H5SharePanel.SetActive(false);

        SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("share_callback_result", OnShareCallback);
    }


    /// <summary>
    /// Moves the reference rect's bottom offset to Buttom while keeping its left offset, makes it
    /// the web view's reference and calls UpdateFrame so the native view follows. Does nothing
    /// before the web view exists.
    /// </summary>
    private void ControWebViewSize(int Buttom)
    {
        if (webView)
        {
            var webViewRectTransform = WebViewReferenceRectTransform.GetComponent<RectTransform>();
            webViewRectTransform.offsetMin = new Vector2(WebViewReferenceRectTransform.GetComponent<RectTransform>().offsetMin.x, Buttom);
            webView.ReferenceRectTransform = WebViewReferenceRectTransform.GetComponent<RectTransform>();
            webView.UpdateFrame();
        }
    }

    /// <summary>
    /// isSuccess "1" shows a success toast and "0" a failure toast. "-1" formats localized text key
    /// "5" with the localized platform name as both arguments. Any other value shows nothing.
    /// </summary>
    private void OnShareCallback(AbstractNotificationMessage message)
    {
        if (message.messageName == "share_callback_result")
        {
            var shareResultMessage = message as ShareCallbackMessage;
            var isSuccess = shareResultMessage.isSuccess;
            var platformType = shareResultMessage.platformType;
            Debug.Log("zz H5 shareResult platformType"+isSuccess +" ==platformType" + platformType);
            if (isSuccess.Equals("1"))
            {
                MGVRRouter.ShowToast("分享成功", 3);
            }
            else if (isSuccess.Equals("0"))
            {
                MGVRRouter.ShowToast("分享失败", 3);
            }
            else if (isSuccess.Equals("-1"))
            {
                MGVRRouter.ShowToast(string.Format(LocalizationTextManager.GetInstance().Get("5"), LocalizationTextManager.GetInstance().Get(platformType), LocalizationTextManager.GetInstance().Get(platformType)), 3);
            }
        }
    }

    public override void OnWindowResume()
    {
    }

    public override void OnWindowDestory()
    {
        Destroy(gameObject);

    }

}
