/*
 * State shown when a payment's outcome stays unknown. On entry it swaps the main payment panel for
 * the unknown-result panel and fills in its back button and goods name. It looks up these children
 * once and keeps them in fields for later entries.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

public class PayResultUnknow : IState<PaymentCompanet>
{
    private Button BtnBack;
    private Text TextName;

    public PaymentCompanet StateReference { get; set; }

    public void OnStateBreathe() { }

    public void OnStateEnter()
    {
        StateReference.PayResultUnKnow.SetActive(true);
        StateReference.goMain.gameObject.SetActive(false);
        if (BtnBack == null)
        {
            BtnBack = StateReference.PayResultUnKnow.transform
                .Find("topbar")
                .Find("backBtn")
                .GetComponent<Button>();
        }
        // Assigns BtnExit's click event object itself, so this back button runs the same listeners
        // as the exit button, including Exit.
        BtnBack.onClick = StateReference.BtnExit.onClick;

        if (TextName == null)
        {
            TextName = StateReference.PayResultUnKnow.transform
                .Find("content")
                .Find("goodsname")
                .GetComponent<Text>();
        }
        TextName.text = PaymentBusiness.Instance.CurGoodsInfo.properties.productName;
    }

    public void OnStateExit() { }
}
