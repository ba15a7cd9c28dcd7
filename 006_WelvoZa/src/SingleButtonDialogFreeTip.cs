/*
 * Single-button dialog that shows a description and a button label and runs a caller-supplied
 * action on confirm. The button listener is added in InitDialog and removed in ReleaseDialog. Init
 * only sets the texts and the action, and hiding clears both texts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SingleButtonDialogFreeTip : DialogBase
{
    public Text title;
    public Text describeText;
    public Text confirmText;
    public Button confirm;

    private Action onConfirmClick;
    
    public void Init(string describeText, string confirmStr, Action onConfirmClick)
    {
        this.describeText.text = describeText;
        this.onConfirmClick = onConfirmClick;
        this.confirmText.text = confirmStr;
    }
    
    public override void InitDialog()
    {
        confirm.onClick.AddListener(OnConfirmClick);
    }

    protected override void OnDialogHide()
    {
        ClearText();
    }

    protected override void OnDialogShow()
    {
    }

    public override void ReleaseDialog()
    {

        confirm.onClick.RemoveListener(OnConfirmClick);
    }

    private void OnConfirmClick()
    {
        // A click does nothing if Init was never called or was given a null action.
        onConfirmClick?.Invoke();
    }
    
    private void ClearText()
    {
        describeText.text = String.Empty;
        confirmText.text = String.Empty;
    }
}
