/*
 * Shows a message that the video must be bought outside this mode, worded by whether the product
 * id is in the single-order list, and offers a button that hides this dialog and opens the exit
 * dialog. The goto listener is added on show and removed on hide, and show returns early when the
 * dialog is already visible so the listener isn't added twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardboardPurchaseDialog : MonoBehaviour {
    private enum CardboardPurchaseDialogType
    {
        Paid_Video_Type = 0,
        Paid_MemberShip_Type = 1
    }

    public Text contentText;

    public Button gotoButton;

    public ExitCardboardDialog exitCardboardDialog;

    private CardboardPurchaseDialogType currentDialogType;

    private string currentPrdId = "";

    public void OnDialogShow(string prdId)
    {
        if (gameObject.activeInHierarchy) { return; }
        gotoButton.onClick.AddListener(OnGotoButtonDidAction);

        gameObject.SetActive(true);

        // A null id picks the paid-video text and leaves currentPrdId unchanged.
        if (prdId != null){
            currentPrdId = prdId;
            currentDialogType = GlobalConstant.PACKIDS_SINGLEORDER.Contains(currentPrdId) ?
                CardboardPurchaseDialogType.Paid_Video_Type : CardboardPurchaseDialogType.Paid_MemberShip_Type;
        }else{
            currentDialogType = CardboardPurchaseDialogType.Paid_Video_Type;
        }

        if (currentDialogType == CardboardPurchaseDialogType.Paid_MemberShip_Type)
        {
            contentText.text = "会员专享，请进入裸眼模式购买";
        }
        else
        {
            contentText.text = "付费视频，请进入裸眼模式购买";
        }
    }
    public void OnDialogHide()
    {
        currentPrdId = "";
        gameObject.SetActive(false);
        gotoButton.onClick.RemoveListener(OnGotoButtonDidAction);
    }
    private void OnGotoButtonDidAction()
    {
        OnDialogHide();
        exitCardboardDialog.OnDialogShow();
    }
}
