/*
 * Request and response models for purchase history, pricing, bidding and content search.
 * SalePriceRequest and GetSalesPricingRequest both describe a pricing query: the first fills user
 * id, channel id and phone number from the login state when constructed, and the second renders
 * only goods id, type and properties into a URL query string. The pricing response nests
 * per-payment entries with charge, rate and delivery details, BidModel carries an amount and
 * payment code with an untyped extra-info object, and HotwordRequest fills app details from the
 * Unity application at construction.
 */
using UnityEngine.Networking;
using ZalteRia;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// Purchase history response: one entry per program, with its authorisation status,
    /// authorisation window and pictures.
    /// </summary>
    public class PurchaseVideoModel
    {
        public List<PurchasedProgramModel> purchasedProgramList;
    }

    public class PurchasedProgramModel
    {
        /// <summary>
        /// 每一集的订购时间
        /// </summary>
        public string orderTime;
        /// <summary>
        /// 影片名字
        /// </summary>
        public string programName;
        /// <summary>
        /// 1：子集
        /// 3：介绍电影
        /// </summary>
        public long programType;
        /// <summary>
        /// 影片ID，可以用他查询详情
        /// </summary>
        public string programId;
        public string mgdbId;
        /// <summary>
        /// 该用户是否对该影片拥有播放权
        /// 1表示无权播放用户，用户需要订购或观看会员才可以进行播放
        /// 2表示用户合法,用户执行播放无障碍
        /// 其他情况为数据异常，需要拉详情时，来进行播放
        /// </summary>
        public string authStatus;
        public AuthDateModel authDate;
        public PictureURLModel pictureURL;
        public string actionType;
        /// <summary>
        /// actionId has no access modifier, so it is private, and Newtonsoft neither reads nor
        /// writes it without an attribute.
        /// </summary>
        string actionId;
    }

    public class AuthDateModel
    {
        public string startTime;
        public string endTime;
    }

    public class PictureURLModel
    {
        public string hignResolutionJpg;
        public string lowResolutionJpg;
    }





    public class SalePriceRequest
    {
        public string userId;
        /// <summary>
        /// This initializer runs on every construction, including the private parameterless one, so
        /// each request asks GlobalConstant for the channel id at creation time; count starts at 1.
        /// </summary>
        public string channelId = GlobalConstant.GetChannelId();
        public int count = 1;
        public string GoodsId;
        [Newtonsoft.Json.JsonProperty]
        internal string GoodsType;
        [Newtonsoft.Json.JsonProperty]
        internal Dictionary<string, string> GoodsProperties;
        /// <summary>
        /// Nullable, so price stays null until assigned, unlike count.
        /// </summary>
        public int? price;
        public string serviceCode;
        /// <summary>
        /// Private, so outside code must go through one of the goods-id constructors.
        /// </summary>
        SalePriceRequest()
        {
        }

        /// <summary>
        /// A call with just goodsId and goodsType binds here rather than to the overload below,
        /// because C# prefers the candidate that needs no default argument. This overload always
        /// builds a fresh property map holding the goods id as resourceId, a fixed resourceType and
        /// the phone number.
        /// </summary>
        public SalePriceRequest(string goodsId, string goodsType)
        {
            // When no user is logged in, userId is set to null instead of reading secondTokenData.
            userId = AccountManager.Instance.IsLogin ? AccountManager.Instance.secondTokenData.userId : null;
            GoodsProperties = new Dictionary<string, string>();
            GoodsId = goodsId;
            GoodsType = goodsType;
            GoodsProperties.Add("resourceId", goodsId);
            GoodsProperties.Add("resourceType", "POMS_PROGRAM_ID");
            // When logged out the phoneNumber key is still added, with a null value.
            GoodsProperties.Add("phoneNumber", AccountManager.Instance.IsLogin ? AccountManager.Instance.secondTokenData.mobile : null);
        }

        /// <summary>
        /// Reached only when a third argument is passed. It keeps the caller's dictionary itself
        /// rather than a copy, so the phoneNumber entry added below also appears in the caller's
        /// map, and Dictionary.Add throws if that map already has a phoneNumber key.
        /// </summary>
        public SalePriceRequest(string goodsId, string goodsType, Dictionary<string, string> _goodsProperties = null)
        {
            userId = AccountManager.Instance.IsLogin ? AccountManager.Instance.secondTokenData.userId : null;
            GoodsId = goodsId;
            GoodsType = goodsType;
            GoodsProperties = _goodsProperties;
            GoodsProperties.Add("phoneNumber", AccountManager.Instance.IsLogin ? AccountManager.Instance.secondTokenData.mobile : null);
        }

    }

    public class SalePriceModel
    {
        public string resultCode;
        public string resultDesc;
        public string errorCode;
        /// <summary>
        /// pricing is kept as a raw JObject, so its contents are read by key rather than bound to a
        /// model; prices is bound to PricingModel entries.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject pricing;
        public List<PricingModel> prices;
    }

    public class PricingModel
    {
        public string resultCode;
        public string resultDesc;
        public string errorCode;
        public ServiceInfoModel serviceInfo;
        public int count;
        public int lastPrice;
        public DeliveryItemModel mainDeliveryItem;
        public List<PaymentModel> payments;
        public List<DeliveryItemModel> extDeliveryItems;
        public List<PromotionModel> promotions;
    }

    public class ServiceInfoModel
    {
        public string code;
        public string name;
        public string desc;
        public string price;
        public bool repeatSubscriptionSupport;
        public bool autoSubscriptionSupport;
        public bool supportProlongAuth;
        public bool supportRefund;
        /// <summary>
        /// These two are typed object, unlike the DeliveryItemModel members of PricingModel, so
        /// Newtonsoft stores whatever JSON arrives as a generic token or primitive.
        /// </summary>
        public object mainDeliveryItem;
        public object extDeliveryItems;
        public string salesType;
    }

    public class DeliveryItemModel
    {
        /// <summary>
        /// 名匹处理动作元素名称
        /// </summary>
        public string name;
        /// <summary>
        /// 名匹处理器的对象类路径
        /// </summary>
        public string handler;
        public string desc;
        /// <summary>
        /// 额外数据,用于不同的开通类型
        /// </summary>
        public DeliveryItemDataModel data;
        public AuthorizationModel authorization;
        public bool beforehandSupport;
        public bool revokeDeliverySupport;
        public bool revokeScheduleSupport;
    }

    public class DeliveryItemDataModel
    {
        public string traceId;
        public string resource_id;
        public string resource_type;
        public string cpCode;
        public string opCode;
    }

    public class AuthorizationModel
    {
        /// <summary>
        /// 授权类型
        /// none-无授权，产品类型
        /// firsttime-首次授权
        /// fullmonth-自然月
        /// fullweek-自然周
        /// fullday-自然日
        /// prolong-续期，续期类型
        /// </summary>
        public string authType;
        /// <summary>
        /// 计费周期单位
        /// day-自然日
        /// week-自然周
        /// month-自然月
        /// year-自然年
        /// hour-小时
        /// minute-分钟
        /// second-秒
        /// </summary>
        public string periodUnit;
        /// <summary>
        /// 周期数值
        /// 计费周期的数量，如2小时，那上面的周期单位就是hour，周期数值设置为2
        /// </summary>
        public int amount;
        /// <summary>
        /// 生效时间
        /// 相对当前时间，单位秒
        /// </summary>
        public int effectOn;
        /// <summary>
        /// 失效时间
        /// 绝对时间，格式：yyyyMMddHHmmss
        /// </summary>
        public int expireOn;
        /// <summary>
        /// 授权有效时间
        /// 用于权益产品，最为播放的凭证
        /// 绝对时间，格式：yyyyMMddHHmmss
        /// </summary>
        public int validTimeSecond;
    }

    public class PaymentModel
    {
        /// <summary>
        /// 计费点唯一编码
        /// </summary>
        public string code;
        /// <summary>
        /// 计费点名称
        /// </summary>
        public string name;
        /// <summary>
        /// 计费账户类型，定义如下：
        /// mobile：手机SIM卡计费
        /// chargeCard：移动充值卡计费
        /// gameCard：游戏卡计费
        /// giftCard：礼品卡计费
        /// alipay：支付宝计费
        /// wechar：微信计费
        /// creditCard：信用卡计费
        /// debitCard：借记卡计费
        /// serialNumberCard: 银联卡计费
        /// reward: 赠送
        /// qq: qq计费
        /// cdkey: 兑换码
        /// score: 积分
        /// coupon: 优惠券
        /// experienceDay: 体验天数
        /// </summary>
        public string accountType;
        public bool mixable;
        /// <summary>
        /// 该计费点是否支持连续包月
        /// </summary>
        public bool autoSubscriptionSupport;
        /// <summary>
        /// 支持的设备类型，如果不传表示支持所有
        /// 10：Invalid
        /// 11：ALL
        /// 20：Android
        /// 22：ios
        /// 40："Phone"
        /// 。。。
        /// </summary>
        public List<string> terminalSupport;
        /// <summary>
        /// 支持的运营商，如果不传表示支持所有
        /// 0：未识别
        /// 1：移动IMSI
        /// 2：联通IMSI
        /// 3：电信IMSI
        /// 11：移动IMEI
        /// 12：联通IMEI
        /// 13：电信IMEI
        /// </summary>
        public List<string> carrierSupport;
        /// <summary>
        /// 支付金额，以分为单位
        /// </summary>
        public int amount;
        /// <summary>
        /// 下游计费内容
        /// </summary>
        public ChargeModel charge;
        /// <summary>
        /// 支付比率
        /// </summary>
        public RateModel rate;
        /// <summary>
        /// 支付点包含的交付元素
        /// </summary>
        public List<DeliveryItemDataModel> payDeliveryItems;
    }

    public class ChargeModel
    {
        /// <summary>
        /// CP编码
        /// </summary>
        public string cpCode;
        /// <summary>
        /// 下游计费类型枚举，如下：
        /// YYDF：月支付分成
        /// CXKT：超享开通，开通后结算
        /// TCFC：套餐费称
        /// KTDF：开通分成
        /// CXYYF：超享语音费称
        /// CXSRF：超享税率费称
        /// ZZF：增值费
        /// </summary>
        public string operType;
        /// <summary>
        /// 下游计费运营商编码
        /// </summary>
        public string operCode;
        /// <summary>
        /// 下游计费计费产品编码
        /// </summary>
        public string productId;
    }

    public class RateModel
    {
        /// <summary>
        /// 分成比例，支付比率里面的分子，如对应1:0.7中1
        /// </summary>
        public int numerator;
        /// <summary>
        /// 分成比例，支付比率里面的分母，如对应1:0.7中0.7，对应的就是70
        /// </summary>
        public int denominator;
        /// <summary>
        /// 备注
        /// </summary>
        public string desc;
    }

    public class PromotionModel
    {
        public string code;
    }





    [System.Serializable]
    public class GetSalesPricingRequest
    {
        public string userId;
        /// <summary>
        /// 渠道ID
        /// </summary>
        public string channelId;
        /// <summary>
        /// count and price are plain ints, so they are 0 unless set after construction.
        /// </summary>
        public int count;
        /// <summary>
        /// 商品价格
        /// </summary>
        public int price;
        public string goodsId;
        public string goodsType;
        public string serviceCode;
        /// <summary>
        /// 用户传入的商品请求上下文, 非命名卡号用于计费
        /// key.resourceId--资源ID
        /// key.resourceType--资源类型
        /// {"key.resourceId": "123456","key.resourceType": "POMS_PROGRAM_ID"}
        /// </summary>
        public Dictionary<string, string> goodsProperties;

        /// <summary>
        /// Only goods id, type and properties are set here; channelId, count, price, userId and
        /// serviceCode stay at their defaults unless assigned later.
        /// </summary>
        public GetSalesPricingRequest(string _goodsId, string _goodsType, Dictionary<string, string> _goodsProperties = null)
        {
            goodsId = _goodsId;
            goodsType = _goodsType;
            goodsProperties = _goodsProperties;
        }

        /// <summary>
        /// Builds a one-element array holding goodsId, goodsType and, when present,
        /// goodsProperties, serializes it with LitJson, escapes it as UTF-8 and returns it after
        /// "?request=". The other fields never reach the string. With goodsId "A", goodsType "B"
        /// and no properties, the JSON before escaping is [{"goodsId":"A","goodsType":"B"}].
        /// </summary>
        public override string ToString()
        {
            var dic1 = new Dictionary<string, string>();
            dic1.Add("goodsId", goodsId);
            dic1.Add("goodsType", goodsType);
            if (goodsProperties != null)
            {
                // The properties map is serialized to a JSON string first, so it lands in the
                // outer JSON as a quoted string, not as a nested object.
                dic1.Add("goodsProperties", LitJson.JsonMapper.ToJson(goodsProperties));
            }
            Dictionary<string, string>[] dicArray = { dic1 };
            return string.Format("?request={0}", UnityWebRequest.EscapeURL(LitJson.JsonMapper.ToJson(dicArray), System.Text.Encoding.UTF8));
        }

    }




    public class BidModel
    {
        /// <summary>
        /// 定价接口返回的payments.amount
        /// </summary>
        [Newtonsoft.Json.JsonProperty("amount")]
        public int amount { get; set; }
        /// <summary>
        /// 定价接口返回的payments.code
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentCode")]
        public string paymentCode { get; set; }
        /// <summary>
        /// Typed as object, so whatever instance is assigned is written out with the members of its
        /// runtime type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("extInfo")]
        public object extInfo { get; set; }
    }

    public class BidExtInfoALI_PAYModel
    {
        [Newtonsoft.Json.JsonProperty("appName")]
        public string appName;
        [Newtonsoft.Json.JsonProperty("phoneNum")]
        public string phoneNum;
        [Newtonsoft.Json.JsonProperty("productCode")]
        public string productCode;
        /// <summary>
        /// userId is a property while its neighbours are fields; all four are written under the
        /// names given in their attributes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("userId")]
        public string userId { get; set; }
    }

    public class BidExtInfoSUNNY_V6_MOBILE_BOSSModel
    {
        /// <summary>
        /// 测试传false
        /// 1接口传true
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isWebSDK")]
        public bool isWebSDK;
        /// <summary>
        /// These members have no attributes and are written under their own names; only isWebSDK
        /// has an explicit name, and it matches the field.
        /// </summary>
        public string phoneNum;
        public string appName;
        //VR业务
        public string productId;
        //context.properties.get("com.boss.jzAreaCode")
        public string cpCode;
        //context.properties.get("com.boss.spOper")
        public string operCode;
        //上海话费支付用固定值C03 ctx.serviceCode
        public string operType;
        //上海话费支付填主动退订的地址 SUNNY_IQIYI_B
        public string type;
        public string failReturnUrl;
    }

    public class BidExtInfoV3_CONTRACT_PAYModel
    {
        public string appName;
        public string passId;
        public string phoneNum;
        public string productCode;
        public string userId;
        //微信/支付宝，支付渠道类型
        public string type;
        //微信传WX，支付宝传AL，连续微信 传JRWX，连续支付宝 传JRAL
        public string bankCode = "WX";
    }

    public class ChannelSearchRequest
    {
        /// <summary>
        /// 1全部
        /// 2剧集
        /// 3电影
        /// 4纪录片
        /// 6动漫
        /// 7综艺
        /// 8音乐
        /// 9娱乐
        /// 10体育
        /// 12新闻短视频
        /// </summary>
        public string mediaType;
        /// <summary>
        /// 1 最受欢迎
        /// 2 最近热播
        /// 3 新剧上线
        /// </summary>
        public string rankingType;
        /// <summary>
        /// 付款状态 1 免费 2 VIP 不传全部
        /// </summary>
        public string payType;
        public string mediaArea;
        public string mediaShape;
        /// <summary>
        /// 年份范围
        /// 2005-2010/2010-2016……
        /// </summary>
        public string mediaYear;
        public string mediaChu;
        /// <summary>
        /// pageStart 1 and pageNum 10 apply unless the caller overwrites them.
        /// </summary>
        public int pageStart = 1;
        public int pageNum = 10;
    }

    [System.Serializable]
    public class ChannelCategoryData : BaseData
    {
        /// <summary>
        /// 栏目ID
        /// </summary>
        public string packId;
        /// <summary>
        /// 内容展示类型
        /// </summary>
        public string contDisplayType;
        /// <summary>
        /// 付费类型
        /// </summary>
        public List<string> payType;
        /// <summary>
        /// 媒资年份
        /// </summary>
        public List<string> mediaYear;
        /// <summary>
        /// 排行类型
        /// </summary>
        public List<string> rankingType;
        /// <summary>
        /// 媒资类型
        /// </summary>
        public List<string> mediaType;
        /// <summary>
        /// 媒资地区
        /// </summary>
        public List<string> mediaArea;
    }


    /// <summary>
    /// Hot-word response: a default word plus typed groups, each of which may carry a word list, a
    /// video list or a single program.
    /// </summary>
    public class HotwordModel
    {
        public string defaultWord;
        public List<HotwordTypeModel> hotwords;
    }

    public class HotwordTypeModel
    {
        public string type;
        public string smallPic;
        public string bigPic;
        public List<HotwordDetailModel> hotwordList;

        public string h5Url;
        public string advertismentName;
        public string pageId;
        public string page1;
        public string page2;
        public List<PortalContentVOModel> videoList;
        public PortalContentVOModel program;
        public string programDisplayType;
    }

    public class HotwordDetailModel
    {
        public int rank;
        public int rankChange;
        public string tip;
        public string word;
        public string url;
        public string note;
    }
    internal class HotwordRequest : BaseRequest<HotwordRequest>
    {
        public string appVersion = UnityEngine.Application.version;
        public string copyrightTerminal = "2-ios-11.4.1";
        /// <summary>
        /// Serialized under the key "ct" rather than channeltype.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ct")]
        public string channeltype = "vr";
        public string appName = UnityEngine.Application.productName;
        public string sid;
        public string more;
        public string msisdn;
        /// <summary>
        /// 当前登录用户ID
        /// </summary>
        public string clientId;
        /// <summary>
        /// 设备IMEI或deviceId
        /// </summary>
        public string imei;
        /// <summary>
        /// 符合自媒体控制规则的用户ID
        /// </summary>
        public string userId;
        public string contType;
    }
}
