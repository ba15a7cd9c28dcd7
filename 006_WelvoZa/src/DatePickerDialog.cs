/*
 * Lets the user pick a birth date through zero-based picker indices. On confirm, it saves the date
 * to the account's user info as a year-month-day string.
 */
using IxvoRa.Class;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DatePickerDialog : DialogBase
{
    public Button ConfirmActionButton, CancelButton;
    private Action ConfirmAction, CancelAction;

    private int YearNum;
    private int MonthNum;
    private int DayNum;

    public void Init(Action confirmAction, Action cancelAction)
    {
        ConfirmAction = confirmAction;
        CancelAction = cancelAction;
    }

    public override void InitDialog()
    {
        ConfirmActionButton.onClick.AddListener(OnConfirmAction);
        CancelButton.onClick.AddListener(OnCancelAction);
    }

    public override void ReleaseDialog()
    {
        ConfirmActionButton.onClick.RemoveListener(OnConfirmAction);
        CancelButton.onClick.RemoveListener(OnCancelAction);
    }

    protected override void OnDialogShow()
    {

    }

    protected override void OnDialogHide()
    {
    }

    /// <summary>
    /// Nothing happens unless the account is logged in. The string has no zero padding, and
    /// TryParse rejects impossible days, such as a 31st in a 30-day month. Such days show the same
    /// toast as a future date. Only a valid past date is saved under "birth" and closes the dialog.
    /// </summary>
    private void OnConfirmAction()
    {
        if (!SingletonSuperMono<AccountManager>.Instance.IsLogin) return;

        string time = YearNum.ToString() + "-" + MonthNum.ToString() + "-" + DayNum.ToString();
        DateTime t;
        if (DateTime.TryParse(time + " 00:00:00", out t))
        {
            if (DateTime.Now < t)
            {
                Toast.Instance.ShowToast("请选择正确日期", 3f);
            }
            else
            {
                SingletonSuperMono<AccountManager>.Instance.UpdateUserInfoData("birth", time);
                SingletonSuperMono<DialogManager>.Instance.HideDialog();
            }
        }
        else
        {
            Toast.Instance.ShowToast("请选择正确日期", 3f);
        }
    }
    private void OnCancelAction()
    {
        CancelAction?.Invoke();
    }

    /// <summary>
    /// Picker index 0 maps to year 1900, and to month or day 1.
    /// </summary>
    public void SetYearText(int i)
    {
        YearNum = 1900 + i;
    }

    public void SetMonthText(int i)
    {
        MonthNum = 1 + i;
    }

    public void SetDayText(int i)
    {
        DayNum = 1 + i;
    }

}
