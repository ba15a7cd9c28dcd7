/*
 * Shows the trial-ended message for a VIP or ticket trial and reports button clicks with the login
 * state given at Init.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class VipNotification : MonoBehaviour
{
    public Action<bool> OnButtonClick;
    public Button vipNotificationBtn;
    public Text notificationText;
    bool isLogin;

    public void Init(TrialType trialType,bool isLogin,Action<bool> clickCallback)
    {
        this.isLogin = isLogin;
        OnButtonClick = clickCallback;
        // The listener is added without removing any first, and Release removes it, so each Init
        // should be paired with a Release.
        vipNotificationBtn.onClick.AddListener(OnButtonClickEvent);

        switch (trialType)
        {
            case TrialType.vip:
                // Logged-in users get a membership message; others are told that members watch
                // free or can use a ticket, and are asked to log in. Other trial types leave the
                // text unchanged.
                notificationText.text = isLogin
                                        ? "试看结束，观看完整版请至星河影音客户端开通VIP会员后重新观看"
                                        : "试看结束，会员免费看或非会员用券看\n已是会员或已购买,请登录";
                break;
            case TrialType.ticket:
                notificationText.text = "试看结束，观看完整版需购买通看券";
                break;
        }
    }

    public void Release()
    {
        vipNotificationBtn.onClick.RemoveListener(OnButtonClickEvent);
    }

    void OnButtonClickEvent()
    {
        OnButtonClick?.Invoke(isLogin);
    }
}
