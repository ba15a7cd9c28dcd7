/*
 * Runs the about page. It refreshes a version label from Application.version on every enable,
 * opens the service agreement and privacy pages in the router's web view with fixed URLs and
 * titles, opens the permission page, and steps back through WindowManager.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class AboutWindow : WindowBase
{
    private const string agreementURL = "https://passport.example/portal/appprotocol?sourceid=YOUR_SOURCE_ID";
    private const string privacyURL = "https://passport.example/portal/privacy/appprotocol?sourceid=YOUR_SOURCE_ID";

    public Button agreementBtn;
    public Button privacyBtn;
    public Button permissionBtn;
    public Button backBtn;
    public Text editionText;

    /// <summary>
    /// OnEnable runs on every activation, so the label follows Application.version without relying
    /// on the window show hooks.
    /// </summary>
    private void OnEnable()
    {
        editionText.text = "移动云VR V" + Application.version;
    }
    private void Start()
    {
        agreementBtn.onClick.AddListener(OnClickAgreementButton);
        privacyBtn.onClick.AddListener(OnClickPrivacyButton);
        permissionBtn.onClick.AddListener(OnClickPermissionButton);
        backBtn.onClick.AddListener(OnClickBackButton);
    }

    private void OnClickAgreementButton()
    {
        MGVRRouter.PushToWebView(agreementURL, "咪咕用户服务协议");
    }

    private void OnClickPrivacyButton()
    {
        MGVRRouter.PushToWebView(privacyURL, "咪咕隐私权政策");
    }

    private void OnClickPermissionButton()
    {
        Singleton<WindowManager>.Instance.ShowPage(PageID.PermissionWindow);
    }

    private void OnClickBackButton()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }
    protected override void OnWindowShow()
    {
      
    }
    protected override void OnWindowHide()
    {
    }

    public override void OnWindowResume()
    {
    }
    /// <summary>
    /// Teardown only destroys this window's own game object, because the other window hooks have
    /// nothing to undo.
    /// </summary>
    public override void OnWindowDestory()
    {
        Destroy(this.gameObject);
    }
}
