/*
 * Waiting state. On entry it starts PaymentBusiness's timer, swaps the main panel for the wait
 * panel and shows the goods name. Each tick, once the timer exists and has stopped, it switches to
 * the unknown-result state.
 */
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WaittingResultState:MonoBehaviour,IState<PaymentCompanet>
{
	public PaymentCompanet StateReference { get; set; }
	public void OnStateBreathe()
	{
		if (PaymentBusiness.Instance.timer!=null&&!PaymentBusiness.Instance.timer.IsRunning)
		{
			StateReference.ChangeStatue(ePayment.Unkonw);
		}
	}

	public void OnStateEnter()
	{
		
		PaymentBusiness.Instance.TimerStart();
		StateReference.goMain.gameObject.SetActive(false);
		StateReference.ShowWaitPanle(true);
		
		
		Text goodName = StateReference.PayWaitDialog.transform.Find("content").Find("goodsname")
			.GetComponent<Text>();
		goodName.text = PaymentBusiness.Instance.CurGoodsInfo.properties.productName;
    }

	public void OnStateExit()
	{
		StateReference.PayWaitDialog.SetActive(false);
	}
}
