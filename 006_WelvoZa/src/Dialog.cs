using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// 所有Dialog基类
/// 3种类型的Dialog
/// SingleButtonDialog
/// DoubleButtonDialog
/// LoadingDialog
/// </summary>
public abstract class DialogBase : MonoBehaviour
{
    public abstract void InitDialog();
    public abstract void ReleaseDialog();
    public abstract void OnDialogShow();
    public abstract void OnDialogHide();
}

public class LoginDialog : DialogBase
{
    public LoginComponent loginComponent;
    public Action OnDialogHideAction;

    /// <summary>
    /// Pair this with ReleaseDialog. Calling InitDialog twice subscribes each handler twice.
    /// </summary>
    public override void InitDialog()
    {
        loginComponent.InitComponent();
        loginComponent.onComponentShow += OnLoginComponentShow;
        loginComponent.onComponentHide += OnLoginComponentHide;
        loginComponent.onLogoutBtnClick += OnLogoutBtnClick;
        loginComponent.onCancelLoginBtnClick += OnCancelLoginBtnClick;
    }
    public override void ReleaseDialog()
    {
        loginComponent.onComponentShow -= OnLoginComponentShow;
        loginComponent.onComponentHide -= OnLoginComponentHide;
        loginComponent.onLogoutBtnClick -= OnLogoutBtnClick;
        loginComponent.onCancelLoginBtnClick -= OnCancelLoginBtnClick;
        loginComponent.ReleaseComponent();
    }
    public override void OnDialogShow()
    {
        gameObject.SetActive(true);
        loginComponent.Show();
    }
    public override void OnDialogHide()
    {
        gameObject.SetActive(false);
        // The hide callback fires after the object is deactivated, each time the dialog hides.
        OnDialogHideAction?.Invoke();
    }
    private void OnLoginComponentShow()
    {
        // Back is registered only once the login component is visible. It hides the component,
        // which in turn hides the dialog.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, HideComponent);
    }

    private void OnLogoutBtnClick()
    {
        // Logout and cancel both go through back-key handling, so they close the dialog the same
        // way as the Back button.
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
    }
    private void OnCancelLoginBtnClick()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
    }
    private void HideComponent()
    {
        loginComponent.Hide();
    }

    private void OnLoginComponentHide()
    {
        Singleton<WindowManager>.Instance.HideDialog();
    }
}

public class DoubleButtonDialog : DialogBase
{
    public Text describeText;
    public Text confirmText;
    public Text cancelText;
    public Button confirm;
    public Button cancel;

    private Action onConfirmClick;
    private Action onCancelClick;

    /// <summary>
    /// 初始化信息，由外部调用
    /// </summary>
    /// <param name="describeText">主显示文字</param>
    /// <param name="confirmStr">确认按钮</param>
    /// <param name="onConfirmClick">确认回调</param>
    /// <param name="cancelStr">取消按钮</param>
    /// <param name="onCancelClick">取消回调</param>
    public void Init(string describeText, string confirmStr, Action onConfirmClick, string cancelStr, Action onCancelClick)
    {
        this.describeText.text = describeText;
        this.onConfirmClick = onConfirmClick;
        this.onCancelClick = onCancelClick;
        confirmText.text = confirmStr;
        cancelText.text = cancelStr;
    }

    public override void InitDialog()
    {
        confirm.onClick.AddListener(OnConfirmClick);
        cancel.onClick.AddListener(OnCancelClick);
    }

    public override void ReleaseDialog()
    {
        confirm.onClick.RemoveListener(OnConfirmClick);
        cancel.onClick.RemoveListener(OnCancelClick);
    }

    public override void OnDialogShow()
    {
        gameObject.SetActive(true);
        // Registers Back on every show, so Back closes the dialog through WindowManager.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, HideDialog);
    }
    public override void OnDialogHide()
    {
        gameObject.SetActive(false);
        ClearText();
    }

    private void OnConfirmClick()
    {
        // The back key is handled before the callback runs, so a callback that opens another
        // dialog is not closed by this one.
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        onConfirmClick?.Invoke();
    }
    private void OnCancelClick()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        onCancelClick?.Invoke();
    }
    private void ClearText()
    {
        describeText.text = string.Empty;
        confirmText.text = string.Empty;
        cancelText.text = string.Empty;
    }

    private void HideDialog()
    {
        Singleton<WindowManager>.Instance.HideDialog();
    }

}

public class SingleButtonDialog : DialogBase
{
    public Text describeText;
    public Text confirmText;
    public Button confirm;

    Action onConfirmClick;

    /// <summary>
    /// 初始化信息，由外部调用
    /// </summary>
    /// <param name="describeText">主显示文字</param>
    /// <param name="confirmStr">确认按钮</param>
    /// <param name="onConfirmClick">确认回调</param>
    public void Init(string describeText, string confirmStr, Action onConfirmClick)
    {
        this.describeText.text = describeText;
        this.onConfirmClick = onConfirmClick;
        confirmText.text = confirmStr;

    }

    public override void InitDialog()
    {
        confirm.onClick.AddListener(OnConfirmClick);
    }
    public override void OnDialogHide()
    {
        gameObject.SetActive(false);
        ClearText();
    }

    public override void OnDialogShow()
    {
        gameObject.SetActive(true);
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, HideDialog);
    }

    public override void ReleaseDialog()
    {
        confirm.onClick.RemoveListener(OnConfirmClick);
    }

    /// <summary>
    /// Consumes the back registration first, then runs the callback, as in DoubleButtonDialog.
    /// </summary>
    private void OnConfirmClick()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        onConfirmClick?.Invoke();
    }
    private void ClearText()
    {
        describeText.text = string.Empty;
        confirmText.text = string.Empty;
    }

    private void HideDialog()
    {
        Singleton<WindowManager>.Instance.HideDialog();
    }
}
