/*
 * State that shows the outcome of a payment. It hides the main panel and, by
 * StateReference.isPaySuccess, opens either the success or the failed dialog, setting its back
 * button and goods name. Child lookups are cached per dialog, and leaving the state hides both
 * dialogs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowResultState:IState<PaymentCompanet>
{
	private Button BtnBackSuccess;
	private Text TextNameSuccess;
	
	private Button BtnBackFail;
	private Text TextNameFail;
	public PaymentCompanet StateReference { get; set; }

	public void OnStateBreathe()
	{

	}

	public void OnStateEnter()
	{
		
		StateReference.goMain.gameObject.SetActive(false);
		
		// ShowResultDialog sets this flag before it changes to this state.
		if (StateReference.isPaySuccess)
		{
			StateReference.PaySuccessDialog.SetActive(true);
			if (BtnBackSuccess == null)
			{
				BtnBackSuccess=StateReference.PaySuccessDialog.transform.Find("topbar").Find("backBtn").GetComponent<Button>();
			}
			// Shares BtnExit's click event object, so back runs Exit just as the exit button does.
			BtnBackSuccess.onClick = StateReference.BtnExit.onClick;
			if (TextNameSuccess == null)
			{
				TextNameSuccess = StateReference.PaySuccessDialog.transform.Find("content").Find("goodsname")
					.GetComponent<Text>();
			}

			TextNameSuccess.text = PaymentBusiness.Instance.CurGoodsInfo.properties.productName;

		}
		else
		{
			StateReference.PayFailedDialog.SetActive(true);
			if (BtnBackFail == null)
			{
				BtnBackFail=StateReference.PayFailedDialog.transform.Find("topbar").Find("backBtn").GetComponent<Button>();
			}
			BtnBackFail.onClick = StateReference.BtnExit.onClick;
			if (TextNameFail == null)
			{
				TextNameFail = StateReference.PayFailedDialog.transform.Find("content").Find("goodsname")
					.GetComponent<Text>();
			}

			TextNameFail.text = PaymentBusiness.Instance.CurGoodsInfo.properties.productName;
		}
    }

	public void OnStateExit()
	{
		StateReference.PaySuccessDialog.SetActive(false);
		StateReference.PayFailedDialog.SetActive(false);
	}
}
