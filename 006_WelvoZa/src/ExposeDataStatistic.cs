/*
 * Uploads an exposure event: it stamps eventTs in milliseconds and sends type, time and escaped
 * eventParams as a native_action_vr custom event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using IxvoRa.Class;

/// <summary>
/// 曝光数据统计数据类
/// </summary>
public class ExposeDataStatistic : AbstractQualityStatistics<ExposeDataStatisticData>
{
    public override void Upload(ExposeDataStatisticData uploadData)
    {
        base.Upload(uploadData);
        data.eventTs = CommonUtils.GetTimeStampMiliseconds().ToString();
        Dictionary<string, string> unifyparams = new Dictionary<string, string>();
        unifyparams.Add("type", data.type);
        unifyparams.Add("eventTs", data.eventTs);
        // Quotes are backslash-escaped, so params travels as a string that the receiver must parse
        // a second time.
        unifyparams.Add("params", JsonMapper.ToJson(data.eventParams).Replace("\"", "\\\""));

        string json = JsonMapper.ToJson(unifyparams);
        Debug.Log("ExposeDataStatistic: " + json);

        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
    }
}
