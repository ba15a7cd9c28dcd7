/*
 * Single-button prompt that fills a description and a button label from Init and calls the stored
 * action when the button is pressed. The listener lives from InitDialog until ReleaseDialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// 消耗短信包的按鈕
public class SingleButtonDialogSendMsg : DialogBase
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
        // The action stays stored after the dialog is hidden, because ClearText only empties the
        // two labels.
        onConfirmClick?.Invoke();
    }
    
    private void ClearText()
    {
        describeText.text = String.Empty;
        confirmText.text = String.Empty;
    }
}
