/*
 * Abstract base for a video player's on-screen controls. It declares the hint, screen-type,
 * idle-image, loading, lock and barrage operations that each concrete UI manager must supply, and
 * holds the current screen type, state machine and page. Play and pause clicks are forwarded to
 * CurrentPage, so they do nothing until a page is assigned. Init and Release form a pair: Init
 * enables the component and subscribes to the Wi-Fi change notification, and Release disables it
 * and unsubscribes. Overrides should call the base versions to keep that subscription balanced.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;

public abstract class AbstractUIManager : MonoBehaviour
{

    public ScreenType CurrentType;

    public VideoUIStateMachine UIStateMachine;

    public IVideoPlayPage CurrentPage;

    public abstract void HideCurrentHint();

    public abstract void ShowPayHint(string hintstr, UnityAction payAction);

    public abstract void ShowTryTimePayHint(int tryTime, string priceStr, UnityAction payAction);

    public abstract void ShowVipHint(UnityAction vipAction);

    public abstract void ShowTryTimeVipHint(int tryTime, UnityAction vipAction);

    public abstract void ShowDirectionIcon(bool isShow);

    public abstract void ChangeScreenType(ScreenType screenType);

    public abstract void RefreshVideoContent(VideoDetailModel videoContent);

    public abstract void RefreshVideoUrlInfo(VideoPlayUrlModel VideoUrlInfo);

    public abstract void RefreshUIState();


    //待机画面
    public abstract void ShowIdleImage();

    public abstract void HideIdleImage();


    //播放按钮
    public abstract void ShowPauseButton();

    public abstract void ShowLoading(bool isShow);


    //UI显示
    public abstract void Show();

    public abstract void Hide();

    public abstract void LockControl(bool isLock);

    public abstract void BarrageOnClick();

    public abstract void BarrageOffClick();

    public abstract void BarrageSwitch(bool on);


    /// <summary>
    /// Nothing in this class sets or reads this flag, so subclasses decide when it becomes true.
    /// </summary>
    public bool IsInited { get; set; }


    public virtual void Init()
    {
        enabled = true;

        SingletonSuperMono<NotificationCenter>.Instance?.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
    }


    public virtual void Release()
    {
        enabled = false;
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
    }

    public virtual void PauseOnStop() { }
    /// <summary>
    /// 4k,2k切换码率提示
    /// </summary>
    /// <param name="rate"></param>
    public virtual void ShowRateHint(string rate)
    {
        // Shows a five-second hint with the given rate name placed inside a rich-text color tag,
        // so only that name is highlighted.
        HintManager.INSTANCE.ShowNormalHint(string.Format("正在为您切换至<color=#22AAF7>{0}</color>,请稍后...", rate), 5f);
    }

    public virtual void OnPlayButtonClick()
    {
        CurrentPage?.OnPlayButtonClick();
    }

    public virtual void OnPauseButtonClick()
    {
        CurrentPage?.OnPauseButtonClick();
    }

    public virtual void ClearVideoTime()
    {
    }

    //广告倒计时
    public virtual void ShowCountdownView(PendantProgramModel data, Action<PendantProgramModel> onFinish)
    {

    }

    public virtual void ShowCountdownViewWithVideo(PendantProgramModel data, Action<PendantProgramModel> onFinish)
    {

    }



    /// <summary>
    /// Registered in Init under the same message name it checks here. A Wi-Fi value of 0 opens a
    /// single-button dialog; any other value is ignored.
    /// </summary>
    private void ChangeWifiState(AbstractNotificationMessage handler)
    {
        string name = handler.messageName;
        if (name == "Changed_state_wifi_PBRequest")
        {
            WiFiChangedMessage wifimsg = handler as WiFiChangedMessage;
            if (wifimsg.value == 0)
            {
                SingletonSuperMono<DialogManager>.Instance.ShowDialogSingle("网络链接异常，请检查网络设置", null, "确定");
            }
        }
    }



    /// <summary>
    /// Maps the share result string to a two-second toast. "1" shows fixed success text, "0" shows
    /// a localized text, and "-1" fills a localized format with the localized platform name passed
    /// twice. Any other value shows nothing.
    /// </summary>
    public void ShowShareHint(string issuccess, string platformType)
    {
        if (issuccess.Equals("1"))
        {
            Toast.Instance.ShowToast("分享成功", 2f);
        }
        else if (issuccess.Equals("0"))
        {
            Toast.Instance.ShowToast(LocalizationTextManager.GetInstance().Get("6"), 2f);
        }
        else if (issuccess.Equals("-1"))
        {
            Toast.Instance.ShowToast(string.Format(LocalizationTextManager.GetInstance().Get("5"), LocalizationTextManager.GetInstance().Get(platformType), LocalizationTextManager.GetInstance().Get(platformType)), 2f);
        }
    }


}
