/*
 * Dialog shown when a video preview ends. It offers either a purchase of the single title or a
 * membership, plus a replay button. Init chooses the mode from the content's package id: ids in
 * the single-order list get a purchase prompt with a price, and all other ids get the membership
 * prompt. The pay button calls GotoPayAction or GotoMemberShipAction depending on the mode, and
 * replay hides the dialog before calling RePlayVideoAction.
 */
using System;
using WelvoZa;
using IxvoRa;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;
using CyriNia;
using LitJson;

public class TryItEndDialog : DialogBase
{
    public Button buttonGoPay;
    public Button replayButton;
    public Text textTips;
    public Text textPay;
    
    public RectTransform backgroundTransform;
    public RectTransform tipTextTransform;
    public RectTransform buttonParentTransform;
    
    private const int topSpace = 50;
    private const int mideSpace = 40;
    private const int bottomSpace = 50;

    public Action GotoMemberShipAction;
    public Action GotoPayAction;
    public Action RePlayVideoAction;
    
    /// <summary>
    /// Defaults to Vip, so if the dialog is shown before Init, the pay button goes to the
    /// membership action.
    /// </summary>
    private DialogType dialogType = DialogType.Vip;
    
    public void Init(VideoPlayUrlModel playUrlModel)
    {
        if (GlobalConstant.PACKIDS_SINGLEORDER.Contains(playUrlModel.Content.PrdPackageId))
        {
            dialogType = DialogType.POMS_PACKID;
            textTips.text = "试看结束，应版权方要求，观看整部需购买";
            // The price comes from PaymentBusiness for the MOVIE pay type.
            textPay.text = $"{PaymentBusiness.Instance.GetPrize(PayType.MOVIE)}元购买本片";
        }
        else
        {
            dialogType = DialogType.Vip;
            textTips.text = "试看结束，应版权方要求，继续观看需开通会员";
            textPay.text = "开通会员";
        }
    }
    
    public override void InitDialog()
    {
        
    }

    public override void ReleaseDialog()
    {

    }
    
    private void GotoMemberShipPage()
    {
        if (GotoMemberShipAction != null)
        {
            GotoMemberShipAction();
        }
    }

    private void GoPay()
    {
        if (dialogType == DialogType.Vip)
        {
            GotoMemberShipPage();
            return;
        }
        
        if (GotoPayAction != null)
        {
            GotoPayAction();
        }
        
    }
    
    
    protected override void OnDialogShow()
    {
        // Listeners are added here and removed in OnDialogHide, so each show and hide pair leaves
        // one subscription per button.
        gameObject.SetActive(true);
        buttonGoPay.onClick.AddListener(GoPay);
        replayButton.onClick.AddListener(Replay);
    }

    protected override void OnDialogHide()
    {
        gameObject.SetActive(false);
        buttonGoPay.onClick.RemoveListener(GoPay);
        replayButton.onClick.RemoveListener(Replay);
    }
    
    private void Replay()
    {
        HideDialog();
        if (RePlayVideoAction != null)
        {
            RePlayVideoAction();
        }
    }

    enum DialogType
    {
        Vip,
        POMS_PACKID,
    }
}
