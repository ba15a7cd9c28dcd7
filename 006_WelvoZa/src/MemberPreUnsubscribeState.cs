/*
 * Shows a confirmation prompt before a membership unsubscribe in the purchase history window.
 * Entering the state shows its root and hooks the prompt's cancel and confirm buttons. Exiting
 * unhooks them and hides the root, so the handlers do not pile up when the state is entered again.
 * Cancel goes back to the default state. Confirm shows the iOS alert and goes back to default on
 * iPhone, and elsewhere moves on to the unsubscribe state.
 */
using UnityEngine;
using PurchaseHistoryWindow = MGP_CardBoard.Window.PurchaseHistoryWindow;

/// <summary>
/// 会员退订前提示：取消回到默认状态；确定后进入退订（iOS 的自动续费在系统中管理，只显示退订提示窗）。
/// </summary>
public class MemberPreUnsubscribeState : IState<PurchaseHistoryWindow>
{
    public PurchaseHistoryWindow StateReference { get; set; }

    public void OnStateEnter()
    {
        StateReference.MemberPreUnsubscribeRoot.SetActive(true);
        StateReference.buttonPromptCancle.onClick.AddListener(OnCancleClick);
        StateReference.buttonPromptConfirm.onClick.AddListener(OnConfirmClick);
    }

    public void OnStateExit()
    {
        StateReference.buttonPromptCancle.onClick.RemoveListener(OnCancleClick);
        StateReference.buttonPromptConfirm.onClick.RemoveListener(OnConfirmClick);
        StateReference.MemberPreUnsubscribeRoot.SetActive(false);
    }

    public void OnStateBreathe()
    {
    }

    private void OnCancleClick()
    {
        StateReference.ChangeState(PurchaseHistoryState.eDefault);
    }

    private void OnConfirmClick()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StateReference.iosUnsubscribeAlertView.SetActive(true);
            StateReference.ChangeState(PurchaseHistoryState.eDefault);
        }
        else
        {
            StateReference.ChangeState(PurchaseHistoryState.eMemberUnsubscribe);
        }
    }
}
