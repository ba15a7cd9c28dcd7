/*
 * Runs the payment dialog. InitComponent wires the buttons and the PaymentBusiness events, then
 * sets up a state machine over five ePayment states that starts at Init, picks the goods layout
 * and requests pricing. When pricing arrives, ShowPayWay builds one toggle row per bid. A send
 * click enters CreateOrder, whose state calls CreateOrderAndSend with the index of the first
 * selected row, and the order and pay-result events then move the machine to WaittingResult or
 * ShowResult. Update ticks the current state every frame, and ReleaseComponent removes the
 * handlers that each InitComponent call adds.
 */
using System;
using System.Collections.Generic;
using LANMETO.Engine;
using DG.Tweening;
using LitJson;
using WelvoZa;
using WelvoZa.NetWork;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PaymentCompanet : MonoBehaviour
{
    public GameObject goMain;
    public Text prize;
    public Text goodsName;
    public Button BtnSend;
    public Button BtnSendMovie;
    public Button BtnExit;
    public GameObject PayWayTemplate;
    public GameObject PayResultUnKnow;
    public Button PayUnKnowBack;
    public Button PayUnKnowAlreadyPayBtn;
    public GameObject PayFailedDialog;
    public Button PayFailedBackBtn;
    public GameObject PaySuccessDialog;
    public Button BtnSuccessComfirm;
    public GameObject PayWaitDialog;
    public GameObject WaittingPic;
    public Text authTime;

    public GameObject VipGoodStyle;
    public GameObject POMSGoodStyle;
    public Animator animatorLoading;

    private PaymentBusiness m_paymentBusiness;
    /// <summary>
    /// Fetches the PaymentBusiness singleton on first use and returns the cached reference
    /// afterwards.
    /// </summary>
    public PaymentBusiness paymentBusiness
    {
        get
        {
            if (m_paymentBusiness == null)
            {
                m_paymentBusiness = PaymentBusiness.Instance;
            }
            return m_paymentBusiness;
        }
    }

    private int SelectIndex = 0;

    /// <summary>
    /// Held so Cancle can stop a running coroutine before leaving.
    /// </summary>
    private Coroutine redoCor;

    /// <summary>
    /// 正在创建订单，ui模拟去创建订单，按钮点击
    /// </summary>
    private bool isOrderCreating = false;

    /// <summary>
    /// Rows built by ShowPayWay; the list index of a row is the same bid index passed to
    /// GetPaymentName and CreateOrder.
    /// </summary>
    private List<GameObject> payWays = new List<GameObject>();

    /** paymentStateMachine */
    private PaymentStateMachine paymentStateMachine;

    /// <summary>
    /// Written by ShowResultDialog and read by ShowResultState to choose between the success and
    /// failed dialogs.
    /// </summary>
    public bool isPaySuccess = false;

    /** StateDic */
    private Dictionary<ePayment, IState<PaymentCompanet>> stateDic;

    /// <summary>
    /// Invoked by Cancle before the machine goes back to Init.
    /// </summary>
    public Action ExitPaymentDialogAction;

    public void InitComponent()
    {
        BtnSend.onClick.AddListener(ChangeToLandscape);
        BtnSendMovie.onClick.AddListener(ChangeToLandscape);
        BtnExit.onClick.AddListener(Exit);
        PayFailedBackBtn.onClick.AddListener(Exit);
        PayUnKnowBack.onClick.AddListener(RedoSend);
        PayUnKnowAlreadyPayBtn.onClick.AddListener(OnBtnAlreadyPay);
        BtnSuccessComfirm.onClick.AddListener(Exit);

        // These events drive the rest of the flow: pricing builds the rows, order creation clears
        // or advances, and the pay result shows the outcome.
        paymentBusiness.OnGetSalesPricingSuccess += ShowPayWay;
        paymentBusiness.OnOrderCreateSuccess += ShowMsgDialog;
        paymentBusiness.OnOrderCreateFailed += RecoverCreatOrderBtn;
        paymentBusiness.onPayResult += ShowResultDialog;

        goMain.SetActive(true);

        // The machine and its state table are built once and reused; every call re-initialises the
        // machine with this component and Init as the start state.
        if (paymentStateMachine == null)
        {
            paymentStateMachine = new PaymentStateMachine();
        }
        if (stateDic == null)
        {
            stateDic = new Dictionary<ePayment, IState<PaymentCompanet>>();
            stateDic.Add(ePayment.Init, new InitPayState());
            stateDic.Add(ePayment.CreateOrder, new CreateOrderState());
            stateDic.Add(ePayment.WaittingResult, new WaittingResultState());
            stateDic.Add(ePayment.ShowResult, new ShowResultState());
            // Key that WaittingResultState switches to when the payment timer stops.
            stateDic.Add(ePayment.Unkonw, new PayResultUnknow());
        }
        paymentStateMachine.Init(this, stateDic, ePayment.Init);

        // SetShowGoods runs before Show because it rebinds prize, goodsName and authTime, which
        // ShowPayWay writes when pricing arrives.
        SetShowGoods();
        Show();
    }

    public void Update()
    {
        // Lets Update run before InitComponent has created the machine.
        if (paymentStateMachine != null)
        {
            paymentStateMachine.Breathe();
        }
    }

    public void ReleaseComponent()
    {
        // Destroys any top-layer message box left by the payment SDK.
        if (sunshine.SunshineSDK.Messagebox != null) //top layer msg
            GameObject.Destroy(sunshine.SunshineSDK.Messagebox);

        // Removes exactly the handlers InitComponent added, so a later InitComponent does not
        // stack duplicates.
        paymentBusiness.OnOrderCreateSuccess -= ShowMsgDialog;
        paymentBusiness.OnOrderCreateFailed -= RecoverCreatOrderBtn;
        paymentBusiness.onPayResult -= ShowResultDialog;
        paymentBusiness.OnGetSalesPricingSuccess -= ShowPayWay;
        BtnSend.onClick.RemoveListener(ChangeToLandscape);
        BtnSendMovie.onClick.RemoveListener(ChangeToLandscape);
        BtnExit.onClick.RemoveListener(Exit);
        PayFailedBackBtn.onClick.RemoveListener(Exit);
        PayUnKnowAlreadyPayBtn.onClick.RemoveListener(OnBtnAlreadyPay);
        PayUnKnowBack.onClick.RemoveListener(RedoSend);
        BtnSuccessComfirm.onClick.RemoveListener(Exit);
    }

    public void Show()
    {
        SetUserMsg();
        GetGoodInfo();
    }

    public void SetUserMsg() { }

    public void GetGoodInfo()
    {
        // With no goods selected, nothing is requested and no rows are built.
        if (paymentBusiness.CurGoodsInfo != null)
        {
            paymentBusiness.GetSalesPricing(paymentBusiness.CurGoodsInfo);
        }
    }

    public void CreateOrderAndSend()
    {
        // Repeated clicks during creation only show a toast instead of starting a second order.
        if (isOrderCreating)
        {
            Singleton<WindowManager>.Instance.ShowToast("正在创建订单···");
            return;
        } //just when order not creating

        // With no network, failure is reported through OnGetPayResult(false) and no order is
        // created.
        if (!NetWorkManager.Instance.IsNetConnect)
        {
            Singleton<WindowManager>.Instance.ShowToast("当前无网络，请检查网络连接！");
            paymentBusiness.OnGetPayResult(false);
            return;
        }

        //switch between different paytype Start Payment
        for (int i = 0; i < payWays.Count; i++)
        {
            // The first row whose toggle is on wins. With three rows and the second one selected,
            // CreateOrder gets 1. If no toggle is on, nothing starts and the flag stays false.
            if (payWays[i].GetComponentInChildren<Toggle>().isOn)
            {
                // Set before the coroutine starts, so a click during creation hits the guard
                // above.
                isOrderCreating = true;
                StartCoroutine(
                    paymentBusiness.CreateOrder(
                        i,
                        new Action<bool>(paymentBusiness.OnGetPayResult)
                    )
                );
                return;
            }
        }
    }

    /// <summary>
    /// Handler for OnOrderCreateFailed, so the user can submit again.
    /// </summary>
    private void RecoverCreatOrderBtn()
    {
        isOrderCreating = false;
    }

    /// <summary>
    /// 订单创建成功
    /// </summary>
    /// <param name="url"></param>
    /// <param name="paymentWay"></param>
    private void ShowMsgDialog(string url, PaymentBusiness.PaymentWay paymentWay)
    {
        // SunPlanPay orders always go to the waiting state. Other ways do so only when the url is
        // empty, so a non-empty url leaves the state as it is.
        isOrderCreating = false;
        if (paymentWay == PaymentBusiness.PaymentWay.SunPlanPay)
        {
            ChangeStatue(ePayment.WaittingResult);
        }
        else
        {
            if (string.IsNullOrEmpty(url))
            {
                ChangeStatue(ePayment.WaittingResult);
            }
        }
    }

    /// <summary>
    /// Rebuilds every row each time pricing arrives. Old clones are destroyed first, so repeated
    /// pricing events do not pile up rows.
    /// </summary>
    private void ShowPayWay()
    {
        int i;
        foreach (var itemWay in payWays)
        {
            GameObject.Destroy(itemWay);
        }
        payWays.Clear();
        // With no bids the list stays empty and price and name are left untouched.
        if (paymentBusiness.Bids == null)
            return;

        int bidCount = paymentBusiness.GetBidCount();

        for (i = 0; i < bidCount; i++)
        {
            // Clones the template under its own parent so the rows share its layout.
            GameObject item = GameObject.Instantiate(PayWayTemplate, PayWayTemplate.transform.parent); //instantiate item obj
            item.SetActive(true);
            payWays.Add(item);
            Toggle itemToggle = item.GetComponentInChildren<Toggle>();
            // Only the first row starts selected, which gives CreateOrderAndSend a default choice.
            itemToggle.isOn = (i == 0) ? true : false;
            Text tx = item.GetComponentInChildren<Text>();

            item.SetActive(true);

            var payname = paymentBusiness.GetPaymentName(i);
            LorroLin.MGPLogger.LogInfo("payname is " + payname);
            Payitem payitem = item.GetComponentInChildren<Payitem>();
            if (payitem != null)
            {
                payitem.SetIcon(payname);
                // Only the last row gets the end background, because SetIcon clears the background
                // on every row. With 3 bids, row index 2 gets it.
                if (i == bidCount - 1)
                {
                    payitem.SetEnd();
                }
            }

            SetToggle(itemToggle.isOn, tx, payname);

            // tx and payname are declared inside the loop body, so each row's listener captures
            // its own copies.
            itemToggle.onValueChanged.AddListener(
                delegate(bool ison)
                {
                    SetToggle(ison, tx, payname);
                }
            );
        }

        if (paymentBusiness.Bids?.Count > 0)
        {
            var tsgBids = paymentBusiness.Bids[0];
            if (tsgBids != null && tsgBids.Length != 0)
            {
                // Amounts are in hundredths, so an amount of 1990 is shown as ￥19.9.
                prize.text = string.Format(
                    "￥{0}",
                    (paymentBusiness.Bids[0][0].amount / 100f).ToString()
                );
            }
        }
        if (paymentBusiness.ServiceInfo != null && paymentBusiness.ServiceInfo.Count > 0)
        {
            if (string.Equals(paymentBusiness.CurGoodsInfo.productCode, "066"))
            {
                goodsName.text = paymentBusiness.ServiceInfo[0].name;
            }
            else
            {
                goodsName.text = UnityTextHelper.StringLengthLimit(
                    paymentBusiness.ServiceInfo[0].name,
                    20,
                    "..."
                );
            }
            goodsName.text = paymentBusiness.ServiceInfo[0].name;
        }
        // authTime is null for the vrOrder layout, which SetShowGoods clears, so this check skips
        // it.
        if (authTime != null)
        {
            authTime.text = paymentBusiness.GetAuthTime();
        }
    }

    /// <summary>
    /// Bound to PayUnKnowBack. It re-enters CreateOrder, which submits a new order for the selected
    /// row.
    /// </summary>
    private void RedoSend()
    {
        LorroLin.MGPLogger.LogInfo("RedoSend did Called");
        paymentStateMachine.ChangeState(ePayment.CreateOrder);
    }

    private void Cancle()
    {
        // Stops any pending coroutine, runs the exit callback, then resets the machine to Init in
        // that order.
        if (redoCor != null)
        {
            StopCoroutine(redoCor);
            redoCor = null;
        }
        if (ExitPaymentDialogAction != null)
        {
            ExitPaymentDialogAction();
        }

        ChangeStatue(ePayment.Init);
    }

    public void Exit()
    {
        // When the video player window is on top, this hides the current dialog; otherwise it
        // returns to the previous window.
        if (Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.VideoPlayWindow)
        {
            DialogManager.Instance.HideDialog();
        }
        else
        {
            Singleton<WindowManager>.Instance.ReturnToPrevious();
        }
    }

    private void SetToggle(bool ison, Text text, string txt)
    {
        text.text = txt;
    }

    private void ChangeToLandscape()
    {
        if (LanmetoManager.SDK.IsVRMode)
        {
            paymentStateMachine.ChangeState(ePayment.CreateOrder);
        }
        else
        {
            paymentStateMachine.ChangeState(ePayment.CreateOrder);
        }
    }

    public void ShowLandscapeTips(bool ToShow)
    {
    }

    public void ChangeStatue(ePayment state)
    {
        // Used by the state classes to switch states.
        paymentStateMachine.ChangeState(state);
    }

    public void ShowWaitPanle(bool ToShow)
    {
        // With true, the wait panel is the only one of the four shown.
        PayWaitDialog.SetActive(ToShow);
        PayResultUnKnow.SetActive(!ToShow);
        PaySuccessDialog.SetActive(!ToShow);
        PayFailedDialog.SetActive(!ToShow);
    }

    public void ShowResultDialog(bool result)
    {
        this.isPaySuccess = result;
        // Moves to ShowResult only when goMain is hidden, which the waiting and unknown states do
        // on entry. While the main panel is still up, only isPaySuccess changes. A success also
        // closes the window and shows a toast either way.
        if (!goMain.activeSelf)
        {
            RecoverCreatOrderBtn();
            paymentStateMachine.ChangeState(ePayment.ShowResult);
        }
        if (result)
        {
            Exit();
            Singleton<WindowManager>.Instance.ShowToast("支付成功");
        }
    }

    public void OnBtnAlreadyPay()
    {
        // Over the video player, purchase history opens as a dialog; anywhere else it opens as a
        // page.
        if (Singleton<WindowManager>.Instance.windowStack.Peek() == PageID.VideoPlayWindow)
        {
            DialogManager.Instance.ShowDialog<PurchaseHistoryDialog>(DialogEnum.PURCHASEHISTORY);
        }
        else
        {
            Singleton<WindowManager>.Instance.ShowPage(PageID.PurchaseHistoryWindow);
        }
    }

    private void SetShowGoods()
    {
        // Picks one of two layouts by msgtype and points prize, goodsName and authTime at its
        // children. Any other msgtype keeps the Inspector bindings and leaves both layouts'
        // visibility unchanged.
        if (PaymentBusiness.Instance.msgtype == "vrOrder")
        {
            VipGoodStyle.transform.parent.gameObject.SetActive(true);
            POMSGoodStyle.transform.parent.gameObject.SetActive(false);
            prize = VipGoodStyle.transform.Find("prize").GetComponent<Text>();
            goodsName = VipGoodStyle.transform.Find("good_name").GetComponent<Text>();
            authTime = null;
        }
        else if (PaymentBusiness.Instance.msgtype == "vrContent")
        {
            VipGoodStyle.transform.parent.gameObject.SetActive(false);
            POMSGoodStyle.transform.parent.gameObject.SetActive(true);
            prize = POMSGoodStyle.transform.Find("prize").GetComponent<Text>();
            goodsName = POMSGoodStyle.transform.Find("good_name").GetComponent<Text>();
            authTime = POMSGoodStyle.transform.Find("authentime").GetComponent<Text>();
        }
    }
}
