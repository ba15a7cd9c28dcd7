/*
 * Shows the signed-in user's nickname, avatar and membership status, and lets the user log out. On
 * enter it subscribes to LoginBusiness's user and member callbacks and draws whatever data the
 * business already holds. The view is therefore filled both from cached data and from replies that
 * arrive later. OnStateExit removes those subscriptions and the logout listener. Logging out
 * notifies OnLoginChange listeners, clears the session through LoginBusiness and leaves the window
 * through the back key handling.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 已经登录用户界面状态。
/// </summary>
public class AlreadyLoginState : IState<LoginWindow>
{
    private LoginBusiness loginBusiness = null;
    private RawImage headImg;
    private GameObject diamondImg;
    private Text diamondDateText;
    private Text userName;
    private Button logoutBtn;
    private Texture defaultTexture;
    public LoginWindow StateReference
    {
        get; set;
    }

    public void OnStateEnter()
    {
        StateReference.alreadyLoginBG.gameObject.SetActive(true);
        StateReference.prepareLoginBG.gameObject.SetActive(false);
        StateReference.agreeMentBG.gameObject.SetActive(false);

        if (null == loginBusiness)
        {
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }

        loginBusiness.OnGetUserInfoCallback += OnGetUserInfoCallback;
        loginBusiness.OnGetMemberInfoCallback += OnGetMemberInfoCallback;
        headImg = StateReference.headImg;
        diamondImg = StateReference.diamondImg;
        diamondDateText = StateReference.diamondDateText;
        userName = StateReference.userName;
        logoutBtn = StateReference.logoutBtn;
        defaultTexture = StateReference.defaultTexture;
        logoutBtn.onClick.AddListener(OnLogoutClick);

        LoadUserInfo();
    }

    public void OnStateExit()
    {
        loginBusiness.OnGetUserInfoCallback -= OnGetUserInfoCallback;
        loginBusiness.OnGetMemberInfoCallback -= OnGetMemberInfoCallback;
        logoutBtn.onClick.RemoveListener(OnLogoutClick);
    }

    private void LoadUserInfo()
    {
        // Either object may still be null if its request has not returned. The matching callback
        // fills that part in later.
        DetailUserInfoValueObject userInfo = loginBusiness.DetailUserInfo;
        MemberInfoValueObject memberInfo = loginBusiness.MemberInfo;
        if (userInfo != null)
        {
            LoadUserInfo(userInfo);
        }
        if (memberInfo != null)
        {
            LoadMemberInfo(memberInfo);
        }
    }

    private void OnGetUserInfoCallback(DetailUserInfoValueObject userInfo)
    {
        LoadUserInfo(userInfo);
    }

    private void OnGetMemberInfoCallback(MemberInfoValueObject memberInfo)
    {
        LoadMemberInfo(memberInfo);
    }
    /// <summary>
    /// 填充昵称及头像
    /// </summary>
    /// <param name="userInfo"></param>
    private void LoadUserInfo(DetailUserInfoValueObject userInfo)
    {
        string headImgUrl = string.Empty;
        string nickName = string.Empty;
        if (userInfo == null)
        {
            Debug.LogError("DEV DetailUserInfo == null");
            return;
        }

        headImgUrl = userInfo.body.data.picture;
        nickName = userInfo.body.data.sname;
        
        // An empty picture URL uses the default texture at once. Otherwise the avatar keeps its
        // current texture until the download callback sets the new one.
        if (string.IsNullOrEmpty(headImgUrl))
        {
            headImg.texture = defaultTexture;
        }
        else
        {
            HTTPController.Instance.GetPicture(headImgUrl, (tex)=>{
                headImg.texture = tex;
            });
        }
        userName.text = "用户: " + nickName;
    }
    /// <summary>
    /// 填充会员信息
    /// </summary>
    /// <param name="memberInfo"></param>
    private void LoadMemberInfo(MemberInfoValueObject memberInfo)
    {
        if (memberInfo == null)
        {
            Debug.LogError("DEV memberInfo == null");
            return;
        }
        // The diamond badge and date are shown only for diamond members. For other users the date
        // text is hidden and keeps whatever value it had before.
        diamondImg.SetActive(memberInfo.isDiamond);
        diamondDateText.gameObject.SetActive(memberInfo.isDiamond);
        if (memberInfo.isDiamond)
        {
            diamondDateText.text = "VIP到期时间:" + memberInfo.memberDate;
        }
    }

    private void OnLogoutClick()
    {
        // Listeners are told the user is signed out before Logout runs.
        if (null != loginBusiness.OnLoginChange)
        {
            loginBusiness.OnLoginChange.Invoke(false);
        }
        loginBusiness.Logout();
        StateReference.Back();

    }

    public void OnStateBreathe()
    {

    }
}
