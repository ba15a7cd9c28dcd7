/*
 * Download-finished event record: a timestamp, the shared page parameters and app details in
 * extra.
 */
using UnityEngine;
/// <summary>
/// App下载完成统计数据
/// </summary>
public class AppDownlodaFinishData : AbstractQualityStatisticData
{
    public string eventTs;
    public AppstorenativeParams @params;
    public AppstoreExtra extra;
}
