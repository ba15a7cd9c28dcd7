/*
 * Tests sign-in from a stored token and the payment flow against answers served through World. The
 * constructor starts the app and subscribes to log messages and to PaymentBusiness events. Dispose
 * unsubscribes the same handlers and deletes the token key, so each test starts signed out. SignIn
 * writes a token under Key, serves the user-info answer, calls CheckLogin and waits for those
 * details. PlaceOrder serves the pricing, order-creation and order-check answers, prices the goods
 * and creates the order. OnCreated then starts the order checks, whose answers reach paid and the
 * log.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IxvoRa.Class;
using UnityEngine;
using Xunit;

namespace Tests;

// The start scene's parts these tests need, made as the starts make them.
public class AccountPaymentTests : IDisposable
{
    /// <summary>
    /// The PlayerPrefs key the tests write a token JSON under to sign in; Dispose deletes it.
    /// </summary>
    const string Key = "SECONDARY_TOKEN_KEY";
    /// <summary>
    /// Filled by OnLog under a lock on the list, the same lock the wait predicates take when they
    /// read it.
    /// </summary>
    readonly List<string> logs = new();
    /// <summary>
    /// One entry per onPayResult raise, so an empty list means no result was reported at all.
    /// </summary>
    readonly List<bool> paid = new();
    /// <summary>
    /// Set by OnPriced and OnCreated, and awaited by PlaceOrder between its steps.
    /// </summary>
    bool priced, created;
    static LoginBusiness Login => World.Business<LoginBusiness>(BusinessName.LoginBusiness);
    static PaymentBusiness Pay => PaymentBusiness.Instance;
    static bool AccountIn => SingletonSuperMono<AccountManager>.Instance.IsLogin;

    public AccountPaymentTests()
    {
        World.StartApp();
        Application.logMessageReceived += OnLog;
        // paid.Add is a method group, so Dispose's -= paid.Add removes it: delegates to the same
        // method on the same list compare equal.
        Pay.onPayResult += paid.Add;
        Pay.OnGetSalesPricingSuccess += OnPriced;
        Pay.OnOrderCreateSuccess += OnCreated;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Pay.onPayResult -= paid.Add;
        Pay.OnGetSalesPricingSuccess -= OnPriced;
        Pay.OnOrderCreateSuccess -= OnCreated;
        PlayerPrefs.DeleteKey(Key);
    }

    void OnLog(string message, string stack, LogType type) { lock (logs) logs.Add(message); }
    void OnPriced() => priced = true;
    // As the payment dialog's waiting state, start the order checks.
    void OnCreated(string url, PaymentBusiness.PaymentWay way) { created = true; Pay.TimerStart(); }
    /// <summary>
    /// No escaping is done, so user and token must not contain quotes; Token("u1", "t") gives
    /// {"userId":"u1","userToken":"t"}.
    /// </summary>
    static string Token(string user, string token) => "{\"userId\":\"" + user + "\",\"userToken\":\"" + token + "\"}";
    /// <summary>
    /// Order("CLOSED") gives an order-check answer whose order status is CLOSED; the status is what
    /// the tests vary.
    /// </summary>
    static string Order(string status) => "{\"code\":\"200\",\"body\":{\"order\":{\"status\":\"" + status + "\"}}}";

    void SignIn(string user)
    {
        PlayerPrefs.SetString(Key, Token(user, "tok-" + user));
        World.Serve("user/v1/user-info", "{\"code\":200,\"body\":{\"data\":{\"sname\":\"Ann\",\"userId\":\"" + user + "\"}}}");
        Login.CheckLogin();
        // Waits for this user's id, not just any details, since an earlier test can leave another
        // user's details loaded; ?. covers the time before they arrive.
        World.RunUntilAnswered(() => Login.DetailUserInfo?.body.data.userId == user);
    }

    [Fact]
    public void StoredTokenSignsInReachesTheSdkHeadersAndFetchesTheUser()
    {
        SignIn("u-acct-1");
        Assert.True(AccountIn);
        Assert.Equal("u-acct-1", Login.SecondaryToken.userInfo.userId);
        Assert.Equal("tok-u-acct-1", ZalteRia.ClassFactory.Instance.httpHeader.GetCommonHeader()["userToken"]);
        Assert.Equal("Ann", Login.DetailUserInfo.body.data.sname);
    }

    [Fact]
    public void SignOutABadTokenAndTheDeviceSignInLeaveNobodySignedIn()
    {
        // Writing the key alone, with no CheckLogin, is enough for AccountIn to be true, as the
        // next assert shows.
        PlayerPrefs.SetString(Key, Token("u-acct-2", "tok-2"));
        Assert.True(AccountIn);
        Login.Logout();
        Assert.False(AccountIn || Login.IsLogin);
        // Logout also removes userToken from the common HTTP headers.
        Assert.False(ZalteRia.ClassFactory.Instance.httpHeader.GetCommonHeader().ContainsKey("userToken"));
        // A token that is not valid JSON leaves nobody signed in.
        PlayerPrefs.SetString(Key, "{not a token");
        Assert.False(AccountIn);
        // A token with an empty userToken does not count as signed in either.
        PlayerPrefs.SetString(Key, Token("u-acct-3", ""));
        Assert.False(AccountIn || Login.IsLogin);

        // The passport SDK is behind the Android bridge, which never calls back.
        PlayerPrefs.DeleteKey(Key);
        bool? signedIn = null;
        Action<bool, int> onResult = (ok, code) => signedIn = ok;
        Login.OnGetSecondaryTokenResult += onResult;
        Login.Login("13800001111", "1234");
        EngineLoop.Frames(60);
        Login.OnGetSecondaryTokenResult -= onResult;
        // The tuple checks both at once: the result callback never came (null) and the business is
        // not signed in.
        Assert.Equal((null, false), (signedIn, Login.IsLogin));
    }

    // Prices a goods, then orders it as the payment dialog does.
    void PlaceOrder(string orderId, string checkAnswer)
    {
        // The goods id is "g-" plus the order id, and the pricing answer is keyed by that same id.
        Pay.SetGoods("g-" + orderId, "LORMERO_PMS", "066");
        World.Serve("order/v1/sales-pricing", "{\"code\":\"200\",\"body\":{\"pricing\":{\"g-" + orderId + "\":[{\"serviceInfo\":{\"price\":1990}," +
            "\"payments\":[{\"code\":\"ALI_CONTRACT_PAY\"}],\"mainDeliveryItem\":{},\"extDeliveryItems\":[]}]}}}");
        World.Serve("morder/v2/order-info", "{\"code\":\"200\",\"body\":{\"resultCode\":\"SUCCESS\",\"tsgResult\":{\"order\":{\"orderId\":\"" + orderId + "\"}}}}");
        World.Serve("order/v1/order-info", Order(checkAnswer));
        Pay.GetSalesPricing(Pay.CurGoodsInfo);
        World.RunUntilAnswered(() => priced);
        // CreateOrder is an iterator, and a single MoveNext runs it only to its first yield or its
        // end, with no coroutine runner; the test then waits for OnCreated.
        Pay.CreateOrder(0, new Action<bool>(Pay.OnGetPayResult)).MoveNext();
        World.RunUntilAnswered(() => created);
    }

    [Fact]
    public void OrderIsReportedPaidOnlyWhenTheOrderCheckAnswersSuccess()
    {
        SignIn("u-pay-1");
        PlaceOrder("o-pay-1", "WAIT2PAY");
        // Waits until a check has answered WAIT2PAY; paid still empty shows a waiting order is not
        // reported.
        World.RunUntilAnswered(() => { lock (logs) return logs.Exists(l => l.Contains("orderid:o-pay-1 result : WAIT2PAY")); });
        Assert.Empty(paid);

        // Swapping the served answer makes the next timed check see SUCCESS.
        World.Serve("order/v1/order-info", Order("SUCCESS"));
        World.RunUntilAnswered(() => paid.Count > 0);
        Assert.True(paid[0]);
        Assert.DoesNotContain(false, paid);
        // Checks still in flight answer too: let them in before the next test.
        World.RunUntilAnswered(() => { lock (logs) return logs.FindAll(l => l.Contains("orderid： o-pay-1")).Count == logs.FindAll(l => l.Contains("orderid:o-pay-1 result")).Count; });
    }

    [Fact]
    public void AClosedOrderAndTheBillingStandInNeverReportPaid()
    {
        SignIn("u-pay-2");
        PlaceOrder("o-pay-2", "CLOSED");
        // The first check (2 s) stops the checks, long before their 10 tries run out.
        World.RunUntilAnswered(() => !Pay.timer.IsRunning, 300);

        // Apple purchase window: billing (stand-in) fails to initialise, so the purchase fails.
        var results = new List<bool>();
        // Watches pay_callback_message notifications and records each one's isSuccess.
        var center = SingletonSuperMono<NotificationCenter>.Instance;
        Action<AbstractNotificationMessage> onResult = m => results.Add(((PayCallbaclMessage)m).isSuccess);
        center.AddObsever("pay_callback_message", onResult);
        Singleton<IOSPayDataManager>.Instance.ShowIOSPay(IOSPayType.OTHER);
        EngineLoop.Frames(60);
        center.RemoveObsever("pay_callback_message", onResult);
        // Exactly one callback, and it reports failure.
        Assert.Equal(new[] { false }, results);
        Assert.Empty(paid);
        WindowManager windows = Singleton<WindowManager>.Instance;
        // Destroys the window ShowIOSPay opened and pops it, leaving the window stack as later
        // tests expect.
        windows.GetCurrentWindow().OnWindowDestory();
        windows.windowStack.Pop();
    }
}
