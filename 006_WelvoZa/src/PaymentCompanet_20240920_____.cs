/*
 * Holds two small payment states and the body of a pay request. CreateOrderState hands control to
 * PaymentCompanet.CreateOrderAndSend as soon as it is entered. InitPayState resets the panels so
 * only the main one is visible. PayDataBean is filled from a bid, the create-order request and its
 * response.
 */
using System;
using LANMETO.Engine;
using DG.Tweening;
using LitJson;
using WelvoZa;
using CyriNia;
using IxvoRa.Class;
using LorroLin;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 支付paystate
/// </summary>
///
public class CreateOrderState : IState<PaymentCompanet>
{
    public PaymentCompanet StateReference { get; set; }

    public void OnStateBreathe() { }

    public void OnStateEnter()
    {
        // Every entry into this state submits an order, including entries from RedoSend, but only
        // when the isOrderCreating guard allows it.
        StateReference.CreateOrderAndSend();
    }

    public void OnStateExit() { }
}

public class InitPayState : IState<PaymentCompanet>
{
    public PaymentCompanet StateReference { get; set; }

    public void OnStateBreathe() { }

    public void OnStateEnter()
    {
        StateReference.goMain.SetActive(true);
        StateReference.PayWaitDialog.SetActive(false);
        StateReference.PaySuccessDialog.SetActive(false);
        StateReference.PayFailedDialog.SetActive(false);
        StateReference.PayResultUnKnow.SetActive(false);
    }

    public void OnStateExit() { }
}

public class PayDataBean
{
    /// <summary>
    /// Null fields with this attribute are left out of the JSON. version, productID and companyID
    /// have no attribute and are written even when null.
    /// </summary>
    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string bankCode;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string transactionCode;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string token;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string idValue;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string returnUrl;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string productInfo;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string sePay;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public int? totalPrice;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string holdpay;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string isShowCashier;

    [Newtonsoft.Json.JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string transactionId;

    public string version = "V1.0";

    public string productID = GlobalConstant.X_UP_CLIENT_CHANNEL_ID;

    public string companyID = "02";

    public PayDataBean() { }

    public PayDataBean(
        WelvoZa.BidModel bid,
        CreateOrderRequest request,
        WelvoZa.CreateOrderModel response
    )
    {
        // Defaults come first, so an empty or incomplete response still yields a bean with
        // version, productID and companyID set.
        version = "V1.0";
        productID = GlobalConstant.X_UP_CLIENT_CHANNEL_ID;
        companyID = "02";
        if (response == null)
        {
            return;
        }

        // With no sub-payment entries the bean carries no payment data; otherwise the first entry
        // supplies the price and transaction code.
        if (
            response.tsgResult?.order?.currentPaymentInfo?.subPaymentInfoList == null
            || response.tsgResult?.order?.currentPaymentInfo?.subPaymentInfoList.Length <= 0
        )
        {
            return;
        }

        if (bid.extInfo is WelvoZa.BidExtInfoV3_CONTRACT_PAYModel)
        {
            var v3ModelInfo = bid.extInfo as WelvoZa.BidExtInfoV3_CONTRACT_PAYModel;
            if (v3ModelInfo != null)
            {
                bankCode = v3ModelInfo.bankCode;
            }
        }

        // Takes the request's goods code and falls back to the order's goods code. Either way the
        // channel default is replaced.
        productID = request?.goodsInfo?.productCode;
        if (string.IsNullOrEmpty(productID))
        {
            productID = response.tsgResult?.order?.goodsInfo.productCode;
        }

        totalPrice = response.tsgResult?.order?.currentPaymentInfo?.subPaymentInfoList[0].amount;
        transactionCode = response.tsgResult?.order
            ?.currentPaymentInfo
            ?.subPaymentInfoList[0]
            .extData.transactionCode;
        returnUrl = request.returnUrl;
        transactionId = response.tsgResult?.order?.currentPaymentInfo?.paymentId;
        // For this payment code, the bankCode taken from the ext info and the request's returnUrl
        // are replaced, and the account's passId is added.
        if ("LORMERO_GROUP_V3_CONTRACT_PAY".CompareTo(bid.paymentCode) == 0)
        {
            bankCode = "WX";
            holdpay = "0";
            isShowCashier = "1";
            returnUrl = "";
            idValue = AccountManager.Instance.secondTokenData.passId;
        }
    }
}
