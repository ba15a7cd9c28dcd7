using System;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

// Token: 0x020001F8 RID: 504
public class LoginComponentAlreadyState : IState<LoginComponent>
{
    // Token: 0x040008AD RID: 2221
    private LoginBusiness loginBusiness;

    // Token: 0x040008AE RID: 2222
    private RawImage headImg;

    // Token: 0x040008AF RID: 2223
    private GameObject diamondImg;

    // Token: 0x040008B0 RID: 2224
    private Text diamondDateText;

    // Token: 0x040008B1 RID: 2225
    private Text userName;

    // Token: 0x040008B2 RID: 2226
    private Button logoutBtn;

    // Token: 0x040008B3 RID: 2227
    private Texture defaultTexture;

    // Token: 0x170002D2 RID: 722
    // (get) Token: 0x06000F3B RID: 3899 RVA: 0x0004E859 File Offset: 0x0004CA59
    // (set) Token: 0x06000F3C RID: 3900 RVA: 0x0004E861 File Offset: 0x0004CA61
    public LoginComponent StateReference { get; set; }

    // Token: 0x06000F3D RID: 3901 RVA: 0x0004E86C File Offset: 0x0004CA6C
    public void OnStateEnter()
    {
        StateReference.alreadyLoginBG.gameObject.SetActive(true);
        StateReference.prepareLoginBG.gameObject.SetActive(false);
        StateReference.agreeMentBG.gameObject.SetActive(false);
        if (this.loginBusiness == null)
        {
            this.loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        // Callbacks are combined on enter and removed on exit, so late user or member replies
        // update the panel only while this state is active.
        this.loginBusiness.OnGetUserInfoCallback = (Action<DetailUserInfoValueObject>)Delegate.Combine(this.loginBusiness.OnGetUserInfoCallback, new Action<DetailUserInfoValueObject>(this.OnGetUserInfoCallback));
        this.loginBusiness.OnGetMemberInfoCallback = (Action<MemberInfoValueObject>)Delegate.Combine(this.loginBusiness.OnGetMemberInfoCallback, new Action<MemberInfoValueObject>(this.OnGetMemberInfoCallback));
        this.headImg = StateReference.headImg;
        this.diamondImg = StateReference.diamondImg;
        this.diamondDateText = StateReference.diamondDateText;
        this.userName = StateReference.userName;
        this.logoutBtn = this.StateReference.logoutBtn;
        this.defaultTexture = this.StateReference.defaultTexture;
        this.logoutBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnLogoutClick));
        // Data already held by the business is shown at once; the callbacks cover data that comes
        // in later.
        this.LoadUserInfo();
    }

    // Token: 0x06000F3E RID: 3902 RVA: 0x0004E9A4 File Offset: 0x0004CBA4
    public void OnStateExit()
    {
        this.loginBusiness.OnGetUserInfoCallback = (Action<DetailUserInfoValueObject>)Delegate.Remove(this.loginBusiness.OnGetUserInfoCallback, new Action<DetailUserInfoValueObject>(this.OnGetUserInfoCallback));
        this.loginBusiness.OnGetMemberInfoCallback = (Action<MemberInfoValueObject>)Delegate.Remove(this.loginBusiness.OnGetMemberInfoCallback, new Action<MemberInfoValueObject>(this.OnGetMemberInfoCallback));
        this.logoutBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnLogoutClick));
    }

    // Token: 0x06000F3F RID: 3903 RVA: 0x0004EA20 File Offset: 0x0004CC20
    private void LoadUserInfo()
    {
        // Each part loads on its own, so the profile can show without member data and the other
        // way round.
        DetailUserInfoValueObject detailUserInfo = this.loginBusiness.DetailUserInfo;
        MemberInfoValueObject memberInfo = this.loginBusiness.MemberInfo;
        if (detailUserInfo != null)
        {
            this.LoadUserInfo(detailUserInfo);
        }
        if (memberInfo != null)
        {
            this.LoadMemberInfo(memberInfo);
        }
    }

    // Token: 0x06000F40 RID: 3904 RVA: 0x0004EA5C File Offset: 0x0004CC5C
    private void OnGetUserInfoCallback(DetailUserInfoValueObject userInfo)
    {
        this.LoadUserInfo(userInfo);
    }

    // Token: 0x06000F41 RID: 3905 RVA: 0x0004EA65 File Offset: 0x0004CC65
    private void OnGetMemberInfoCallback(MemberInfoValueObject memberInfo)
    {
        this.LoadMemberInfo(memberInfo);
    }

    // Token: 0x06000F42 RID: 3906 RVA: 0x0004EA70 File Offset: 0x0004CC70
    private void LoadUserInfo(DetailUserInfoValueObject userInfo)
    {
        string text = string.Empty;
        string text2 = string.Empty;
        if (userInfo == null)
        {
            Debug.LogError("XYZ DetailUserInfo == null");
            return;
        }
        else
        {
            // A null body or data here throws; only a null userInfo is checked.
            text = userInfo.body.data.picture;
            text2 = userInfo.body.data.sname;
        }
        // An empty picture address uses the default texture and makes no download.
        if (string.IsNullOrEmpty(text))
        {
            this.headImg.texture = this.defaultTexture;
        }
        else
        {
            // The picture loads asynchronously and sets headImg when it comes, which can be after
            // the state has been left.
            HTTPController.Instance.GetPicture(text, delegate (Texture2D tex)
            {
                headImg.texture = tex;
            }, 0, 0);
        }
        this.userName.text = "用户: " + text2;
    }

    // Token: 0x06000F43 RID: 3907 RVA: 0x0004EB30 File Offset: 0x0004CD30
    private void LoadMemberInfo(MemberInfoValueObject memberInfo)
    {
        if (memberInfo == null)
        {
            Debug.LogError("XYZ memberInfo == null");
            return;
        }
        // The VIP icon and expiry text are shown only for diamond members; the date is written
        // only then.
        this.diamondImg.SetActive(memberInfo.isDiamond);
        this.diamondDateText.gameObject.SetActive(memberInfo.isDiamond);
        if (memberInfo.isDiamond)
        {
            this.diamondDateText.text = "VIP到期时间:" + memberInfo.memberDate;
        }
    }

    // Token: 0x06000F44 RID: 3908 RVA: 0x0004EBAB File Offset: 0x0004CDAB
    private void OnLogoutClick()
    {
        // Listeners hear of the logout before Logout runs, and the component's own callback runs
        // last.
        if (this.loginBusiness.OnLoginChange != null)
        {
            this.loginBusiness.OnLoginChange(false);
        }
        this.loginBusiness.Logout();
        if (this.StateReference.onLogoutBtnClick != null)
        {
            this.StateReference.onLogoutBtnClick();
        }
    }

    // Token: 0x06000F45 RID: 3909 RVA: 0x0000461F File Offset: 0x0000281F
    public void OnStateBreathe()
    {
    }
}
