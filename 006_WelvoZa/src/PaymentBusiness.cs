/*
 * Runs the purchase flow: it prices the chosen goods, creates an order for one chosen price and
 * payment method, and polls the order until it settles. SetGoods fills CurGoodsInfo and
 * goodsProperties. GetSalesPricing then fills the paired lists ServiceInfo and Bids and raises
 * OnGetSalesPricingSuccess, and the UI reads names, prices and duration from them.
 * CreateOrder(selectId) posts the order, hands the payment link to OnOrderCreateSuccess and
 * prepares a timer whose ticks call CheckOrder. Polling starts only through BeginCheckOrder or
 * TimerStart.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using System.Security.Cryptography;
using IxvoRa.Class;
public class PaymentBusiness : BusinessBase
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public enum PaymentWay
    {
        Unknow,
        AliPay,
        WechatPay,
        SunPlanPay,
        ApplePay
    }

    /// <summary>
    /// BusinessManager 中登记的支付业务
    /// </summary>
    public static PaymentBusiness Instance
    {
        // Looked up through BusinessManager on every access, so it is null until
        // BusinessManager.Init has registered the payment business.
        get { return Singleton<BusinessManager>.Instance.GetBusiness<PaymentBusiness>(BusinessName.PaymentBusiness); }
    }

    private string productCode = "";
    private LoginBusiness loginBusiness;

    public const string APP_NAME = "LORMERO_VR";
    public GoodsInfo CurGoodsInfo;
    /// <summary>
    /// Parallel to Bids: entry k describes the service whose price and payment method sit in
    /// Bids[k]. GetSalesPricing refills both.
    /// </summary>
    public List<ServiceInfo> ServiceInfo = new List<ServiceInfo>();
    public List<Bid[]> Bids = new List<Bid[]>();

    public Dictionary<string, Action> OnPaymentSuccess = new Dictionary<string, Action>();
    public Action OnGetSalesPricingSuccess;
    public Action<string, PaymentWay> OnOrderCreateSuccess;
    public Action OnOrderCreateFailed;
    public Action BeginCheckOrder;

    /// <summary>
    /// 支付结果（true 支付成功）
    /// </summary>
    public Action<bool> onPayResult;

    /// <summary>
    /// 商品类别："vrOrder" 会员，"vrContent" 单片内容
    /// </summary>
    public string msgtype;

    /// <summary>
    /// 最近一次订单的查单计时器，TimerStart 开始查单，查单结束后停止
    /// </summary>
    public Timer timer;

    /// <summary>
    /// 定价请求带上的商品属性（资源ID、资源类型），由 SetGoods 设置
    /// </summary>
    private Dictionary<string, string> goodsProperties;
    public override void Init()
    {
        base.Init();
        // LoginBusiness is already registered when this runs, because BusinessManager adds every
        // business before initializing any.
        loginBusiness = Singleton<BusinessManager>.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        //测试数据
        CurGoodsInfo = new GoodsInfo();
        CurGoodsInfo.id = "2028601491";
        CurGoodsInfo.type = "LORMERO_PMS";
        CurGoodsInfo.properties = new Properties();
        productCode = "066";
        CurGoodsInfo.productCode = productCode;
    }
    #region 调用方设置商品
    public void SetGoods(string goodId,string goodType,string _productCode)
    {
        CurGoodsInfo = new GoodsInfo();
        CurGoodsInfo.id = goodId;
        CurGoodsInfo.type = goodType;
        CurGoodsInfo.properties = new Properties();
        productCode = _productCode;
        CurGoodsInfo.productCode = _productCode;
        // Cleared so that resource fields set by the content overload for an earlier item are not
        // sent with this item's pricing request.
        goodsProperties = null;
    }

    /// <summary>
    /// 设置单片内容商品：定价请求带上资源ID与资源类型，商品名先取内容名称。
    /// </summary>
    public void SetGoods(string goodId, string goodType, string _productCode, string resourceType, string resourceId, string contentName, string mgdbId)
    {
        // Calls the plain overload first, which clears goodsProperties, and then rebuilds them.
        // CreateOrder later overwrites the content name given here with the chosen service's name.
        SetGoods(goodId, goodType, _productCode);
        CurGoodsInfo.properties.productName = contentName;
        goodsProperties = new Dictionary<string, string>();
        goodsProperties.Add("resourceId", resourceId);
        goodsProperties.Add("resourceType", resourceType);
        // mgdbId is sent only when non-empty. resourceId and resourceType are always added.
        if (!string.IsNullOrEmpty(mgdbId))
        {
            goodsProperties.Add("mgdbId", mgdbId);
        }
    }
    #endregion
    


    #region login info check func
    public bool CheckIsLogin()
    {
        if(loginBusiness!=null && loginBusiness.IsLogin)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The signed-in user: the passport details when fetched, else the app's account (its stored
    /// sign-in and the user's details from the app's server).
    /// </summary>
    public DetailUserInfoDataValueObject GetLoginInfo()
    {
        if (loginBusiness != null && loginBusiness.IsLogin && loginBusiness.DetailUserInfo!=null)
        {
            return loginBusiness.DetailUserInfo.body.data;
        }
        if (loginBusiness != null && loginBusiness.IsLogin)
        {
            // Builds a new object on each call. sname and picture stay null when the account
            // manager holds no details.
            WelvoZa.UserInfoDetailModel user = SingletonSuperMono<AccountManager>.Instance.DetailUserInfo;
            UserInfoValueObject token = loginBusiness.SecondaryToken.userInfo;
            return new DetailUserInfoDataValueObject { userId = token.userId, mobile = token.mobile, sname = user?.sname, picture = user?.picture };
        }
        return null;
    }
    #endregion

    #region webService
    /// <summary>
    /// 查询服务产品信息，并设置
    /// </summary>
    public void GetSalesPricing(GoodsInfo goodinfo)
    {
        // Only an empty id stops the request here. goodsProperties is sent as SetGoods left it,
        // which is null for plain goods.
        if (goodinfo == null || goodinfo.id == "")
        {
            Debug.Log("PAYLOG SetGoods First!!!!");
            return;
        }
        //获取选中商品信息
        string goodsid = goodinfo.id;
        string goodstype = goodinfo.type;
        
        GetSalesPricingRequest request = new GetSalesPricingRequest(goodsid, goodstype, goodsProperties);

        HTTPController.Instance.GetSalesPrice(request, (LitJson.JsonData data) =>
        {
            // Both lists are emptied before any check. A response without pricing for this id
            // therefore leaves them empty, and OnGetSalesPricingSuccess is not raised.
            ServiceInfo.Clear();
            Bids.Clear();

            if (!data.Keys.Contains("pricing"))
                return;
            LitJson.JsonData pricing = data["pricing"];

            if (pricing.Keys.Contains(goodsid))
            {
                LitJson.JsonData itemData = pricing[goodsid];

                for (int i = 0; i < itemData.Count; i++)
                {
                    //获取service数据
                    if (itemData[i].Keys.Contains("serviceInfo"))
                    {
                        ServiceInfo itemService = new ServiceInfo();
                        itemService.name = itemData[i]["serviceInfo"].Keys.Contains("name") ? itemData[i]["serviceInfo"]["name"].ToString() : string.Empty;
                        itemService.code = itemData[i]["serviceInfo"].Keys.Contains("code") ? itemData[i]["serviceInfo"]["code"].ToString() : string.Empty;
                        itemService.salesType = itemData[i]["serviceInfo"].Keys.Contains("type") ? itemData[i]["serviceInfo"]["type"].ToString() : string.Empty;
                        // A missing price becomes -1, which makes each bid below fall back to the
                        // item's lastPrice.
                        itemService.price = itemData[i]["serviceInfo"].Keys.Contains("price") ? (int)itemData[i]["serviceInfo"]["price"] : -1;
                        itemService.desc = itemData[i]["serviceInfo"].Keys.Contains("desc") ? itemData[i]["serviceInfo"]["desc"].ToString() : string.Empty;


                        // A service without payments ends the whole callback: later items are
                        // skipped, nothing is reversed and no success event is raised.
                        if (!itemData[i].Keys.Contains("payments")) return;

                        for (int j = 0; j < itemData[i]["payments"].Count; j++)
                        {
                            // Each accepted payment adds one single-bid array to Bids and the same
                            // itemService object to ServiceInfo. A service with two payments
                            // therefore appears twice in ServiceInfo, paired with each bid.
                            var tmpBids = new Bid[1];
                            var bid = new Bid();

                            // Example: price 1990 gives amount 1990, while a price of -1 or 0
                            // takes lastPrice instead.
                            bid.amount = itemService.price > 0 ? itemService.price : (int)itemData[i]["lastPrice"];
                            bid.paymentCode = itemData[i]["payments"][j].Keys.Contains("code") ? itemData[i]["payments"][j]["code"].ToString() : string.Empty;

                            switch (bid.paymentCode)
                            {
                                case "LORMERO_GROUP_V3_CONTRACT_PAY"://合同计费支付方式 
                                    // continue applies to the for loop, so this payment gets no
                                    // entry in either list.
                                    continue;
                                case "ALI_CONTRACT_PAY"://阿里支付方式，直接生成json
                                    // The extInfo JSON carries the app name and product code, plus
                                    // the user id and phone only when someone is signed in.
                                    BidExtInfoALI_PAY aliInfo = new BidExtInfoALI_PAY();
                                    aliInfo.appName = APP_NAME;
                                    aliInfo.productCode = productCode;
                                    if (GetLoginInfo() != null)
                                    {
                                        aliInfo.userId = loginBusiness.SecondaryToken.userInfo.userId;
                                        aliInfo.phoneNum = GetLoginInfo().mobile;
                                    }
                                    bid.extInfo = JsonMapper.ToJson(aliInfo);
                                    break;
                                case "SUNNY_V6_MOBILE_BOSS"://短信支付方式 
                                    BidExtInfoSUNNY_V6_MOBILE_BOSS webInfo = new BidExtInfoSUNNY_V6_MOBILE_BOSS();
                                    webInfo.isWebSDK = true;
                                    webInfo.appName = APP_NAME;
                                    // The product id is read only for a signed-in user. The charge
                                    // codes are copied whenever a charge block exists, and type is
                                    // set to wap only in that case.
                                    if (GetLoginInfo() != null) {
                                        webInfo.phoneNum = GetLoginInfo().mobile;
                                        webInfo.productId = itemData[i]["serviceInfo"].Keys.Contains("productId") ? itemData[i]["serviceInfo"]["productId"].ToString() : string.Empty;
                                           }
                                        if (itemData[i]["payments"][j].Keys.Contains("charge"))
                                        {
                                            LitJson.JsonData charge = itemData[i]["payments"][j]["charge"];
                                            webInfo.cpCode = charge.Keys.Contains("cpCode") ? charge["cpCode"].ToString() : string.Empty;
                                            webInfo.operCode = charge.Keys.Contains("operCode") ? charge["operCode"].ToString() : string.Empty;
                                            webInfo.operType = charge.Keys.Contains("operType") ? charge["operType"].ToString() : string.Empty;
                                            webInfo.type = "wap";
                                        }
                                        bid.extInfo = JsonMapper.ToJson(webInfo);
                                        break;
                                // Other codes keep a null extInfo, which CreateOrder later writes
                                // as null.
                                default:
                                    break;
                            }
                            tmpBids[0] = bid;

                            //获取物资信息
                            if (itemData[i].Keys.Contains("mainDeliveryItem"))
                            {
                                // Delivery items are kept as JSON text. CreateOrder parses them
                                // back into the order, and GetAuthTime reads the main one.
                                LitJson.JsonData mainItemData = itemData[i]["mainDeliveryItem"];
                                itemService.mainDeliveryItem = mainItemData.ToJson();
                            }
                            if (itemData[i].Keys.Contains("extDeliveryItems"))
                            {
                                LitJson.JsonData extItemData = itemData[i]["extDeliveryItems"];
                                itemService.extDeliveryItems = extItemData.ToJson();
                            }
                            ServiceInfo.Add(itemService);
                            Bids.Add(tmpBids);
                        }
                    }
                }

                //反转数据，原始数据是由大到小的版本(PV->pv->SD)
                Bids.Reverse();
                // Reversing both lists together keeps index k of ServiceInfo paired with index k
                // of Bids.
                ServiceInfo.Reverse();

                if (OnGetSalesPricingSuccess != null)
                {
                    OnGetSalesPricingSuccess();
                }
            }
        });
    }
    /// <summary>
    /// 创建订单。
    /// </summary>
    public void CreateOrder(int selectId,Action action = null)
    {
        // Only the upper bound is checked, so selectId must be zero or more.
        if (selectId >= ServiceInfo.Count)
        {
            Debug.LogError(string.Format("PAYLOG : CreateOrder error selectId {0},ServiceInfoCount {1}", selectId, ServiceInfo.Count));
            return;
        }
        if (selectId >= Bids.Count)
        {
            Debug.LogError(string.Format("PAYLOG : CreateOrder error selectId {0},BidsCount {1}", selectId, Bids.Count));
            return;
        }
        if (Bids[selectId][0] == null)
        {
            Debug.LogError(string.Format("PAYLOG : CreateOrder error Bids[selectId][0] is Null"));
            return;
        }
        // The chosen service's name replaces any content name set by SetGoods.
        CurGoodsInfo.properties.productName = ServiceInfo[selectId].name;
        CurGoodsInfo.properties.productDesc = "";

        CurGoodsInfo.properties.phoneNumber = "";
        // userToken and userId stay empty when nobody is signed in, and the order is sent with
        // them empty.
        string userToken = "";
        string userId = "";
        if (GetLoginInfo() != null)
        {
            CurGoodsInfo.properties.phoneNumber = GetLoginInfo().mobile;
            userToken = loginBusiness.SecondaryToken.userInfo.userToken;
            userId = loginBusiness.SecondaryToken.userInfo.userId;
        }

        ServiceBasicInfo serInfo = new ServiceBasicInfo();
        serInfo.salesType = ServiceInfo[selectId].salesType;
        serInfo.code = ServiceInfo[selectId].code;
        serInfo.price = ServiceInfo[selectId].price;
        serInfo.name = ServiceInfo[selectId].name;
        serInfo.desc = ServiceInfo[selectId].desc;


        // Serialized and parsed back into JsonData so the stored delivery-item strings can be
        // inserted as JSON objects and the bids array rebuilt by hand.
        string requestStr = JsonMapper.ToJson(new CreateOrderRequest(Singleton<SDKEnvironment>.Instance.GetSettingsEnvironment().GetChannelId(),
            APP_NAME, serInfo, Bids[selectId], CurGoodsInfo, Bids[selectId][0].amount, true, userId));

        JsonData requestData = JsonMapper.ToObject(requestStr);
        requestData["mainDeliveryItem"] = JsonMapper.ToObject(ServiceInfo[selectId].mainDeliveryItem);
        requestData["extDeliveryItems"] = JsonMapper.ToObject(ServiceInfo[selectId].extDeliveryItems);

        JsonData jsonData = new JsonData();
        jsonData.SetJsonType(JsonType.Array);
        // Rebuilt with extInfo parsed from its stored string, so it is sent as a nested object
        // rather than a quoted string. Bids without extInfo send null.
        JsonData bidJsonData = new JsonData();
        bidJsonData["amount"] = Bids[selectId][0].amount;
        bidJsonData["paymentCode"] = Bids[selectId][0].paymentCode;
        bidJsonData["extInfo"] = Bids[selectId][0].extInfo != null ? JsonMapper.ToObject(Bids[selectId][0].extInfo) : null;
        jsonData.Add(bidJsonData);
        requestData["bids"] = jsonData;

        string strJson= JsonMapper.ToJson(requestData);

        // Logs the body in 1000-character chunks. A 2500-character body prints pieces starting at
        // 0, 1000 and 2000, the last one 500 long.
        if (strJson.Length > 1000)
        {
            var tmpStr = strJson;
            for (int i = 0; i < tmpStr.Trim().Length; i = i + 1000)
            {
                if(tmpStr.Trim().Length-i>= 1000)
                {
                    Debug.Log("PAYLOG Body-------" + tmpStr.Trim().Substring(i, 1000));
                }
                else
                {
                    Debug.Log("PAYLOG Body-------" + tmpStr.Trim().Substring(i, tmpStr.Trim().Length-i));
                }
            }
        }
        
        // The order JSON goes as a string together with the token and user id, and the success
        // callback receives the raw response text.
        HTTPController.Instance.CreateOrder(userToken, userId, strJson, (string data) =>
        {
            //---------------------返回数据------------
            JsonData serviceData = JsonMapper.ToObject(data);
            // A null parse result is only logged, and neither order event fires.
            if (serviceData == null)
            {
                Debug.LogError("PAYLOG CreateOrder Callback OrderData Error");
                return;
            }
            JsonData serviceDataBody = serviceData.Keys.Contains("body") ? serviceData["body"] : null;

            if (serviceDataBody == null)
            {
                Debug.LogError("PAYLOG CreateOrder Callback OrderBody Error");
                return;
            }

            //serviceData  result  只判断body里面的resultcode，body中数据错误直接返回
            string resultCode = serviceDataBody.Keys.Contains("resultCode") ? serviceDataBody["resultCode"].ToString() : string.Empty;

            Debug.Log(string.Format("PAYLOG  CreateOrder  result = {0}, body = {1}", resultCode, serviceDataBody.ToJson()));

            // Only body.resultCode decides success. Any other value, including a missing one,
            // raises OnOrderCreateFailed and shows the code in a toast.
            if (resultCode != "SUCCESS")
            {
                if (OnOrderCreateFailed != null)
                {
                    OnOrderCreateFailed();
                }
                Singleton<WindowManager>.Instance.ShowToast(string.Format("订单失败：{0}", resultCode));
                return;
            }
            // shortUrl may be empty; it goes to OnOrderCreateSuccess as the payment link. A
            // missing tsgResult or order below is only logged: neither order event fires, and no
            // timer is created.
            string shortUrl = serviceDataBody.Keys.Contains("shortUrl") ? serviceDataBody["shortUrl"].ToString() : string.Empty;

                //serviceData tsgResult order 判断订单状态
                if (!serviceDataBody.Keys.Contains("tsgResult"))
                {
                    Debug.LogError("PAYLOG CreateOrder Callback tsgResult Error");
                    return;
                }

                if (!serviceDataBody["tsgResult"].Keys.Contains("order"))
                {
                    Debug.LogError("PAYLOG CreateOrder Callback order Error");
                    return;
                }

                // An absent orderId yields an empty string, which CheckOrder still sends.
                string tMp = serviceDataBody["tsgResult"]["order"].Keys.Contains("orderId")
                    ? serviceDataBody["tsgResult"]["order"]["orderId"].ToString()
                    : string.Empty;


                // Each order gets its own timer registered with TimerManager. It is kept in
                // this.timer for TimerStart, and its ticks poll this order's id through CheckOrder
                // until CheckOrder removes it.
                Timer timer = new Timer(2000, 10);
                SingletonMono<TimerManager>.Instance.AddTimer(timer);
                this.timer = timer;

                timer.AddEventListener(() =>
                {
                    CheckOrder(tMp, action, timer);
                });

                // Replaced on every successful order, so it starts the latest order's timer.
                BeginCheckOrder = () =>
                {
                    timer.Start();
                };

                // The UI gets the payment link once polling is set up; polling does not start
                // until BeginCheckOrder (or TimerStart) is invoked.
                if (OnOrderCreateSuccess != null)
                {
                    OnOrderCreateSuccess(shortUrl, GetPaymentWay(Bids[selectId][0].paymentCode));
                }
        }, (string str) =>
        {
            // Transport failure: raises the same event as a rejected order, with the failure text
            // in the toast.
            if (OnOrderCreateFailed != null)
            {
                OnOrderCreateFailed();
            }
            Singleton<WindowManager>.Instance.ShowToast(string.Format("订单失败：{0}", str));
        });
    }

    /// <summary>
    /// 协程方式创建订单：订单查到支付成功时 action(true)。
    /// </summary>
    public IEnumerator CreateOrder(int selectId, Action<bool> action)
    {
        // Returns right away. action(true) runs later, only when CheckOrder sees SUCCESS, and is
        // never called with false.
        CreateOrder(selectId, () =>
        {
            if (action != null)
            {
                action(true);
            }
        });
        yield break;
    }

    public void CheckOrder(string orderid,Action action,Timer timer)
    {
        CheckOrderInfoRequest request = new CheckOrderInfoRequest();
        // Polls only for a signed-in user. Otherwise the call does nothing and the timer is left
        // in place.
        if (GetLoginInfo() != null)
        {
            request.orderId =orderid;
            request.userId = loginBusiness.SecondaryToken.userInfo.userId;

            Debug.Log(string.Format("PAYLOG do CheckOrder orderid： {0},userid {1}", orderid, request.userId));

            HTTPController.Instance.CheckOrder(request, (JsonData data) =>
            {
                JsonData orderData = data.Keys.Contains("order") ? data["order"] : null;
                if (orderData == null)
                {
                    Debug.LogError("PAYLOG CheckOrder Callback Order Null");
                    SingletonMono<TimerManager>.Instance.RemoveTimer(timer);
                    return;
                }

                // SUCCESS runs action, stops polling and shows a toast. WAIT2PAY leaves the timer
                // running for the next tick. Any other status, a missing order block or a request
                // failure stops polling.
                string orderInfo = orderData.Keys.Contains("status") ? orderData["status"].ToString() : string.Empty;

                if (orderInfo == "SUCCESS")
                {
                    if(action!=null)
                        action();
                    SingletonMono<TimerManager>.Instance.RemoveTimer(timer);

                    Singleton<WindowManager>.Instance.ShowToast("支付成功");
                }
                else if (orderInfo == "WAIT2PAY")
                {
                    ///不调用停止检查了
                }
                else
                {
                    SingletonMono<TimerManager>.Instance.RemoveTimer(timer);
                    
                    Singleton<WindowManager>.Instance.ShowToast("支付未完成");
                }
                Debug.Log(string.Format("PAYLOG: payment orderid:{0} result : {1}", orderid, orderInfo));
            }, (string failed) =>
            {
                Debug.Log(string.Format("订单支付失败code:{0}", failed));
                Singleton<WindowManager>.Instance.ShowToast("支付未完成");
                SingletonMono<TimerManager>.Instance.RemoveTimer(timer);
            });
        }
    }

    #endregion

    #region 支付结果与界面数据
    /// <summary>
    /// 通知支付结果
    /// </summary>
    public void OnGetPayResult(bool result)
    {
        if (onPayResult != null)
        {
            onPayResult(result);
        }
    }

    /// <summary>
    /// 开始查询最近一次订单的支付结果
    /// </summary>
    public void TimerStart()
    {
        // Does nothing before the first created order. After that it starts the timer of the
        // latest order, the same one BeginCheckOrder starts.
        if (timer != null)
        {
            timer.Start();
        }
    }

    public int GetBidCount()
    {
        return Bids.Count;
    }

    /// <summary>
    /// 第 index 个支付方式的显示名称
    /// </summary>
    public string GetPaymentName(int index)
    {
        // index is not range-checked. Codes without a display name here, including ones mapped by
        // SubPaymentInfo, show as the raw payment code.
        switch (GetPaymentWay(Bids[index][0].paymentCode))
        {
            case PaymentWay.AliPay:
                return "支付宝支付";
            case PaymentWay.WechatPay:
                return "微信支付";
            case PaymentWay.SunPlanPay:
                return "话费支付";
            default:
                return Bids[index][0].paymentCode;
        }
    }

    /// <summary>
    /// 第 index 个定价的价格（元），例如 1990 分为 "19.9"
    /// </summary>
    public string GetPrize(PayType index)
    {
        // PayType is used as an index into Bids. An out-of-range index or an empty entry gives an
        // empty string.
        int i = (int)index;
        if (i < 0 || i >= Bids.Count || Bids[i] == null || Bids[i].Length == 0 || Bids[i][0] == null)
        {
            return string.Empty;
        }
        return (Bids[i][0].amount / 100f).ToString();
    }

    /// <summary>
    /// 首个定价服务的授权时长，写法同 IOSPayDataManager：例如 "购买后有效期：48小时"（未知的周期单位按小时）；
    /// 没有授权信息时为空
    /// </summary>
    public string GetAuthTime()
    {
        // Reads only ServiceInfo[0], the first entry after the reversal in GetSalesPricing.
        // Example: amount 3 with periodUnit DAY gives 购买后有效期：3天, and a missing amount leaves just
        // the unit.
        if (ServiceInfo.Count == 0 || string.IsNullOrEmpty(ServiceInfo[0].mainDeliveryItem))
        {
            return string.Empty;
        }
        JsonData item = JsonMapper.ToObject(ServiceInfo[0].mainDeliveryItem);
        if (!item.IsObject || !item.Keys.Contains("authorization") || item["authorization"] == null)
        {
            return string.Empty;
        }
        JsonData authorization = item["authorization"];
        string amount = authorization.Keys.Contains("amount") && authorization["amount"] != null ? authorization["amount"].ToString() : string.Empty;
        string periodUnit = authorization.Keys.Contains("periodUnit") && authorization["periodUnit"] != null ? authorization["periodUnit"].ToString() : string.Empty;
        var augustName = "小时";
        switch (periodUnit)
        {
            case "HOUR": augustName = "小时"; break;
            case "DAY": augustName = "天"; break;
            case "MONTH": augustName = "月"; break;
        }
        return $"购买后有效期：{amount}{augustName}";
    }

    /// <summary>
    /// 定价结果中的支付编码对应的支付方式
    /// </summary>
    private PaymentWay GetPaymentWay(string paymentCode)
    {
        switch (paymentCode)
        {
            case "ALI_CONTRACT_PAY":
                return PaymentWay.AliPay;
            case "LORMERO_GROUP_V3_CONTRACT_PAY":
                return PaymentWay.WechatPay;
            case "SUNNY_V6_MOBILE_BOSS":
                return PaymentWay.SunPlanPay;
            default:
                // Codes not listed here are resolved by SubPaymentInfo, with null passed on as an
                // empty string.
                return WelvoZa.SubPaymentInfo.GetPaymentWay(paymentCode ?? string.Empty);
        }
    }
    #endregion

}
