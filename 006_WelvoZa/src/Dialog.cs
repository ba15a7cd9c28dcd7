/*
 * Every dialog derives from DialogBase. ShowDialog activates the object and then calls the
 * subclass's OnDialogShow; HideDialog calls OnDialogHide and then deactivates. InitDialog wires
 * button or component events and ReleaseDialog unhooks them, so the two must be called in pairs.
 * Callers fill text and callbacks through an Init overload before showing. On show, the button
 * dialogs register a back-key handler that asks WindowManager to hide the dialog, and each button
 * click first goes through the input manager's HandleBackKey(true) before running the caller's
 * callback. Text is cleared on hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using LitJson;
using IxvoRa.Class;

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
    protected abstract void OnDialogShow();
    protected abstract void OnDialogHide();

    /// <summary>
    /// 激活并显示弹框
    /// </summary>
    public void ShowDialog()
    {
        // Activation comes first so the subclass hook runs on an active object.
        gameObject.SetActive(true);
        OnDialogShow();
    }

    /// <summary>
    /// 隐藏弹框
    /// </summary>
    public void HideDialog()
    {
        // The hook runs while the object is still active. The subclasses shown also deactivate
        // themselves inside it, so the call below repeats that step.
        OnDialogHide();
        gameObject.SetActive(false);
    }
}

/// <summary>
/// Wraps a LoginComponent and turns the component's show, hide and button events into back-key
/// registration and a WindowManager hide request.
/// </summary>
public class LoginDialog : DialogBase
{
    public LoginComponent loginComponent;
    public Action OnDialogHideAction;

    /// <summary>
    /// Each call adds the four handlers again, because += on an event keeps duplicates. Calling
    /// this twice without ReleaseDialog makes each handler fire twice.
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
    protected override void OnDialogShow()
    {
        gameObject.SetActive(true);
        loginComponent.Show();
    }
    protected override void OnDialogHide()
    {
        gameObject.SetActive(false);
        // Runs after deactivation, on every hide, and only if a listener has been assigned.
        OnDialogHideAction?.Invoke();
    }
    private void OnLoginComponentShow()
    {
        // Registration waits until the component is actually shown. A back press then hides the
        // component, and its hide event leads to OnLoginComponentHide and
        // WindowManager.HideDialog.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, HideComponent);
    }

    private void OnLogoutBtnClick()
    {
        // Logout and cancel do not hide anything directly. Both go through the input manager's
        // back-key handling with true.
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

/// <summary>
/// Confirm/cancel dialog with an optional title and an optional caller-supplied view placed inside
/// it.
/// </summary>
public class DoubleButtonDialog : DialogBase
{
    public Text titleText;
    public Text describeText;
    public Text confirmText;
    public Text cancelText;
    public Button confirm;
    public Button cancel;
    public Transform customViewRoot;
    public GameObject background;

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

    /// <summary>
    /// 带标题的初始化，标题为空时不显示标题
    /// </summary>
    public void Init(string title, string describeText, string confirmStr, Action onConfirmClick, string cancelStr, Action onCancelClick)
    {
        // The title is set after the shared text and callbacks. It is shown only when non-empty,
        // and a dialog without a titleText is left untouched.
        Init(describeText, confirmStr, onConfirmClick, cancelStr, onCancelClick);
        if (titleText != null)
        {
            titleText.text = title;
            titleText.gameObject.SetActive(!string.IsNullOrEmpty(title));
        }
    }

    /// <summary>
    /// 用调用者给的视图代替标题与文字；changeBackgroupAsCustomView 为 true 时由该视图充当背景
    /// </summary>
    public void Init(GameObject customView, string confirmStr, Action onConfirmClick, string cancelStr, Action onCancelClick, bool changeBackgroupAsCustomView)
    {
        // Empty title and description hide the title and blank the text, so the custom view
        // carries the content.
        Init(string.Empty, string.Empty, confirmStr, onConfirmClick, cancelStr, onCancelClick);
        if (customView != null)
        {
            // If customViewRoot is unassigned, the view is parented to the dialog itself. Passing
            // false keeps the view's local position and scale rather than its world placement.
            customView.transform.SetParent(customViewRoot != null ? customViewRoot : transform, false);
            customView.SetActive(true);
        }
        if (background != null)
        {
            // With changeBackgroupAsCustomView true, the built-in background is hidden. With
            // false, it stays visible behind the custom view.
            background.SetActive(!changeBackgroupAsCustomView);
        }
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

    protected override void OnDialogShow()
    {
        gameObject.SetActive(true);
        // Back is bound to HideDialog, which asks WindowManager to close the dialog rather than
        // only deactivating this object.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, HideDialog);
    }
    protected override void OnDialogHide()
    {
        gameObject.SetActive(false);
        ClearText();
    }

    private void OnConfirmClick()
    {
        // Back-key handling is invoked before the caller's callback, so the callback runs after
        // the HideDialog bound in OnDialogShow has been handed that key.
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        onConfirmClick?.Invoke();
    }
    private void OnCancelClick()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        onCancelClick?.Invoke();
    }
    /// <summary>
    /// Only the description and button labels are cleared. The title and any custom view are reset
    /// by the next Init overload that is called.
    /// </summary>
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

/// <summary>
/// Message dialog with a single confirm button. It uses the same show, back-key and click order as
/// DoubleButtonDialog.
/// </summary>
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
    protected override void OnDialogHide()
    {
        gameObject.SetActive(false);
        ClearText();
    }

    protected override void OnDialogShow()
    {
        gameObject.SetActive(true);
        // The back key closes the dialog through WindowManager without invoking onConfirmClick.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, HideDialog);
    }

    public override void ReleaseDialog()
    {
        confirm.onClick.RemoveListener(OnConfirmClick);
    }

    private void OnConfirmClick()
    {
        // Back-key handling first, then the caller's callback; a null callback is skipped.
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
