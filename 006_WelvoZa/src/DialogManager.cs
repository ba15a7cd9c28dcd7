/*
 * Keeps at most one dialog on screen. Each enum maps to a prefab name, and the prefab is loaded
 * from Resources on first use and cached. Showing a dialog hides the previous one, reparents the
 * new one under a canvas found by name and stretches it to fill that canvas. Every typed helper
 * calls ShowDialog first and then the dialog's Init with texts and callbacks, so a dialog is made
 * visible before its content is filled in. Init must run before any show, because the name table
 * starts empty.
 */
using IxvoRa.Class;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LANMETO.Engine;

public class DialogManager : SingletonSuperMono<DialogManager>
{

    /// <summary>
    /// Holds prefab names relative to GlobalDefine.DialogPath. Init fills it, and a second Init
    /// call throws because Dictionary.Add rejects duplicate keys.
    /// </summary>
    private Dictionary<DialogEnum, string> dialogNameDic = new Dictionary<DialogEnum, string>();
    /// <summary>
    /// Holds one instance per enum, reused across shows, so InitDialog runs only when an instance
    /// is created.
    /// </summary>
    private Dictionary<DialogEnum, DialogBase> cachedDialog = new Dictionary<DialogEnum, DialogBase>();

    /// <summary>
    /// Set by Init, but ShowDialog replaces it on every call with a canvas looked up by name.
    /// </summary>
    private Transform dialogRoot;
    [HideInInspector] public DialogBase currentDialog;

    public void Init(Transform _dialogRoot)
    {
        dialogRoot = _dialogRoot;
        dialogNameDic.Add(DialogEnum.SINGLE_BUTTON, "SingleBtnDialog");
        dialogNameDic.Add(DialogEnum.DOUBLE_BUTTON, "DoubleBtnDialog");
        dialogNameDic.Add(DialogEnum.FREETIP_DIALOG, "SingleBtnDialogNew");
        dialogNameDic.Add(DialogEnum.SENDMSG_DIALOG, "SingleBtnDialogNew2");
        dialogNameDic.Add(DialogEnum.ACTIONSHEET, "ActionSheet");
        dialogNameDic.Add(DialogEnum.DATEPICKER, "DatePicker");
        dialogNameDic.Add(DialogEnum.PAYMENT, "PaymentDialog");
        dialogNameDic.Add(DialogEnum.PURCHASEHISTORY, "purchaseHistoryDialog");
        dialogNameDic.Add(DialogEnum.AGREEMENT_DIALOG, "AgreementDialog");
        dialogNameDic.Add(DialogEnum.APPOINTMENT, "AppointmentDetailsDialog");
        dialogNameDic.Add(DialogEnum.DOUBLE_BUTTON_BLACK, "DoubleBtnDialogBlack");
        dialogNameDic.Add(DialogEnum.AUDIO_PERSSION_DIALOG, "AudioPerssionDialog");
        dialogNameDic.Add(DialogEnum.STORAGE_PERSSION_DIALOG, "StoragePerssionDialog");
        dialogNameDic.Add(DialogEnum.PROGRESS_CANCELABLE_DIALOG, "CancelableProgressDialog");
        dialogNameDic.Add(DialogEnum.PROGRESS_DIALOG, "ProgressDialog");
    }

    private DialogBase GetDialogFromDialogEnum(DialogEnum dialogEnum)
    {
        // An enum missing from the table gives null.
        if (!dialogNameDic.ContainsKey(dialogEnum)) return null;
        string prefabName = dialogNameDic[dialogEnum];
        
        DialogBase dialog = null;

        if (cachedDialog.ContainsKey(dialogEnum))
            dialog = cachedDialog[dialogEnum];

        // Unity's overloaded equality makes a destroyed cached dialog compare as null, so it is
        // loaded and created again here.
        if (dialog == null)
        {
            // The prefab path is DialogPath followed by the table name. InitDialog runs before
            // caching, and before the dialog is parented or shown.
            dialog = Instantiate(Resources.Load<DialogBase>(GlobalDefine.DialogPath + prefabName));
            dialog.InitDialog();
            cachedDialog[dialogEnum] = dialog;
        }
        return dialog;
    }

    public T ShowDialog<T>(DialogEnum dialogEnum) where T : DialogBase
    {
        return ShowDialog<T>(dialogEnum, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    public T ShowDialog<T>(DialogEnum dialogEnum, Vector3 localPosition, Quaternion localRotation, Vector3 localScale) where T : DialogBase
    {
        // Hiding the previous dialog first keeps only one dialog current.
        if (currentDialog != null)
        {
            currentDialog.HideDialog();
            currentDialog = null;
        }

        DialogBase dialog = GetDialogFromDialogEnum(dialogEnum);
        currentDialog = dialog;
        // Dialog prefabs need a RectTransform, since the layout below works on it.
        RectTransform rectTransform = dialog.GetComponent<RectTransform>();

        // In VR mode the dialog is parented to MSCanvasSpace, otherwise to DialogCanvas. The
        // lookup by name runs on each show.
        if (LanmetoManager.SDK.IsVRMode)
        {
            dialogRoot = GameObject.Find("MSCanvasSpace").transform; 
        }
        else
        {
            dialogRoot = GameObject.Find("DialogCanvas").transform; 
        }

        rectTransform.SetParent(dialogRoot);
        rectTransform.localPosition = localPosition;
        rectTransform.localRotation = localRotation;
        rectTransform.localScale = localScale;

        // Zero insets and sizes on all four edges leave anchoredPosition and sizeDelta at zero.
        // With the anchors then set to (0,0) and (1,1), the dialog exactly covers its parent,
        // which overrides the x and y of localPosition set above.
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
        rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
        rectTransform.anchorMax = Vector2.one;
        rectTransform.anchorMin = Vector2.zero;
        // The last sibling draws on top of the canvas's other children.
        rectTransform.SetAsLastSibling();
        dialog.ShowDialog();
        // The cast gives null if the prefab's component is not a T.
        return currentDialog as T;
    }

    /// <summary>
    /// The untitled variant passes an empty title.
    /// </summary>
    public void ShowDialogDouble(string describeText, Action confirmClick, Action cancelClick, string yesString = "是", string noString = "否")
    {
        ShowDialogDouble("", describeText, confirmClick, cancelClick, yesString, noString);
    }

    /// <summary>
    /// Forwards to the private overload below with zero position, identity rotation and unit scale.
    /// </summary>
    public void ShowDialogDouble(string title, string describeText, Action confirmClick, Action cancelClick, string yesString = "是", string noString = "否")
    {
        ShowDialogDouble(title, describeText, confirmClick, cancelClick, yesString, noString, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    /// <summary>
    /// Hands customView and changeBackgroupAsCustomView to the double-button dialog's Init in place
    /// of title and description texts.
    /// </summary>
    public void ShowDialogDouble(GameObject customView, Action confirmClick = null, Action cancelClick = null,
        string yesString = "是", string noString = "否", bool changeBackgroupAsCustomView = false)
    {
        DoubleButtonDialog dialog = ShowDialog<DoubleButtonDialog>(DialogEnum.DOUBLE_BUTTON, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(customView, yesString, confirmClick, noString, cancelClick, changeBackgroupAsCustomView);
    }

    public void ShowDialogDoubleBlack(string describeText, Action confirmClick, Action cancelClick, string yesString = "确定", string noString = "取消")
    {
        ShowDialogDoubleBlack("", describeText, confirmClick, cancelClick, yesString, noString);
    }

    /// <summary>
    /// Uses the same DoubleButtonDialog type and Init as the plain double dialog, but builds it
    /// from the DOUBLE_BUTTON_BLACK prefab with its own default labels.
    /// </summary>
    public void ShowDialogDoubleBlack(string title, string describeText, Action confirmClick, Action cancelClick, string yesString = "确定", string noString = "取消")
    {
        DoubleButtonDialog dialog = ShowDialog<DoubleButtonDialog>(DialogEnum.DOUBLE_BUTTON_BLACK, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(title, describeText, yesString, confirmClick, noString, cancelClick);
    }

    public void ShowDialogSingle(string describeText, Action confirmClick, string yesString)
    {
        SingleButtonDialog dialog = ShowDialog<SingleButtonDialog>(DialogEnum.SINGLE_BUTTON, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(describeText, yesString, confirmClick);
    }

    public void ShowDialogSingleFreeTip(string describeText, Action confirmClick, string yesString)
    {
        SingleButtonDialogFreeTip dialog = ShowDialog<SingleButtonDialogFreeTip>(DialogEnum.FREETIP_DIALOG, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(describeText, yesString, confirmClick);
    }

    /// <summary>
    /// The two permission helpers return the dialog so the caller can keep a reference to it. The
    /// audio one also forwards type to Init.
    /// </summary>
    public AudioPerssionDialog ShowDialogAudioPerssion(string describeText, Action confirmClick, Action cancelClick, string yesString, string noString, int type)
    {
        AudioPerssionDialog dialog = ShowDialog<AudioPerssionDialog>(DialogEnum.AUDIO_PERSSION_DIALOG, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(describeText, yesString, confirmClick, noString, cancelClick, type);
        return dialog;
    }

    public StoragePerssionDialog ShowDialogStoragePerssion(string describeText, Action confirmClick, Action cancelClick, string yesString, string noString)
    {
        StoragePerssionDialog dialog = ShowDialog<StoragePerssionDialog>(DialogEnum.STORAGE_PERSSION_DIALOG, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(describeText, yesString, confirmClick, noString, cancelClick);
        return dialog;
    }

    public void ShowDialogSingleSendMsg(string describeText, Action confirmClick, string yesString)
    {
        SingleButtonDialogSendMsg dialog = ShowDialog<SingleButtonDialogSendMsg>(DialogEnum.SENDMSG_DIALOG, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(describeText, yesString, confirmClick);
    }

    /// <summary>
    /// Only the private overloads take a placement. The public ones pass zero position, identity
    /// rotation and unit scale.
    /// </summary>
    private void ShowDialogDouble(string title, string describeText, Action confirmClick, Action cancelClick, string yesString, string noString, 
        Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        DoubleButtonDialog dialog = ShowDialog<DoubleButtonDialog>(DialogEnum.DOUBLE_BUTTON, localPosition, localRotation, localScale);
        dialog.Init(title, describeText, yesString, confirmClick, noString, cancelClick);
    }

    public void ShowActionSheet(string firstActionText, string secondActionText, string cancelText,
        Action firstAction, Action secondAction, Action cancelAction)
    {
        ShowActionSheet(firstActionText, secondActionText, cancelText, firstAction, secondAction, cancelAction, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    private void ShowActionSheet(string firstActionText, string secondActionText, string cancelText,
        Action firstAction, Action secondAction, Action cancelAction, 
        Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        ActionSheetDialog dialog = ShowDialog<ActionSheetDialog>(DialogEnum.ACTIONSHEET, localPosition, localRotation, localScale);
        dialog.Init(firstActionText, secondActionText, cancelText, firstAction, secondAction, cancelAction);
    }

    /// <summary>
    /// Passes firstAction to the picker as its confirm action.
    /// </summary>
    public void ShowDatePicker(Action firstAction, Action cancelAction)
    {
        ShowDatePicker(firstAction, cancelAction, Vector3.zero, Quaternion.identity, Vector3.one);
    }

    private void ShowDatePicker(Action firstAction, Action cancelAction, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        DatePickerDialog dialog = ShowDialog<DatePickerDialog>(DialogEnum.DATEPICKER, localPosition, localRotation, localScale);
        dialog.Init(firstAction, cancelAction);
    }

    public void ShowAgreementDialog()
    {
        ShowAgreementDialog(Vector3.zero, Quaternion.identity, Vector3.one);
    }

    private void ShowAgreementDialog(Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        AgreementDialog dialog = ShowDialog<AgreementDialog>(DialogEnum.AGREEMENT_DIALOG, localPosition, localRotation, localScale);
        dialog.Init();
    }

    /// <summary>
    /// The progress helpers return the dialog so the caller can keep feeding progress to it.
    /// </summary>
    public ProgressDialog ShowProgressDialog(string message = "", string progressMsg = "", ProgressDialog.ProgressBarStyle style = ProgressDialog.ProgressBarStyle.Loading)
    {
        ProgressDialog dialog = ShowDialog<ProgressDialog>(DialogEnum.PROGRESS_DIALOG, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(style, message, progressMsg);
        return dialog;
    }

    /// <summary>
    /// Wires cancelCallback to the cancel button for this show only, since hiding that dialog
    /// removes all its cancel listeners.
    /// </summary>
    public CancelableProgressDialog ShowCancelableProgressDialog(string message = "", string progressMsg = "", UnityAction cancelCallback = null)
    {
        CancelableProgressDialog dialog = ShowDialog<CancelableProgressDialog>(DialogEnum.PROGRESS_CANCELABLE_DIALOG, Vector3.zero, Quaternion.identity, Vector3.one);
        dialog.Init(message, progressMsg, cancelCallback);
        return dialog;
    }

    #region hide dialog
    /// <summary>
    /// Hides and forgets the current dialog, or does nothing when none is shown. The instance stays
    /// in the cache for the next show.
    /// </summary>
    public void HideDialog()
    {
        if (currentDialog != null)
        {
            currentDialog.HideDialog();
            currentDialog = null;
        }
    }
    #endregion

    #region 获取dialog的状态
    /// <summary>
    /// True while currentDialog is set, that is, from a show until HideDialog here.
    /// </summary>
    public bool HasActiveDialog()
    {
        return (currentDialog != null);
    }
    #endregion
}
