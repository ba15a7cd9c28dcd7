// The start example's part for the membership page and the purchase history: the prefab content
// their blank placeholders lack.
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using MGP_CardBoard.Window;

public static partial class StartScene
{
    /// <summary>Puts the children under the parent, as the prefab nests them.</summary>
    private static void Under(Component parent, params Component[] children)
    {
        foreach (Component child in children) child.transform.SetParent(parent.transform, false);
    }

    /// <summary>The membership page's payment part: the goods, price and pay-way rows (a hidden toggle row
    /// template in one group) and the send button on its main panel, the membership and content goods styles
    /// (each under its own holder: prize, good_name, authentime), and the wait, unknown, failed and success
    /// screens, each with its topbar/backBtn and content/goodsname and its own buttons.</summary>
    public static void MemberShipWindowPrefab()
    {
        PaymentCompanet pay = Resources.Load<MemberShipWindow>("Window/MemberShipWindow").paymentCompanet;
        Transform main = pay.goMain.transform;
        Under(main, pay.prize, pay.goodsName, pay.BtnSend, pay.BtnSendMovie, pay.BtnExit, pay.PayWayTemplate.transform);
        pay.PayWayTemplate.AddComponent<Toggle>().group = main.gameObject.AddComponent<ToggleGroup>();
        Part("payName", pay.PayWayTemplate.transform, typeof(Text));
        pay.PayWayTemplate.SetActive(false);
        foreach (GameObject style in new[] { pay.VipGoodStyle, pay.POMSGoodStyle })
        {
            style.transform.SetParent(Part(style.name + "Holder", main).transform, false);
            Part("prize", style.transform, typeof(Text));
            Part("good_name", style.transform, typeof(Text));
        }
        Part("authentime", pay.POMSGoodStyle.transform, typeof(Text));
        foreach (GameObject screen in new[] { pay.PayWaitDialog, pay.PayResultUnKnow, pay.PayFailedDialog, pay.PaySuccessDialog })
        {
            Part("backBtn", Part("topbar", screen.transform).transform, typeof(Button));
            Part("goodsname", Part("content", screen.transform).transform, typeof(Text));
            screen.SetActive(false);
        }
        Under(pay.PayWaitDialog.transform, pay.WaittingPic.transform);
        Under(pay.PayResultUnKnow.transform, pay.PayUnKnowBack, pay.PayUnKnowAlreadyPayBtn);
        Under(pay.PayFailedDialog.transform, pay.PayFailedBackBtn);
        Under(pay.PaySuccessDialog.transform, pay.BtnSuccessComfirm);
    }

    /// <summary>The purchase history: the two tabs (a check graphic each, in one group), the two scrollers (a ScrollRect and an
    /// Image each, a view of several order rows) with their typed cell prefabs (the programme cell's
    /// name and time are buttons), and the unsubscribe prompts, the empty, no-network and iOS notes,
    /// each holding its own buttons and texts and starting hidden.</summary>
    private static void PurchaseHistoryWindowPrefab()
    {
        PurchaseHistoryWindow window = Resources.Load<PurchaseHistoryWindow>("Window/PurchaseHistoryWindow");
        ToggleGroup tabs = window.gameObject.AddComponent<ToggleGroup>();
        tabs.allowSwitchOff = true;
        foreach (Toggle tab in new[] { window.toggleMember, window.toggleProgram })
        {
            tab.graphic = Part("checkmark", tab.transform, typeof(Image)).GetComponent<Image>();
            tab.group = tabs;
        }
        Under(window.toggleProgram, window.toggleProgramText);
        foreach (EnhancedScroller scroller in new[] { window.purchasedScroller, window.purchaseProgramScroller })
        {
            scroller.gameObject.AddComponent<Image>();
            scroller.gameObject.AddComponent<ScrollRect>();
            ((RectTransform)scroller.transform).sizeDelta = new Vector2(1080, 1500);
        }
        UnityEngine.Object.DestroyImmediate(window.purchasedMemberItem.gameObject, true);
        UnityEngine.Object.DestroyImmediate(window.purchasedProgramItem.gameObject, true);
        window.purchasedMemberItem = Resources.Load<PurchasedMemberItem>("PurchasedMemberItem");
        PurchasedProgramItem programCell = Resources.Load<PurchasedProgramItem>("PurchasedProgramItem");
        programCell.videoNameTxt.gameObject.AddComponent<Button>();
        programCell.endTimeTxt.gameObject.AddComponent<Button>();
        window.purchasedProgramItem = programCell;
        Under(window.MemberPreUnsubscribeRoot.transform, window.buttonPromptCancle, window.buttonPromptConfirm);
        Under(window.MemberUnsubscribeRoot.transform, window.textUserMobile, window.smsCodeTextField, window.buttonUnsubscribeGetSms,
            window.buttonUnsubscribeCancle, window.buttonUnsubscribeConfirm);
        Under(window.UnsubscribeSucceed.transform, window.buttonUnsubscribeSucceed);
        Under(window.iosUnsubscribeAlertView.transform, window.iosAlertViewBtn);
        Under(window.emptyGameObj.transform, window.emptyText);
        Under(window.noNetObj.transform, window.noNetRefreshButton);
        foreach (GameObject hidden in new[] { window.iosUnsubscribeAlertView, window.emptyGameObj })
            hidden.SetActive(false);
    }
}
