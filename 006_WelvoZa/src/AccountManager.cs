using System;
using System.Collections.Generic;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using WelvoZa;
using ZalteRia;

/// <summary>
/// The signed-in account: its secondary token (kept by the sign-in side under
/// "SECONDARY_TOKEN_KEY"), the user's details, membership and contracts, fetched through the SDK.
/// </summary>
public class AccountManager : SingletonSuperMono<AccountManager>
{
    private const string SecondaryTokenKey = "SECONDARY_TOKEN_KEY";

    private string tokenJson;
    private LoginInfo tokenData;

    public UserInfoDetailModel DetailUserInfo;
    public MemberInfoModel MemberInfo;
    public List<CanCheckBackInfoModel> CanCheckBackInfo;
    /// <summary>
    /// Whether ordering a membership is open (the pay settings were served).
    /// </summary>
    public bool UsermemberOrderState;

    public Action<UserInfoDetailModel> OnGetUserInfoCallback;
    public Action<bool, UpdateUserResultType, string> OnUpdateUserInfoCallback;
    public Action<List<CanCheckBackInfoModel>> OnGetCanCheckBackInfoCallback;

    /// <summary>
    /// The stored secondary token, or null when signed out. Read again whenever the stored text
    /// changes, so a sign-in or sign-out elsewhere shows at once.
    /// </summary>
    public LoginInfo secondTokenData
    {
        get
        {
            string json = PlayerPrefs.GetString(SecondaryTokenKey, string.Empty);
            if (json != tokenJson)
            {
                tokenJson = json;
                tokenData = null;
                if (!string.IsNullOrEmpty(json))
                {
                    try
                    {
                        tokenData = JsonUtility.FromJson<LoginInfo>(json);
                    }
                    catch (Exception e)
                    {
                        MGPLogger.LogError("AccountManager: bad secondary token " + e.Message);
                    }
                }
                // The SDK sends the login headers from this json.
                ZalteRia.Info.setLoginInfo(tokenData == null ? null : json);
                if (tokenData == null)
                {
                    DetailUserInfo = null;
                    MemberInfo = null;
                    CanCheckBackInfo = null;
                }
            }
            return tokenData;
        }
    }

    public bool IsLogin
    {
        get
        {
            LoginInfo token = secondTokenData;
            return token != null && !string.IsNullOrEmpty(token.userToken);
        }
    }

    private void Awake()
    {
        // Hands a stored token to the SDK before the first request.
        LoginInfo token = secondTokenData;
        // The native sign-in's answer (the token is stored by then): the user is fetched again and
        // the windows that follow the sign-in state are told.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("login_callback_message", message =>
        {
            UserInfoRefresh();
            LoginCallbaclMessage answer = (LoginCallbaclMessage)message;
            SingletonSuperMono<NotificationCenter>.Instance.PostNotification(new LoginCallbaclMessage(answer.userInfo, answer.isSuccess) { messageName = "login_status_changed" });
        });
    }

    /// <summary>
    /// Fetches the user's details, membership and contracts again and tells the listeners.
    /// </summary>
    public void UserInfoRefresh()
    {
        if (!IsLogin)
        {
            OnGetUserInfoCallback?.Invoke(null);
            return;
        }

        MobileRequest.GetUserInfo(secondTokenData.userId, model =>
        {
            DetailUserInfo = model?.data;
            SetProvinceCode(DetailUserInfo);
            OnGetUserInfoCallback?.Invoke(DetailUserInfo);
        }, error =>
        {
            MGPLogger.LogError("AccountManager GetUserInfo failed: " + error?.Message);
            OnGetUserInfoCallback?.Invoke(DetailUserInfo);
        });

        MobileRequest.GetMemberInfo(secondTokenData.userId, model =>
        {
            MemberInfo = model?.memberInfo?.memberInfo;
            GetCanCheckBackInfo();
        }, error =>
        {
            MGPLogger.LogError("AccountManager GetMemberInfo failed: " + error?.Message);
            GetCanCheckBackInfo();
        });
    }

    private void GetCanCheckBackInfo()
    {
        MobileRequest.GetCanCheckBackInfo(secondTokenData?.userId, list =>
        {
            CanCheckBackInfo = list;
            OnGetCanCheckBackInfoCallback?.Invoke(CanCheckBackInfo);
        }, error =>
        {
            MGPLogger.LogError("AccountManager GetCanCheckBackInfo failed: " + error?.Message);
            OnGetCanCheckBackInfoCallback?.Invoke(CanCheckBackInfo);
        });
    }

    /// <summary>
    /// Changes one field of the user's details (e.g. "birth", "picture").
    /// </summary>
    public void UpdateUserInfoData(string key, string value)
    {
        if (!IsLogin)
        {
            OnUpdateUserInfoCallback?.Invoke(false, UpdateUserResultType.Error, "用户未登录");
            return;
        }

        MobileRequest.UpdateUserInfo(secondTokenData.userId, key, value, model =>
        {
            if (model == null)
            {
                OnUpdateUserInfoCallback?.Invoke(false, UpdateUserResultType.Error, null);
                return;
            }
            OnUpdateUserInfoCallback?.Invoke(true, model.GetResultType(), model.message);
        }, error =>
        {
            OnUpdateUserInfoCallback?.Invoke(false, UpdateUserResultType.Error, error?.Message);
        });
    }

    /// <summary>
    /// Fills the SDK's province code from the user's details, fetching them when needed.
    /// </summary>
    public void GetProvinceCodeData()
    {
        if (DetailUserInfo != null)
        {
            SetProvinceCode(DetailUserInfo);
            return;
        }
        if (!IsLogin)
        {
            return;
        }
        MobileRequest.GetUserInfo(secondTokenData.userId, model =>
        {
            DetailUserInfo = model?.data;
            SetProvinceCode(DetailUserInfo);
        }, error =>
        {
            MGPLogger.LogError("AccountManager GetProvinceCodeData failed: " + error?.Message);
        });
    }

    private void SetProvinceCode(UserInfoDetailModel userInfo)
    {
        if (userInfo != null && !string.IsNullOrEmpty(userInfo.provinceCode))
        {
            Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PROVINCECODE = userInfo.provinceCode;
        }
    }

    /// <summary>
    /// Reads the pay settings: ordering is open once they are served.
    /// </summary>
    public void GetPayStatue()
    {
        MobileRequest.GetPayTypeCfgData(payInfo =>
        {
            UsermemberOrderState = payInfo != null;
        }, error =>
        {
            UsermemberOrderState = false;
            MGPLogger.LogError("AccountManager GetPayStatue failed: " + error?.Message);
        });
    }
}
