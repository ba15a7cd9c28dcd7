/*
 * Shows a permission prompt dialog. Init stores the confirm and cancel callbacks and fills the
 * title and description from a type code. InitDialog wires both buttons to forward clicks to those
 * callbacks, and ReleaseDialog unwires them. Init can run before or after InitDialog, because the
 * click handlers read the callback fields only when a button is pressed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AudioPerssionDialog : DialogBase
{
    public Text describeText;
    public Text confirmText;
    public Text cancelText;

    public Button confirm;
    public Button cancel;
    private Action onConfirmClick;
    private Action onCancelClick;

    public Text title;

    /// <summary>
    /// Type 0, 1 and 2 each pick a preset title and description for the recording, storage and
    /// location permission prompts. Any other value writes empty strings to both labels.
    /// </summary>
    public void Init(string describetext, string confirmStr, Action onConfirmClick, string cancelStr, Action onCancelClick,int type)
    {
        this.onConfirmClick = onConfirmClick;
        this.onCancelClick = onCancelClick;
        string tstr = "";
        string lstr = "";

        switch (type)
        {
            case 0:
                tstr = "开启语音输入";
                lstr = "需要获取手机录音权限才能正常使用语音输入功能";
                break;
            case 1:
                tstr = "开启存储输入";
                lstr = "需要获取手机存储权限才能正常使用视频缓存功能";
                break;
            case 2:
                tstr = "开启定位";
                lstr = "需要获取手机定位权限才能正常使用手柄进程操作";
                break;
        }

        title.text = tstr;
        describeText.text = lstr;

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

    private void OnConfirmClick()
    {
        onConfirmClick?.Invoke();
    }

    private void OnCancelClick()
    {
        onCancelClick?.Invoke();
    }

    private void ClearText()
    {

    }
}
