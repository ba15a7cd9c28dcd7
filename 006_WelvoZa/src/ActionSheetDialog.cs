/*
 * A three-button sheet. Init sets the label texts and callbacks for each show, while the click
 * handlers are wired only in InitDialog and removed in ReleaseDialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActionSheetDialog : DialogBase
{
    public Button FirstActionButton, SecondActionButton, CancelButton;
    private Action FirstAction, SecondAction, CancelAction;

    public void Init(string firstActionText, string secondActionText, string cancelText,
            Action firstAction, Action secondAction, Action cancelAction)
    {
        FirstAction = firstAction;
        SecondAction = secondAction;
        CancelAction = cancelAction;
        // Each label is the Text component on the button's first child.
        FirstActionButton.transform.GetChild(0).GetComponent<Text>().text = firstActionText;
        SecondActionButton.transform.GetChild(0).GetComponent<Text>().text = secondActionText;
        CancelButton.transform.GetChild(0).GetComponent<Text>().text = cancelText;
    }

    public override void InitDialog()
    {
        FirstActionButton.onClick.AddListener(OnFirstAction);
        SecondActionButton.onClick.AddListener(OnSecondAction);
        CancelButton.onClick.AddListener(OnCancelAction);
    }

    public override void ReleaseDialog()
    {
        FirstActionButton.onClick.RemoveListener(OnFirstAction);
        SecondActionButton.onClick.RemoveListener(OnSecondAction);
        CancelButton.onClick.RemoveListener(OnCancelAction);
    }

    protected override void OnDialogShow()
    {

    }

    protected override void OnDialogHide()
    {
    }

    /// <summary>
    /// Either action button also runs the cancel callback after its own action, so cancelAction is
    /// the closing step shared by all three buttons.
    /// </summary>
    private void OnFirstAction()
    {
        FirstAction?.Invoke();
        CancelAction?.Invoke();
    }

    private void OnSecondAction()
    {
        SecondAction?.Invoke();
        CancelAction?.Invoke();
    }

    private void OnCancelAction()
    {
        CancelAction?.Invoke();
    }
}
