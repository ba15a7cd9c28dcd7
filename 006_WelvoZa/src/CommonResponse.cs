/*
 * Response model whose VIP expiry, video URL and integer value are read through custom JSON
 * converters, the integer from key "v".
 */
using IxvoRa.Json;
using Newtonsoft.Json;
using System;

public class CommonResponse
{
    /// <summary>
    /// VIP过期时间
    /// </summary>
    [JsonConverter(typeof(MyUnixDateTimeConverter))]
    public DateTime VipExpiredTime { get; set; }


    /// <summary>
    /// 视频URL
    /// </summary>
    [JsonConverter(typeof(EscapeUrlDataConverter))]
    public string videoUrl;

    [Newtonsoft.Json.JsonProperty(PropertyName = "v")]
    [JsonConverter(typeof(ValueTypeNullToDefaultConverter))]
    public int value = 0;
}
