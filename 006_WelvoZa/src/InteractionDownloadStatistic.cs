/*
 * Uploads an interaction download failure event to native_action_vr. Here eventTs is a formatted
 * local date-time to the second, not milliseconds, and nothing is written to the Unity log.
 */
using System;
using System.Collections.Generic;
using LitJson;
using IxvoRa.Class;

/// <summary>
/// 互动下载上报统计
/// </summary>
public class InteractionDownloadStatistic : AbstractQualityStatistics<InteractionDownloadStatisticData>
{
    public override void Upload(InteractionDownloadStatisticData uploadData)
    {
        base.Upload(uploadData);
        data.eventTs = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Dictionary<string, string> unifyparams = new Dictionary<string, string>();
        unifyparams.Add("type", data.type);
        unifyparams.Add("eventTs", data.eventTs);
        // DownloadStatisticParams goes out as escaped JSON text under the params key.
        unifyparams.Add("params", JsonMapper.ToJson(data.eventParams).Replace("\"", "\\\""));

        string json = JsonMapper.ToJson(unifyparams);
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
    }
}
