/*
 * Runs an SMS-verified unsubscribe of an auto-renewing membership inside the purchase history
 * window. Entering the state clears the code field, shows the masked mobile and hooks four
 * buttons. Exiting unhooks them and hides both the form and the success panel. Requesting a code
 * and confirming both need a login first. Confirming also needs a non-empty code and a contract
 * taken from the account's first CanCheckBackInfo entry. On success the form is swapped for the
 * success panel, whose button refreshes the user info and returns to default.
 */
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;
using WelvoZa;
using PurchaseHistoryWindow = MGP_CardBoard.Window.PurchaseHistoryWindow;

/// <summary>
/// 会员退订：向用户手机发送验证码，输入验证码后退订当前的自动续费会员合约；成功后显示退订成功，
/// 确认后刷新会员信息并回到默认状态。
/// </summary>
public class MemberUnsubscribeState : IState<PurchaseHistoryWindow>
{
    /// <summary>
    /// 接口返回 code 200 为成功
    /// </summary>
    private const int SUCCESS_CODE = 200;

    public PurchaseHistoryWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        StateReference.MemberUnsubscribeRoot.SetActive(true);
        // Entry always starts on the form, with the success panel off and the code field empty.
        StateReference.UnsubscribeSucceed.SetActive(false);
        StateReference.smsCodeTextField.text = "";
        // When logged out, GetMobile gives an empty string, and MaskMobile returns that unchanged.
        StateReference.textUserMobile.text = MaskMobile(GetMobile());

        StateReference.buttonUnsubscribeCancle.onClick.AddListener(OnCancleClick);
        StateReference.buttonUnsubscribeGetSms.onClick.AddListener(OnGetSmsClick);
        StateReference.buttonUnsubscribeConfirm.onClick.AddListener(OnConfirmClick);
        StateReference.buttonUnsubscribeSucceed.onClick.AddListener(OnSucceedClick);
    }

    public void OnStateExit()
    {
        // The same method groups that OnStateEnter added are removed here, so a state that is
        // entered again fires each handler only once.
        StateReference.buttonUnsubscribeCancle.onClick.RemoveListener(OnCancleClick);
        StateReference.buttonUnsubscribeGetSms.onClick.RemoveListener(OnGetSmsClick);
        StateReference.buttonUnsubscribeConfirm.onClick.RemoveListener(OnConfirmClick);
        StateReference.buttonUnsubscribeSucceed.onClick.RemoveListener(OnSucceedClick);
        StateReference.MemberUnsubscribeRoot.SetActive(false);
        StateReference.UnsubscribeSucceed.SetActive(false);
    }

    public void OnStateBreathe()
    {
    }

    private void OnCancleClick()
    {
        StateReference.ChangeState(PurchaseHistoryState.eDefault);
    }

    private void OnGetSmsClick()
    {
        AccountManager account = SingletonSuperMono<AccountManager>.Instance;
        if (!account.IsLogin)
        {
            Singleton<WindowManager>.Instance.ShowToast("请先登录");
            return;
        }
        // The code goes to the logged-in account's mobile, which is read again here rather than
        // taken from the masked label.
        MobileRequest.GetUnsubscribeSmsCode(account.secondTokenData.userId, GetMobile(), model =>
        {
            if (model != null && model.code == SUCCESS_CODE)
            {
                Singleton<WindowManager>.Instance.ShowToast("验证码已发送");
            }
            else
            {
                // A failed answer shows the server's message when it has one and a generic text
                // otherwise; a transport error always shows the generic text.
                Singleton<WindowManager>.Instance.ShowToast(model != null && !string.IsNullOrEmpty(model.message) ? model.message : "验证码发送失败");
            }
        }, error =>
        {
            Singleton<WindowManager>.Instance.ShowToast("验证码发送失败");
        });
    }

    private void OnConfirmClick()
    {
        AccountManager account = SingletonSuperMono<AccountManager>.Instance;
        if (!account.IsLogin)
        {
            Singleton<WindowManager>.Instance.ShowToast("请先登录");
            return;
        }
        string smsCode = StateReference.smsCodeTextField.text;
        if (string.IsNullOrEmpty(smsCode))
        {
            Singleton<WindowManager>.Instance.ShowToast("请输入验证码");
            return;
        }
        // The checks run in the order login, code, contract, so the first missing item decides
        // which toast appears.
        FullcontractModel contract = GetCurrentContract(account);
        if (contract == null)
        {
            Singleton<WindowManager>.Instance.ShowToast("没有可退订的会员");
            return;
        }
        MobileRequest.MemberUnsubscribe(account.secondTokenData.userId, contract.orderId, smsCode, model =>
        {
            if (model != null && model.code == SUCCESS_CODE)
            {
                // Success leaves the state unchanged and only swaps the panels; the user leaves
                // through the success button.
                StateReference.MemberUnsubscribeRoot.SetActive(false);
                StateReference.UnsubscribeSucceed.SetActive(true);
            }
            else
            {
                Singleton<WindowManager>.Instance.ShowToast(model != null && !string.IsNullOrEmpty(model.message) ? model.message : "退订失败");
            }
        }, error =>
        {
            Singleton<WindowManager>.Instance.ShowToast("退订失败");
        });
    }

    /// <summary>
    /// 退订成功后刷新会员信息（窗口据此隐藏解约按钮），回到默认状态
    /// </summary>
    private void OnSucceedClick()
    {
        SingletonSuperMono<AccountManager>.Instance.UserInfoRefresh();
        StateReference.ChangeState(PurchaseHistoryState.eDefault);
    }

    /// <summary>
    /// 当前可退订的会员合约：与窗口判断解约按钮时用的是同一条（CanCheckBackInfo[0].temp）
    /// </summary>
    private FullcontractModel GetCurrentContract(AccountManager account)
    {
        List<CanCheckBackInfoModel> infos = account.CanCheckBackInfo;
        // A null or empty value at any level gives null, which OnConfirmClick reports as having no
        // membership to unsubscribe.
        if (infos == null || infos.Count == 0 || infos[0].fullcontracts == null || infos[0].fullcontracts.Count == 0)
        {
            return null;
        }
        // temp selects the contract inside the first entry; for example, temp 1 with two contracts
        // returns the second one.
        return infos[0].fullcontracts[infos[0].temp];
    }

    private string GetMobile()
    {
        AccountManager account = SingletonSuperMono<AccountManager>.Instance;
        return account.IsLogin ? account.secondTokenData.mobile : string.Empty;
    }

    /// <summary>
    /// 手机号中间四位打码，例如 13812345678 显示为 138****5678
    /// </summary>
    private string MaskMobile(string mobile)
    {
        // Null input, empty input and input shorter than 8 characters come back unchanged; 1234567
        // stays as it is, while 12345678 becomes 123****5678.
        if (string.IsNullOrEmpty(mobile) || mobile.Length < 8)
        {
            return mobile;
        }
        return mobile.Substring(0, 3) + "****" + mobile.Substring(mobile.Length - 4);
    }
}
