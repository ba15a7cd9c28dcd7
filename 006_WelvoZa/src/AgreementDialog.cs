/*
 * Shows the user-agreement consent dialog. Its buttons open the two protocol pages in a shared web
 * view. Agreeing or disagreeing hides the dialog, posts the choice through NotificationCenter and
 * records the day of the answer in PlayerPrefs.
 */
using IxvoRa.Class;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AgreementDialog : DialogBase
{
    public Button AgreeButton, DisagreeButton;
    public Button UserProtocolButton, PrivacyProtocolButton;
    public WebView webView;
    private const string agreementURL = "https://passport.example/portal/appprotocol?sourceid=203033";
    private const string privacyURL = "https://passport.example/portal/privacy/appprotocol?sourceid=203033";
    private const string AGREEMENT_VERSION_KEY = "AGREEMENT_VERSION_KEY";

    /// <summary>
    /// Adds the four click listeners. DialogManager calls this on each ShowAgreementDialog, while
    /// InitDialog and ReleaseDialog are left empty.
    /// </summary>
    public void Init()
    {
        UserProtocolButton.onClick.AddListener(ShowLormeroUserProtocol);
        PrivacyProtocolButton.onClick.AddListener(ShowLormeroPrivacyProtocol);
        AgreeButton.onClick.AddListener(AgreeButtonClick);
        DisagreeButton.onClick.AddListener(DisagreeButtonClick);
    }

    public override void InitDialog()
    {
    }

    public override void ReleaseDialog()
    {
    }

    protected override void OnDialogShow()
    {
        // Five seconds after the dialog shows, PauseVideo posts a callback message with the flags
        // false and true.
        Invoke("PauseVideo", 5f);
    }

    protected override void OnDialogHide()
    {
    }

    private void PauseVideo()
    {
        NotificationCenter.Instance.PostNotification(new ShowAgreementCallbackMessage(false, true), PostMessageType.PostImmediately);
    }
    private void AgreeAction(bool isAgreeAction)
    {
        SingletonSuperMono<DialogManager>.Instance.HideDialog();
        NotificationCenter.Instance.PostNotification(new ShowAgreementCallbackMessage(true, isAgreeAction), PostMessageType.PostImmediately);
        // Stores the current local day as an eight-digit yyyyMMdd string, whichever button was
        // pressed.
        string currentTime = System.DateTime.Now.ToString("yyyyMMdd");
        PlayerPrefs.SetString(AGREEMENT_VERSION_KEY, currentTime);
        PlayerPrefs.Save();
    }

    private void AgreeButtonClick()
    {
        AgreeAction(true);
    }

    private void DisagreeButtonClick()
    {
        // When a secondary token is stored, disagreeing first posts a login callback with two
        // empty strings and shows a toast. It then still hides the dialog and records the answer.
        if (PlayerPrefs.HasKey("SECONDARY_TOKEN_KEY"))
        {
            NotificationCenter.Instance.PostNotification(new LoginCallbaclMessage("", ""), PostMessageType.PostImmediately);
            Toast.Instance.ShowToast("账号已退出", 2f);
        }

        AgreeAction(false);
    }

    private void ShowLormeroUserProtocol()
    {
        webView.url = agreementURL;
        webView.titleName = "示例用户服务协议";
        webView.gameObject.SetActive(true);
    }

    private void ShowLormeroPrivacyProtocol()
    {
        webView.url = privacyURL;
        webView.titleName = "示例隐私权政策";
        webView.gameObject.SetActive(true);
    }
}
