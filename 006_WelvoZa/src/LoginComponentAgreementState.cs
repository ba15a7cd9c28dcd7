using System;
using UnityEngine.UI;
using IxvoRa.Class;
using LoginComponentStateEnum = LoginWindowStateEnum;

// Token: 0x020001F5 RID: 501
public class LoginComponentAgreementState : IState<LoginComponent>, IMarqueeDelegate
{
    // Token: 0x040008A3 RID: 2211
    private LoginBusiness loginBusiness;

    // Token: 0x040008A4 RID: 2212
    private Button agreementBackBtn;

    // Token: 0x040008A5 RID: 2213
    private MarqueeGroup agreementMarquee;

    // Token: 0x040008A6 RID: 2214
    private bool isNeetToRelaod;

    // Token: 0x040008A7 RID: 2215
    private int totalCount;

    // Token: 0x040008A8 RID: 2216
    private bool isFirstEnter = true;

    // Token: 0x040008A9 RID: 2217
    private bool isFirstCheckAgreementLength = true;

    // Token: 0x170002CF RID: 719
    // (get) Token: 0x06000F16 RID: 3862 RVA: 0x0004E4DB File Offset: 0x0004C6DB
    // (set) Token: 0x06000F17 RID: 3863 RVA: 0x0004E4E3 File Offset: 0x0004C6E3
    public LoginComponent StateReference { get; set; }

    // Token: 0x06000F18 RID: 3864 RVA: 0x0004E4EC File Offset: 0x0004C6EC
    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        AgreementMarqueeCell agreementMarqueeCell = group.GetPrefabInstance(group.marqueeCellPrefab) as AgreementMarqueeCell;
        // The agreement length is worked out only once, from the first cell built; the page count
        // then sets how many cells the marquee shows.
        if (isFirstCheckAgreementLength)
        {
            loginBusiness.AgreementCellStringTemp = loginBusiness.GetAgreementString();
            isFirstCheckAgreementLength = false;
            SetTotalCount(agreementMarqueeCell.GetTotalPageCount());
        }

        // Each cell gets the share 1 / totalCount, e.g. four pages give 0.25 each.
        agreementMarqueeCell.SetData(this.loginBusiness.GetAgreementString(), index, 1f / totalCount);
        return agreementMarqueeCell;
    }

    // Token: 0x06000F19 RID: 3865 RVA: 0x0004E557 File Offset: 0x0004C757
    public int GetMarqueeListCount()
    {
        // On the first query the count is 1, so a single cell can be built to measure the pages.
        if (isFirstEnter)
        {
            isFirstEnter = false;
            totalCount = 1;
        }
        return this.totalCount;
    }

    private void SetTotalCount(int count)
    {
        this.totalCount = count;
        // The reload is put off to the next breathe rather than done inside the cell-building
        // call.
        this.isNeetToRelaod = true;
    }

    // Token: 0x06000F1A RID: 3866 RVA: 0x0000461F File Offset: 0x0000281F
    public void OnStateBreathe()
    {
        if (this.isNeetToRelaod)
        {
            this.isNeetToRelaod = false;
            // The flag is cleared first so the reload runs once for each count change.
            this.agreementMarquee.ReloadMarquee(0);
        }
    }

    // Token: 0x06000F1B RID: 3867 RVA: 0x0004E570 File Offset: 0x0004C770
    public void OnStateEnter()
    {
        // Only the agreement background stays visible in this state.
        StateReference.alreadyLoginBG.gameObject.SetActive(false);
        StateReference.prepareLoginBG.gameObject.SetActive(false);
        StateReference.agreeMentBG.gameObject.SetActive(true);
        if (this.loginBusiness == null)
        {
            this.loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        this.agreementBackBtn = StateReference.agreementBackBtn;
        this.agreementMarquee = StateReference.agreementMarquee;
        // The device back key leads to the prepare-login page; the on-screen back button goes
        // through the same back-key handling.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, new Action(this.ReturnToPrepareLoginPage));
        this.agreementBackBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnBackBtnClick));
        this.agreementMarquee.SetMarqueeDelegate(this);
        this.agreementMarquee.ReloadMarquee(0);
    }

    // Token: 0x06000F1C RID: 3868 RVA: 0x0004E638 File Offset: 0x0004C838
    public void OnStateExit()
    {
        // Only the button listener is removed here; the back-key registration stays.
        this.agreementBackBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnBackBtnClick));
    }

    // Token: 0x06000F1D RID: 3869 RVA: 0x0004E660 File Offset: 0x0004C860
    private void ReturnToPrepareLoginPage()
    {
        this.StateReference.ChangeState(LoginComponentStateEnum.prepareLogin);
    }

    // Token: 0x06000F1E RID: 3870 RVA: 0x0004E66E File Offset: 0x0004C86E
    private void OnBackBtnClick()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
    }
}
