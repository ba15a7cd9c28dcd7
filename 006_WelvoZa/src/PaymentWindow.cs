/*
 * Runs the payment screen for the goods in PaymentBusiness.CurGoodsInfo. OnWindowShow first checks
 * login. It then fills in the user's name, masked phone and avatar, requests pricing, and attaches
 * the button and PaymentBusiness handlers that OnWindowHide detaches again. When pricing arrives,
 * ShowPayWay builds one toggle per bid from a template, and Send creates an order for the index of
 * the first toggle that is on. Order success swaps the main panel for the SMS dialog, failure just
 * clears isOrderCreating, and Redo resends and locks its button behind a 60-second countdown
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class PaymentWindow : WindowBase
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

    private PaymentBusiness PaymentBusiness;
    private DetailUserInfoDataValueObject m_Userinfo;


    /// <summary>
    /// Instances cloned from PayWayTemplate, kept in the same order as PaymentBusiness.Bids, so a
    /// list index doubles as the pay-way index passed to CreateOrder.
    /// </summary>
    private List<GameObject> payWays = new List<GameObject>();
    private int SelectIndex;

    public Text SmsText;

    protected override void OnWindowHide()
    {
        PaymentBusiness.OnOrderCreateSuccess -= ShowMsgDialog;
        PaymentBusiness.OnOrderCreateFailed -= RecoverCreatOrderBtn;

        BtnSend.onClick.RemoveListener(CreateOrderAndSend);
        BtnCancle.onClick.RemoveListener(Cancle);
        BtnExit.onClick.RemoveListener(Exit);
        BtnRedo.onClick.RemoveListener(RedoSend);

        gameObject.SetActive(false);
    }

    protected override void OnWindowShow()
    {
        if (PaymentBusiness == null)
        {
            // Fetched on the first show and cached for later shows.
            PaymentBusiness = Singleton<BusinessManager>.Instance.GetBusiness<PaymentBusiness>(BusinessName.PaymentBusiness);

        }
        // This return comes before any handler is attached, so for that show the removals in
        // OnWindowHide remove nothing.
        if (!PaymentBusiness.CheckIsLogin())
        {
            Singleton<WindowManager>.Instance.ShowToast("用户未登录", 3, -20);
            Debug.Log("用户未登录");
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        SetUserMsg();
        GetGoodInfo();

        BtnSend.onClick.AddListener(CreateOrderAndSend);
        BtnCancle.onClick.AddListener(Cancle);
        BtnExit.onClick.AddListener(Exit);
        BtnRedo.onClick.AddListener(RedoSend);


        // Assigned rather than added, so it replaces whatever handler was set before.
        PaymentBusiness.OnGetSalesPricingSuccess = ShowPayWay;
        PaymentBusiness.OnOrderCreateSuccess += ShowMsgDialog;
        PaymentBusiness.OnOrderCreateFailed += RecoverCreatOrderBtn;

        goMain.SetActive(true);
        goDialog.SetActive(false);

        // While the window is shown, the back key returns to the previous window.
        SingletonMono<LormeroInputManager>.Instance.RegistBackKey(BackKeyCode.Back, () =>
        {
            Singleton<WindowManager>.Instance.ReturnToPrevious();
        });
    }

    private void SetUserMsg()
    {
        m_Userinfo = PaymentBusiness.GetLoginInfo();
        LoginBusiness _loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if (m_Userinfo == null)
        {
            Debug.LogError("ABC : Pay but NotLogin");
            return;
        }
        userName.text = string.Format("用户:{0}", m_Userinfo.sname);

        // Masks the four characters from index 4, e.g. 13812345678 becomes 1381****678. If the
        // login number is shorter than 11, the secondary token's number is tried, and if neither
        // is long enough phoneNum keeps its old text.
        if (m_Userinfo.mobile.Length >= 11)
        {
            phoneNum.text = m_Userinfo.mobile.Replace(m_Userinfo.mobile.Substring(4, 4), "****");
        }
        else if (_loginBusiness.SecondaryToken.userInfo.mobile.Length >= 11)
        {
            string mobile = _loginBusiness.SecondaryToken.userInfo.mobile;
            phoneNum.text = mobile.Replace(mobile.Substring(4, 4), "****");
        }

        if (!string.IsNullOrEmpty(m_Userinfo.picture))
        {
            HTTPController.Instance.GetPicture(m_Userinfo.picture, (texture) =>
             {
                 uerImage.texture = texture;
             }
             );
        }


    }

    private void GetGoodInfo()
    {
        // Without current goods no pricing is requested, so ShowPayWay does not run and the
        // pay-way list is not rebuilt.
        if (PaymentBusiness.CurGoodsInfo != null)
        {
            PaymentBusiness.GetSalesPricing(PaymentBusiness.CurGoodsInfo);
        }
    }

    private void CreateOrderAndSend()
    {
        // Blocks a second order while one is pending; the flag is cleared by ShowMsgDialog on
        // success or RecoverCreatOrderBtn on failure.
        if (isOrderCreating)
        {
            Singleton<WindowManager>.Instance.ShowToast("正在创建订单···");
            return;
        }

        // Only the first toggle that is on is used; if none is on, nothing is sent and the flag
        // stays false.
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

    /// <summary>
    /// 只有创建订单失败才会用到
    /// </summary>
    private void RecoverCreatOrderBtn()
    {
        isOrderCreating = false;
    }


    private void ShowMsgDialog(string url, PaymentBusiness.PaymentWay paymentWay)
    {
        isOrderCreating = false;
        goMain.SetActive(false);
        goDialog.SetActive(true);
        var t = BtnRedo.GetComponentInChildren<Text>();
        // While a countdown coroutine reference is held, RecoverBtn owns the button label, so the
        // resend text is set only when redoCor is null.
        if (redoCor == null)
        {
            t.text = "重新发送";
        }

        // The SMS number comes from the goods properties and is masked the same way as in
        // SetUserMsg.
        string phoneNumber = PaymentBusiness.CurGoodsInfo.properties.phoneNumber.Replace(PaymentBusiness.CurGoodsInfo.properties.phoneNumber.Substring(4, 4), "****");
        SmsText.text = string.Format("已发送订购短信至手机号码{0},请摘下VR头显查看手机短信完成支付。", phoneNumber);
    }

    private void ShowPayWay()
    {
        // 先删掉全部支付方式
        foreach (var item in payWays)
        {
            // Destroying the old instances first keeps repeated pricing responses from stacking
            // duplicate toggles.
            Destroy(item);
        }
        payWays.Clear();
        for (int i = 0; i < PaymentBusiness.Bids.Count; i++)
        {
            var go = Instantiate(PayWayTemplate, PayWayTemplate.transform.parent);
            // Added before the switch, so a bid with an unrecognised paymentCode (default:
            // continue) still holds a slot and indexes stay aligned with Bids; that instance is
            // not activated here.
            payWays.Add(go);
            var tog = go.GetComponent<Toggle>();
            // The first bid starts selected.
            tog.isOn = i == 0;
            var txt = go.GetComponentInChildren<Text>();
            switch (PaymentBusiness.Bids[i][0].paymentCode)
            {
                case "ALI_CONTRACT_PAY":
                    go.SetActive(true);
                    SetToggle(tog.isOn, txt, "支付宝");
                    // txt is declared inside the loop, so each closure recolours its own label.
                    tog.onValueChanged.AddListener((ison) =>
                    {
                        SetToggle(ison, txt, "支付宝");
                    });
                    break;
                case "LORMERO_GROUP_V3_CONTRACT_PAY":
                    go.SetActive(true);
                    SetToggle(tog.isOn, txt, "微信");
                    tog.onValueChanged.AddListener((ison) =>
                    {
                        SetToggle(ison, txt, "微信");
                    });
                    break;
                case "SUNNY_V6_MOBILE_BOSS":
                    go.SetActive(true);
                    SetToggle(tog.isOn, txt, "话费支付");
                    tog.onValueChanged.AddListener((ison) =>
                    {
                        SetToggle(ison, txt, "话费支付");
                    });
                    break;
                default:
                    continue;

            }
        }


        // Price and name come from the first bid and first service, not from the selected toggle;
        // amount is in hundredths, e.g. 1990 shows as 19.9.
        prize.text = (PaymentBusiness.Bids[0][0].amount / 100f).ToString();
        goodsName.text = PaymentBusiness.ServiceInfo[0].name;
    }
    Coroutine redoCor;


    private void RedoSend()
    {
        var t = BtnRedo.GetComponentInChildren<Text>();

        // Uses the same guard, so a resend while an order is pending only shows the toast, though
        // the countdown below still starts.
        CreateOrderAndSend();

        // Disabling the Button component stops clicks until RecoverBtn enables it again.
        BtnRedo.enabled = false;

        // Stops a running countdown so that just one coroutine updates the label.
        if (redoCor != null)
        {
            StopCoroutine(redoCor);
        }

        redoCor = StartCoroutine(RecoverBtn(t));
    }

    IEnumerator RecoverBtn(Text text)
    {
        // The label shows 60 down to 1, one step per second, and then the button is enabled again.
        int lefttime = 60;

        while (lefttime > 0)
        {
            text.text = string.Format("{0}秒后可重发短信", lefttime);
            lefttime--;
            yield return new WaitForSeconds(1f);
        }
        BtnRedo.enabled = true;
    }

    private void Cancle()
    {
        SingletonMono<LormeroInputManager>.Instance.HandleBackKey(true);
        // Stopping the countdown and nulling redoCor lets the next ShowMsgDialog restore the
        // resend label.
        if (redoCor != null)
        {
            StopCoroutine(redoCor);
            redoCor = null;
        }
        BtnRedo.enabled = true;
    }

    public void Exit()
    {
        // Clearing BeginCheckOrder after running it keeps a later Exit from running the same
        // callback again.
        if (PaymentBusiness.BeginCheckOrder != null)
        {
            PaymentBusiness.BeginCheckOrder();
            PaymentBusiness.BeginCheckOrder = null;
        }
        Cancle();
    }

    bool isOrderCreating = false;


    private void SetToggle(bool ison, Text text, string txt)
    {
        if (ison)
        {
            // The selected entry uses rich-text colour #6E5221, and the others use white.
            text.text = string.Format("<color=#6E5221>{0}</color>", txt);
        }
        else
        {
            text.text = string.Format("<color=#FFFFFF>{0}</color>", txt);
        }
    }
}
