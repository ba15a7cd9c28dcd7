/*
 * Drives a payment dialog that shows the logged-in user, lists the payment options for the current
 * goods, creates an order for the chosen option, then switches to a panel saying an SMS was sent.
 * OnDialogShow gets the PaymentBusiness, stops if no one is logged in, fills in user details,
 * requests pricing, and wires up the button and business callbacks. OnDialogHide removes the
 * button listeners and the order handlers. When pricing succeeds, ShowPayWay builds one toggle per
 * bid, and the send button turns the selected toggle's index into an order request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using IxvoRa.Class;

public class PaymentDialog : DialogBase
{
    public GameObject goMain;
    public GameObject goDialog;
    public Text userName;
    public Text phoneNum;
    public RawImage uerImage;
    public Text prize;
    public Text goodsName;

    public Button BtnSend;
    public Button BtnCancle;
    public Button BtnExit;
    public Button BtnRedo;
    public GameObject PayWayTemplate;

    public Text SmsText;

    /// <summary>
    /// Fetched on the first show and reused on later shows.
    /// </summary>
    PaymentBusiness PaymentBusiness;
    DetailUserInfoDataValueObject m_Userinfo;

    List<GameObject> payWays = new List<GameObject>();
    int SelectIndex;
    /// <summary>
    /// The running resend countdown; null means none is running, which ShowMsgDialog checks before
    /// resetting the button label.
    /// </summary>
    Coroutine redoCor = null;
    /// <summary>
    /// Set when an order request goes out and cleared by either order callback or on hide, so a
    /// second request can't be sent meanwhile.
    /// </summary>
    bool isOrderCreating;

    public override void InitDialog()
    {

    }

    public override void ReleaseDialog()
    {
    }


    protected override void OnDialogShow()
    {

        if (PaymentBusiness == null)
        {
            PaymentBusiness = Singleton<BusinessManager>.Instance.GetBusiness<PaymentBusiness>(BusinessName.PaymentBusiness);
        }

        // If no one is logged in, the dialog deactivates before any listener is added.
        if (!PaymentBusiness.CheckIsLogin())
        {
            Singleton<WindowManager>.Instance.ShowToast("用户未登录", 3, -20, null);
            Debug.Log("用户未登录");
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        SetUserMsg();

        GetGoodInfo();
        // Listeners are added on every show and removed in OnDialogHide; without that removal,
        // each show would stack another handler.
        BtnSend.onClick.AddListener(CreateOrderAndSend);
        BtnCancle.onClick.AddListener(Cancle);
        BtnExit.onClick.AddListener(Exit);
        BtnRedo.onClick.AddListener(RedoSend);

        // Assigned rather than added, so this replaces any earlier pricing handler.
        PaymentBusiness.OnGetSalesPricingSuccess = ShowPayWay;
        PaymentBusiness.OnOrderCreateSuccess += ShowMsgDialog;
        PaymentBusiness.OnOrderCreateFailed += RecoverCreatOrderBtn;

        goMain.SetActive(true);
        goDialog.SetActive(false);
        LormeroInputManager.Instance.RegistBackKey(BackKeyCode.Back,()=> { Singleton<WindowManager>.Instance.HideDialog(); });
    }

    protected override void OnDialogHide()
    {
        PaymentBusiness.OnOrderCreateSuccess -= ShowMsgDialog;
        PaymentBusiness.OnOrderCreateFailed -= RecoverCreatOrderBtn;
        isOrderCreating = false;

        BtnSend.onClick.RemoveListener(CreateOrderAndSend);
        BtnCancle.onClick.RemoveListener(Cancle);
        BtnExit.onClick.RemoveListener(Exit);
        BtnRedo.onClick.RemoveListener(RedoSend);
        this.gameObject.SetActive(false);
    }

    void SetUserMsg()
    {
        m_Userinfo = PaymentBusiness.GetLoginInfo();
        LoginBusiness lb = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if (m_Userinfo == null)
        {
            Debug.LogError("KLM : Pay but NotLogin");
            return;
        }
        userName.text = string.Format("用户:{0}", m_Userinfo.sname);
        // Masks four digits after the first four, e.g. 13812345678 becomes 1381****5678.
        if (m_Userinfo.mobile.Length >= 11)
            phoneNum.text = m_Userinfo.mobile.Replace(m_Userinfo.mobile.Substring(4, 4), "****");
        else
        {
            // Used when the primary mobile is shorter than 11 characters; if this one is short
            // too, the phone text is left unchanged.
            string secondaryMobile = lb.SecondaryToken.userInfo.mobile;
            if (secondaryMobile.Length >= 11)
                phoneNum.text = secondaryMobile.Replace(secondaryMobile.Substring(4, 4), "****");
        }

        if (!string.IsNullOrEmpty(m_Userinfo.picture))
        {
            // The avatar loads asynchronously and is set whenever the callback arrives.
            HTTPController.Instance.GetPicture(m_Userinfo.picture, (texture) =>
            {
                uerImage.texture = texture;

            });
        }

    }

    void GetGoodInfo()
    {
        // Without current goods, no pricing is requested, so ShowPayWay never runs and no options
        // appear.
        if (PaymentBusiness.CurGoodsInfo != null)
        {
            PaymentBusiness.GetSalesPricing(PaymentBusiness.CurGoodsInfo);
        }
    }

    void CreateOrderAndSend()
    {
        if (isOrderCreating)
        {
            Singleton<WindowManager>.Instance.ShowToast("正在创建订单···", 2, -20, null);
            return;
        }

        // Index i matches the bid index because ShowPayWay creates one object per bid, in order.
        // If no toggle is on, nothing is sent and the flag stays false.
        for (int i = 0; i < payWays.Count; i++)
        {
            if (payWays[i].GetComponent<Toggle>().isOn)
            {
                PaymentBusiness.CreateOrder(i);
                isOrderCreating = true;
                return;
            }
        }
    }

    void RecoverCreatOrderBtn()
    {
        isOrderCreating = false;
    }

    void ShowMsgDialog(string url, PaymentBusiness.PaymentWay paymentWay)
    {
        isOrderCreating = false;

        goMain.SetActive(false);
        goDialog.SetActive(true);
        Text t = BtnRedo.GetComponentInChildren<Text>();
        // The label is reset only when no countdown is running, so an active countdown keeps its
        // text.
        if (redoCor == null)
        {
            t.text = "重新发送";
        }
        //手机号加密
        string phoneNum = PaymentBusiness.CurGoodsInfo.properties.phoneNumber.Replace(PaymentBusiness.CurGoodsInfo.properties.phoneNumber.Substring(4, 4), "****");
        SmsText.text = string.Format("已发送订购短信至手机号码{0},请摘下VR头显查看手机短信完成支付。", phoneNum);
    }

    void ShowPayWay()
    {
        //清空
        for (int i = 0; i < payWays.Count; i++)
        {
            // Earlier toggles are destroyed so a repeated pricing result doesn't pile up
            // duplicates.
            Destroy(payWays[i]);
        }

        payWays.Clear();

        for (int i = 0; i < PaymentBusiness.Bids.Count; i++)
        {
            GameObject go = Instantiate(PayWayTemplate, PayWayTemplate.transform.parent);
            payWays.Add(go);
            Toggle t = go.GetComponent<Toggle>();
            // Only the first option starts selected.
            t.isOn = i == 0;

            Text tx = go.GetComponentInChildren<Text>();
            // Clones are activated only for the three known codes; any other code keeps the
            // template's active state but still holds its slot, so order indices stay aligned.
            switch (PaymentBusiness.Bids[i][0].paymentCode)
            {
                case "ALI_CONTRACT_PAY":
                    go.SetActive(true);
                    SetToggle(t.isOn, tx, "支付宝");
                    t.onValueChanged.AddListener(ison => { SetToggle(ison, tx, "支付宝"); });
                    break;
                case "LORMERO_GROUP_V3_CONTRACT_PAY":
                    go.SetActive(true);
                    SetToggle(t.isOn, tx, "微信");
                    t.onValueChanged.AddListener(ison => { SetToggle(ison, tx, "微信"); });
                    break;
                case "SUNNY_V6_MOBILE_BOSS":
                    go.SetActive(true);
                    SetToggle(t.isOn, tx, "话费支付");
                    t.onValueChanged.AddListener(ison => { SetToggle(ison, tx, "话费支付"); });
                    break;
                default:
                    break;
            }
        }
        // Price and name come from the first entries; dividing by 100f, an amount of 1990 shows as
        // 19.9.
        prize.text = (PaymentBusiness.Bids[0][0].amount/100f).ToString();
		goodsName.text = PaymentBusiness.ServiceInfo[0].name;
    }

    void RedoSend()
    {
        Text t = BtnRedo.GetComponentInChildren<Text>();
        CreateOrderAndSend();
        // The Button component is disabled until RecoverBtn re-enables it; any running countdown
        // is stopped first so only one updates the label.
        BtnRedo.enabled = false;
        if (redoCor != null)
        {
            StopCoroutine(redoCor);
        }
        redoCor = StartCoroutine(RecoverBtn(t));

    }

    IEnumerator RecoverBtn(Text text)
    {
        // Post-decrement shows 60 down to 1, one step per second, so the button comes back after
        // about 60 seconds.
        int lefttime = 60;
        while (lefttime > 0)
        {
            text.text = string.Format("{0}秒后可重发短信", lefttime--);
            yield return new WaitForSeconds(1);
        }
        BtnRedo.enabled = true;
    }

    void Cancle()
    {
        LormeroInputManager.Instance.HandleBackKey(true);
        // Clearing redoCor lets the next ShowMsgDialog reset the resend label.
        if (redoCor != null)
        {
            StopCoroutine(redoCor);
            redoCor = null;
        }
        BtnRedo.enabled = true;
    }

    public void Exit()
    {
        // The callback is cleared after it runs, so a second Exit skips it until it is assigned
        // again.
        if (PaymentBusiness.BeginCheckOrder != null)
        {
            PaymentBusiness.BeginCheckOrder();
            PaymentBusiness.BeginCheckOrder = null;
        }
        Cancle();
    }

    void SetToggle(bool ison, Text text, string txt)
    {
        // Wraps the label in rich-text color tags: the darker color when selected, white
        // otherwise.
        if (ison)
        {
            text.text = string.Format("<color=#6E5221>{0}</color>", txt);
        }
        else
        {
            text.text = string.Format("<color=#FFFFFF>{0}</color>", txt);
        }
    }

}
