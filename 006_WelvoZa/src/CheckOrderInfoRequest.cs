using System;
using System.Collections.Generic;
using UnityEngine;
using System.Web;
using LitJson;
using Newtonsoft.Json;

//Key: userId	 Type:String		 Required:Y	
//Description:用户ID

//Key: orderId	 Type:String		 Required:Y	
//Description:订单号

//Key: frontcallback	 Type:Boolean		 Required:Y	
//Description:是否前端回调

//Key: bossResult	 Type:String		 Required:N	
//Description:BOSS返回的村信息bossResult
/// <summary>
/// 查询订单 
/// </summary>
public class CheckOrderInfoRequest{

    public string userId;
    public string orderId;
    public override string ToString()
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("userId", userId);
        param.Add("orderId", orderId);
        // Unlike the pricing request, this sends a plain JSON object, not an array, URL-encoded
        // under "request".
        return string.Format("?request={0}", HttpUtility.UrlEncode(JsonMapper.ToJson(param)));
    }
}
