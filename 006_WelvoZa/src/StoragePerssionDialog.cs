/*
 * A dialog with confirm and cancel buttons that pass clicks on to actions supplied through Init.
 * InitDialog adds the button listeners and ReleaseDialog removes them. The null-conditional calls
 * let either button be unassigned.
 */
using IxvoRa.Method;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoragePerssionDialog : DialogBase
{
    public Text describeText;
    public Text confirmText;
    public Text cancelText;
    public Button confirm;
    public Button cancel;
    Action onConfirmClick;
    Action onCancelClick;

    public void Init(string describeText,string confirmStr,Action onConfirmClick,string cancelStr, Action onCancelClick)
    {
     
        // Only the two callbacks are stored. A null callback makes its button do nothing.
        this.onConfirmClick = onConfirmClick;
        this.onCancelClick = onCancelClick;
    }

    public override void InitDialog()
    {
        confirm?.onClick.AddListener(OnConfirmClick);
        cancel?.onClick.AddListener(OnCancelClick);
    }

    public override void ReleaseDialog()
    {
        confirm?.onClick.RemoveListener(OnConfirmClick);
        cancel?.onClick.RemoveListener(OnCancelClick);
    }

    protected override void OnDialogShow()
    {
      
    }

    protected override void OnDialogHide()
    {
   
    }

    void OnConfirmClick()
    {
        onConfirmClick?.Invoke();
    }

    void OnCancelClick()
    {
        onCancelClick?.Invoke();
    }

    void ClearText()
    {
       
    }

    void HideDialog()
    {
      
    }
    
}
