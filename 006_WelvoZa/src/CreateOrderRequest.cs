using System;
using Newtonsoft.Json;
using UnityEngine;

// 请求体  #  	参数名	 字段类型	1	channelId	是	String	渠道号	Y	appName	是	String	应用名	Y	serviceInfo	是	硬件Object	服务信息	Y	goodsInfo	是	Object	商品信息 Y	rawPrice	否	Integer	原始价格	Y	salesPrice	是	Integer	实际价格	N	autoSubscription	是	Boolean	是否开启自动续订，默认为false	N		the package not enabled		promotions	否	String[]	不允许优惠,传空或不传	Y	needDeliver	是	Boolean	是否需要交付	Y	deliveryUserID	是	String	交付系统交付前用户唯一，交付后UserID	Y	userId	是	String	用户在iTV系统的ID,即UUID	Y	deviceId	否	String 终端设备ID	Y
public class CreateOrderRequest
{
    /// <summary>
    /// 外部订单ID
    /// </summary>
    public string externalOrderId;  //服务端提供的自定义订单ID
    /// <summary>
    /// 渠道号
    /// </summary>
    public string channelId;
    /// <summary>
    /// 应用名
    /// </summary>
    public string appName;
    /// <summary>
    /// 交易Token，String类型，从formInfo接口获取
    /// </summary>
    public string formToken;
    /// <summary>
    /// 是否需要对token进行校验，默认为true
    /// </summary>
    public bool needValidateToken;
    /// <summary>
    /// 服务信息
    /// </summary>
    public ServiceBasicInfo serviceInfo;
    /// <summary>
    /// 是否开启自动续订，默认为false，正式环境只支持微信>【0509】
    /// </summary>
    public bool autoSubscription;
    /// <summary>
    /// 是否支持自动续订授权免密码操作
    /// </summary>
    public bool prolongAuthSupport;
    /// <summary>
    /// 表示商品相关信息，由BOSS定义。对于新鑫云BOSS，商品参考w-IPTV_商品解耦，具体属性 CP、CI、CS、CH、CV、CI
    /// </summary>
    public GoodsInfo goodsInfo;
    /// <summary>
    /// 货品原价（分）
    /// </summary>
    public int rawPrice;
    /// <summary>
    /// 货品销售价（分，已扣除优惠金额）
    /// </summary>
    public int salesPrice;
    /// <summary>
    /// 不允许优惠,传空或不传
    /// </summary>
    public string[] promotions;
    /// <summary>
    /// 是否需要交付
    /// </summary>
    public bool needDeliver;
    /// <summary>
    /// 交付系统交付前用户唯一，交付后UserID
    /// </summary>
    public string deliveryUserID;
    /// <summary>
    /// 用户在iTV系统的ID,即UUID
    /// </summary>
    public string userId;
    /// <summary>
    /// 终端设备ID
    /// </summary>
    public string deviceId;
    /// <summary>
    ///苹果使用  苹果app ID
    /// </summary>
    public string iosAppId;
    /// <summary>
    /// 苹果使用 苹果商品ID
    /// </summary>
    public string iosServiceId;
    /// <summary>
    /// 支付回调地址
    /// </summary>
    public string notifyUrl; //支付成功回调
    /// <summary>
    /// 支付成功页面回调地址
    /// </summary>
    public string returnUrl; //支付成功回调
    /// <summary>
    /// 支付取消回调地址
    /// </summary>
    public string cancelUrl;  //支付取消回调
    /// <summary>
    /// 购买商品个数 默认为1
    /// </summary>
    public int count = 1;

    /// <summary>
    /// Sets only the listed fields. count keeps its default of 1, and rawPrice, promotions and the
    /// callback URLs stay unset.
    /// </summary>
    public CreateOrderRequest(string _channelId, string _appName, ServiceBasicInfo _serviceInfo, Bid[] _bids, GoodsInfo _goodsInfo, int _salesPrice
        , bool _needDeliver ,string _userid)
    {
        channelId = _channelId;
        appName = _appName;
        serviceInfo = _serviceInfo;
        goodsInfo = _goodsInfo;
        // salesPrice is in fen, the smallest currency unit, after discounts, matching the rawPrice
        // and salesPrice docs above.
        salesPrice = _salesPrice;
        needDeliver = _needDeliver;
        userId = _userid;
    }
}

#region  请求参数数据
/// <summary>
/// 表示商品相关信息，由BOSS定义。对于新鑫云BOSS，商品参考w-IPTV_商品解耦，
/// 具体属性 CP、CI、CS、CH、CV、CI
/// </summary>
public class GoodsInfo
{
    /// <summary>
    /// The JsonProperty names fix the wire keys, so renaming a C# property does not change the
    /// JSON.
    /// </summary>
    [JsonProperty("id")]
    public string id { get; set; }
    [JsonProperty("type")]
    public string type { get; set; }
    [JsonProperty("properties")]
    public Properties properties { get; set; }
    /// <summary>
    /// 产品编码，由 PaymentBusiness.SetGoods 设置
    /// </summary>
    [JsonProperty("productCode")]
    public string productCode { get; set; }
}

public class Properties
{
    [JsonProperty("productDesc")]
    public string productDesc { get; set; }
    [JsonProperty("phoneNumber")]
    public string phoneNumber { get; set; }
    [JsonProperty("productName")]
    public string productName { get; set; }
}

/// <summary>
/// 服务信息
/// </summary>
public class ServiceInfo
{
    [JsonProperty("mainDeliveryItem")]
    public string mainDeliveryItem;
    [JsonProperty("extDeliveryItems")]
    public string extDeliveryItems;
    [JsonProperty("salesType")]
    public string salesType { get; set; }
    [JsonProperty("code")]
    public string code { get; set; }
    [JsonProperty("price")]
    public int price { get; set; }
    [JsonProperty("name")]
    public string name { get; set; }
    [JsonProperty("desc")]
    public string desc { get; set; }
}

/// <summary>
/// 服务信息
/// </summary>
public class ServiceBasicInfo
{
    [JsonProperty("salesType")]
    public string salesType { get; set; }
    [JsonProperty("code")]
    public string code { get; set; }
    [JsonProperty("price")]
    public int price { get; set; }
    [JsonProperty("name")]
    public string name { get; set; }
    [JsonProperty("desc")]
    public string desc { get; set; }
}

/// <summary>
/// amount is an int. extInfo is a string that can carry one of the BidExtInfo objects below in
/// serialized form.
/// </summary>
public class Bid
{
    [JsonProperty("amount")]
    public int amount { get; set; }
    [JsonProperty("paymentCode")]
    public string paymentCode { get; set; }
    [JsonProperty("extInfo")]
    public string extInfo { get; set; }
}

/// <summary>
/// 支付宝  ALI-id
/// </summary>
public class BidExtInfoALI_PAY
{

    /// <summary>
    /// 合作伙伴唯一ID，网鼎key为华数
    /// </summary>
    [JsonProperty("userId")]
    public string userId { get; set; }

    [JsonProperty("appName")]
    public string appName;

    [JsonProperty("phoneNum")]
    public string phoneNum;

    [JsonProperty("productCode")]
    public string productCode;
}

/// <summary>
/// 移动计费平台 SUNNY-id
/// </summary>
public class BidExtInfoSUNNY_V6_MOBILE_BOSS
{
    [JsonProperty("isWebSDK")]
    public bool isWebSDK;

    /// <summary>
    /// These fields have no JsonProperty, so Newtonsoft.Json uses the field names as written.
    /// </summary>
    public string phoneNum;

    public string appName;

    public string productId;

    public string cpCode;

    public string operCode;

    
    //true-元宝会员，false-绿钻，超级会员，会员
    
    public string operType;

    public string type;

    /// <summary>
    /// 【取值isWebSDK&&返回结果不成功的返回链接，isWebSDK&&返回结果成功的返回链接同returnurl】
    /// </summary>
    public string failReturnUrl;
}

/// <summary>
/// 合同支付 // V3_CONTRACT_PAY-id
/// </summary>
public class BidExtInfoV3_CONTRACT_PAY
{
    public string appName;
    public string passId;
    public string phoneNum;
    public string productCode;
    public string userId;
    /// <summary>
    /// bankCode defaults to "WX" unless set.
    /// </summary>
    public string bankCode = "WX";
}
#endregion
