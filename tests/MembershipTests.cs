/*
 * Checks that the membership page fills its goods name, price and pay-way rows from the
 * sales-pricing answer. Choosing the second row then creates an order through that pay way. The
 * test stubs the pricing and order answers, stores a sign-in with a mobile number, and listens to
 * OnOrderCreateSuccess. Its finally block unhooks the listener, removes the sign-in and closes the
 * window by hand.
 */
using System.Collections.Generic;
using System.Linq;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class MembershipTests
{
    [Fact]
    public void MembershipPageShowsTheServersPricesAndOrdersThroughTheChosenPayWay()
    {
        World.StartApp();
        StartScene.MemberShipWindowPrefab();
        PaymentBusiness business = PaymentBusiness.Instance;
        // The pricing is keyed by whatever goods id the business currently holds. The price of
        // 4500 is expected to show as ￥45, a division by 100.
        World.Serve("order/v1/sales-pricing", "{'code':200,'body':{'pricing':{'" + business.CurGoodsInfo.id + "':[{'serviceInfo':{'name':'VR会员季包','price':4500}," +
            "'payments':[{'code':'ALI_CONTRACT_PAY'},{'code':'SUNNY_V6_MOBILE_BOSS'}],'mainDeliveryItem':{},'extDeliveryItems':[]}]}}}");
        World.Serve("morder/v2/order-info", "{'code':200,'body':{'resultCode':'SUCCESS','tsgResult':{'order':{'orderId':'o-ms-1'}}}}");
        World.Serve("order/v1/order-info", "{'code':200,'body':{'order':{'status':'WAIT2PAY'}}}");
        PlayerPrefs.SetString("SECONDARY_TOKEN_KEY", "{\"userId\":\"ms-1\",\"userToken\":\"t\",\"mobile\":\"13800002222\"}");
        var ordered = new List<PaymentBusiness.PaymentWay>();
        System.Action<string, PaymentBusiness.PaymentWay> onOrdered = (url, way) => ordered.Add(way);
        business.OnOrderCreateSuccess += onOrdered;
        WindowManager windows = Singleton<WindowManager>.Instance;
        try
        {
            windows.ShowPage(PageID.MemberShipWindow);
            PaymentCompanet pay = ((MemberShipWindow)windows.GetWindowFromPageID(PageID.MemberShipWindow)).paymentCompanet;
            World.RunUntilAnswered(() => pay.goodsName.text == "VR会员季包");
            Assert.Equal("￥45", pay.prize.text);
            // The server lists the Alipay contract first and the phone-bill code second, but the
            // toggles show the phone-bill row first.
            Assert.Equal(new[] { "话费支付", "支付宝支付" }, pay.goMain.GetComponentsInChildren<Toggle>().Select(t => t.GetComponentInChildren<Text>().text));

            // Index 1 is the Alipay row.
            pay.goMain.GetComponentsInChildren<Toggle>()[1].isOn = true;
            pay.BtnSend.onClick.Invoke();
            World.RunUntilAnswered(() => ordered.Count > 0);
            Assert.Equal(PaymentBusiness.PaymentWay.AliPay, ordered[0]); // the second row, not the first
            Assert.True(pay.PayWaitDialog.activeSelf);
        }
        finally
        {
            business.OnOrderCreateSuccess -= onOrdered;
            PlayerPrefs.DeleteKey("SECONDARY_TOKEN_KEY");
            // Hides the current window, runs its teardown and pops it from windowStack, so it
            // doesn't stay on top for later tests.
            WindowBase window = windows.GetCurrentWindow();
            window.HideWindow();
            window.OnWindowDestory();
            windows.windowStack.Pop();
        }
    }
}
