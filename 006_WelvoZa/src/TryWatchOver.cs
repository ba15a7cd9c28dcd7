/*
 * Shows the end-of-trial prompt over a video and routes its two buttons. SetPlayUrlModel sets the
 * title, right-button label, colors and sprites for three cases: not logged in, logged in with a
 * package in the single-order set, or logged in otherwise. OnRightButtonClick repeats the same
 * split to open login, PurchaseAction or OpenMembershipAction. The left button hides the prompt
 * and goes back.
 */
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

public class TryWatchOver : MonoBehaviour
{
    public Text TitleText;
	public Button Left_Button;
    public Button Right_Button;
	public Text LeftButtonText;
	public Text RightButtonText;
	public Image LeftButtonImage;
	public Image RightButtonImage;
	/// <summary>
	/// Invoked only when set; a null action makes the right button do nothing in that case.
	/// </summary>
	public System.Action PurchaseAction;
	public System.Action OpenMembershipAction;

	private VideoPlayUrlModel playUrlModel;
	public bool IsShowTryWatchOver() 
	{
		// this == null uses Unity's overloaded equality, so a destroyed component reports false
		// instead of throwing.
		if (this == null|| this.gameObject == null) 
		{
			return false;
		}

		return this.gameObject.activeInHierarchy;
	}

	public void ShowTryWatchOver()
	{
		this.gameObject.SetActive (true);
	}
	public void hideTryWatcgOver ()
	{
		this.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start ()
    {
		Left_Button.onClick.AddListener(OnLeftButtonClick);
		Right_Button.onClick.AddListener(OnRightButtonClick);
	}

	private void OnDestroy() {
		Left_Button.onClick.RemoveListener(OnLeftButtonClick);
		Right_Button.onClick.RemoveListener(OnRightButtonClick);
	}

	/// <summary>
	/// When the user is logged in, this must be called before the right button is clicked, because
	/// the click reads playUrlModel.Content.
	/// </summary>
	public void SetPlayUrlModel(VideoPlayUrlModel playUrlModel)
	{
		this.playUrlModel = playUrlModel;
		if (!AccountManager.Instance.IsLogin)
		{
			TitleText.text = "试看结束，登录后查看完整视频";
			RightButtonText.text = "登录";
			Color textColor1 = Color.white;
			ColorUtility.TryParseHtmlString("#22AAF7", out textColor1);
			LeftButtonText.color = textColor1;
			RightButtonText.color = Color.white;

			LeftButtonImage.sprite = Resources.Load<Sprite>("UIImage/common/btn_qx_72");
			RightButtonImage.sprite = Resources.Load<Sprite>("UIImage/common/btn_sx.9");
		}
		else
		{
			// Packages in PACKIDS_SINGLEORDER get purchase wording; all others get membership
			// wording.
			if (GlobalConstant.PACKIDS_SINGLEORDER.Contains (playUrlModel.Content.PrdPackageId))
			{
				TitleText.text = "试看结束，购买此片立即观看完整视频";
				RightButtonText.text = "去购买";
			}
			else
			{
				TitleText.text = "试看结束，开通会员立即观看完整视频";
				RightButtonText.text = "去开通";
			}

			Color textColor1 = Color.white;
			ColorUtility.TryParseHtmlString("#D7AB8E", out textColor1);
			LeftButtonText.color = textColor1;

			Color textColor2 = Color.white;
			ColorUtility.TryParseHtmlString("#5A3119", out textColor2);
			RightButtonText.color = textColor2;


			LeftButtonImage.sprite = Resources.Load<Sprite>("UIImage/common/btn_qxgm.9");
			RightButtonImage.sprite = Resources.Load<Sprite>("UIImage/common/btn_ljzf.9");
		}
	}

	private void OnLeftButtonClick()
	{
		hideTryWatcgOver();
		VideoWindowManager.Instance.Back();
	}
	private void OnRightButtonClick()
	{
		if (!AccountManager.Instance.IsLogin)
		{
			MGVRRouter.PushToLogin();
		}
		else
		{
			if (GlobalConstant.PACKIDS_SINGLEORDER.Contains (playUrlModel.Content.PrdPackageId))
			{
				if (PurchaseAction != null)
					PurchaseAction();
			}
			else
			{
				if (OpenMembershipAction != null)
					OpenMembershipAction();			
			} 
		}
	}
}
