/*
 * Shows a web page inside a window. Show reads the title and URL from the window param, creates a
 * UniWebView once as a child laid over webViewRect, loads the URL and shows the view. Window hide,
 * resume and destroy hide, re-show or clean up that view. The back key first goes back in the page
 * history, and the back button returns to the previous window.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网页页面: 显示 param 中 "title" 与 "url" 指定的网页。页面还在时，换了 param 再调用 Show 即可换页
/// </summary>
public class WebViewWindow : WindowBase
{
    public const string TITLE_KEY = "title";
    public const string URL_KEY = "url";

    public Text titleText;
    public Button backBtn;
    /// <summary>
    /// 网页显示的区域
    /// </summary>
    public RectTransform webViewRect;

    private UniWebView webView;

    private void Awake()
    {
        if (backBtn != null)
        {
            backBtn.onClick.AddListener(OnBackButtonClick);
        }
    }

    /// <summary>
    /// 按 param 显示标题并加载网页
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        string title = param?.Get<string>(TITLE_KEY);
        string url = param?.Get<string>(URL_KEY);
        if (titleText != null)
        {
            titleText.text = title ?? string.Empty;
        }

        // Created only on the first Show; later calls reuse the view, and that is how a new param
        // changes the page.
        if (webView == null)
        {
            webView = new GameObject("UniWebView").AddComponent<UniWebView>();
            webView.transform.SetParent(transform, false);
            // With no webViewRect set, the view covers the window's own RectTransform.
            webView.ReferenceRectTransform = webViewRect != null ? webViewRect : GetComponent<RectTransform>();
        }

        // An empty or missing URL keeps the page that is already loaded.
        if (!string.IsNullOrEmpty(url))
        {
            webView.Load(url);
        }
        webView.Show();
    }

    protected override void OnWindowShow()
    {
        Show();
    }

    protected override void OnWindowHide()
    {
        if (webView != null)
        {
            webView.Hide();
        }
    }

    public override void OnWindowResume()
    {
        if (webView != null)
        {
            webView.Show();
        }
    }

    public override void OnWindowDestory()
    {
        if (webView != null)
        {
            webView.CleanCache();
            Destroy(webView.gameObject);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// 网页能后退时先后退
    /// </summary>
    public override bool OnBackPressed()
    {
        if (webView != null && webView.CanGoBack)
        {
            webView.GoBack();
            // True tells the caller that the back press was used; false leaves it to the caller.
            return true;
        }
        return false;
    }

    private void OnBackButtonClick()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }

    private void OnDestroy()
    {
        if (backBtn != null)
        {
            backBtn.onClick.RemoveListener(OnBackButtonClick);
        }
    }
}
