#define ENABLE_LOGGER
#define ENABLE_LOGGER
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using IxvoRa.Method;
using WelvoZa;
using WelvoZa.NetWork;

/// <summary>
/// 用户信息界面
/// </summary>
public class UserInfoWindow : WindowBase
{
    public Button BackButton;
    public Text NameDescText;
    public Text PhoneDescText;
    public Text SexDescText;
    public Text BirthDescText;
    public GameObject UserInfoContainer;
    public RawImage UserIcon;

    private void Start()
    {
        UserIcon.gameObject.SetActive(false);
        BackButton.onClick.AddListener(OnClickBackButton);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("camera_callback_result", OnCameraCallback);
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);

        SingletonSuperMono<AccountManager>.Instance.OnGetUserInfoCallback += OnGetUserInfoCallback;
        SingletonSuperMono<AccountManager>.Instance.OnUpdateUserInfoCallback += OnUpdateUserInfoCallback;
    }

    private void OnDestroy()
    {
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("camera_callback_result", OnCameraCallback);
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        if (SingletonSuperMono<AccountManager>.Instance?.OnGetUserInfoCallback != null)
        {
            SingletonSuperMono<AccountManager>.Instance.OnGetUserInfoCallback -= OnGetUserInfoCallback;
        }
        if (SingletonSuperMono<AccountManager>.Instance?.OnUpdateUserInfoCallback != null)
        {
            SingletonSuperMono<AccountManager>.Instance.OnUpdateUserInfoCallback -= OnUpdateUserInfoCallback;
        }
        Destroy(this.gameObject);
    }
    protected override void OnWindowShow()
    {
        UserInfoContainer.SetActive(true);
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            if (SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect)
            {
                SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
            }
            OnGetUserInfoCallback(SingletonSuperMono<AccountManager>.Instance.DetailUserInfo);
        }
    }

    protected override void OnWindowHide()
    {
        this.gameObject.SetActive(false);
    }
    public override void OnWindowResume()
    {

    }
    public override void OnWindowDestory()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 切换网络状态:1是联网，0是断网
    /// </summary>
    public void ChangeWifiState(AbstractNotificationMessage handler)
    {
        if (handler.messageName == "Changed_state_wifi_PBRequest")
        {
            WiFiChangedMessage message = handler as WiFiChangedMessage;
            if (message.value != 0)
            {
                SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
            }
        }
    }

    private void UpdateUserPic(string imgData)
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
        {
            SingletonSuperMono<AccountManager>.Instance.UpdateUserInfoData("picture", imgData);
        }
    }

    private void OnClickBackButton()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();
    }
    private void OnCameraCallback(AbstractNotificationMessage message)
    {
        if (message.messageName == "camera_callback_result")
        {
            CameraCallbackMessage cameraMessage = message as CameraCallbackMessage;
            Loom.QueueOnMainThread(UpdateUserPic, cameraMessage.imgData);
        }
    }
    private void OnUpdateUserInfoCallback(bool isSuccess, UpdateUserResultType code, string message)
    {

        SingletonSuperMono<DialogManager>.Instance.HideDialog();
        if (isSuccess)
        {
            switch (code)
            {
                case UpdateUserResultType.success:
                    Toast.Instance.ShowToast("修改成功", 3f);
                    SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
                    break;
                default:
                    Toast.Instance.ShowToast(message, 3f);
                    break;
            }
        }
        else
        {
            Toast.Instance.ShowToast(message, 3f);
        }
    }

    private void OnGetUserInfoCallback(UserInfoDetailModel userInfo)
    {
        if (SingletonSuperMono<AccountManager>.Instance.IsLogin
            && userInfo != null)
        {
            NameDescText.text = !string.IsNullOrEmpty(userInfo.sname) ? userInfo.sname : "请输入您的昵称";
            BirthDescText.text = !string.IsNullOrEmpty(userInfo.birth) ? userInfo.birth : "生日当天会有意外惊喜哦";

            if (!string.IsNullOrEmpty(userInfo.mobile) && userInfo.mobile.Length == 11)
            {
                PhoneDescText.text = !string.IsNullOrEmpty(userInfo.mobile) ? userInfo.mobile.Remove(3, 4).Insert(3, "****") : "";
            }
            else
            {
                PhoneDescText.text = "";
            }

            if (!string.IsNullOrEmpty(userInfo.picture))
            {
                RequestCenter.GetTexture(userInfo.picture, (Texture2D texture) =>
                {
                    if (UserIcon != null)
                    {
                        UserIcon.texture = texture;
                        UserIcon.gameObject.SetActive(true);
                    }
                });
            }
            if (userInfo.sex == null)
            {
                SexDescText.text = "保密";
            }
            else
            {
                if (ConversionUtils.ToInt(userInfo.sex) == 0)
                {
                    SexDescText.text = "男";
                }
                else if (ConversionUtils.ToInt(userInfo.sex) == 1)
                {
                    SexDescText.text = "女";
                }
                else if (ConversionUtils.ToInt(userInfo.sex) == 2)
                {
                    SexDescText.text = "保密";
                }
            }

        }
    }
    /** 申请拍照的权限 */
#if UNITY_EDITOR
    private void AccessPermissionCamera()
    {
#elif UNITY_ANDROID
    private void AccessPermissionCamera()
    {
        MGVRAndroidRouter.accessPermissionCamera();
#elif UNITY_IPHONE
    private void AccessPermissionCamera()
    {
#else
    private void AccessPermissionCamera()
    {
#endif
    }
}
