using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.Web;
//Key: channelId	 Type:String		 Required:Y	
//Description:渠道号

//Key: userId	 Type:String		 Required:Y	
//Description:用户ID

//Key: request	 Type:String		 Required:Y	
//Description:Json串提交信息，JsonMap<goodsId,columnInfo>

//货品信息
//Key: goodsId	 Type:String		 Required:Y	
//Description:商品ID

//Key: goodsType	 Type:String		 Required:Y	
//Description:资源类型

//Key: serviceCode	 Type:String		 Required:N	
//Description:业务类型码，传”V2_PORTAL”
/// <summary>
/// 查询定价策略 价格
/// </summary>
[Serializable]
public class GetSalesPricingRequest
{
    /// <summary>
    /// Only goodsId, goodsType and goodsProperties are placed in the query by ToString. userId,
    /// channelId, count and price are not.
    /// </summary>
    public string userId; //用户ID         imei
    public string channelId; //渠道ID

    public int count; //购买数量
    public int price; //货品价格，默认0

    public string goodsId; //商品ID         vid//应用市场是uri

    public string goodsType; //资源类型         assetId,	SERIES（系列）,	ASSET（资产）,	CHANNEL（渠道）,LIVE（直播节目ID）PRODUCT-资产包
    public string serviceCode; //业务类型码，传”V2_PORTAL”
    public Dictionary<string, string> goodsProperties;//商品属性  下液会用到【封装原URL中的productCode】  id productCod

    /// <summary>
    /// goodsProperties is optional. When null it is left out of the request JSON.
    /// </summary>
    public GetSalesPricingRequest(string _goodsId, string _goodsType, Dictionary<string, string> _goodsProperties = null)
    {
        this.goodsId = _goodsId;
        this.goodsType = _goodsType;
        this.goodsProperties = _goodsProperties;
    }


    /// <summary>
    /// Builds a single-element JSON array of {goodsId, goodsType[, goodsProperties]}, URL-encodes
    /// it and sends it as "?request=...".
    /// </summary>
    public override string ToString()
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("goodsId", goodsId);
        param.Add("goodsType", goodsType);
        if(goodsProperties!=null)
        {
            // goodsProperties is serialized to a JSON string and then nested as a string value, so
            // the map becomes JSON inside JSON.
            param.Add("goodsProperties",JsonMapper.ToJson(goodsProperties));
        }
        // The array form matters, because the request carries a list of goods even when there is
        // one.
        return string.Format("?request={0}", HttpUtility.UrlEncode(JsonMapper.ToJson(new Dictionary<string,string>[]{param})));
    }
}
