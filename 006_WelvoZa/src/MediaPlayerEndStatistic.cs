/*
 * Sends the caller's play-end record as JSON to logQualityEvent. It serializes uploadData itself
 * rather than an inherited data field.
 */
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 播放终止统计数据类
/// </summary>
public class MediaPlayerEndStatistic : AbstractNormalStatistics<MediaPlayerEndStatisticData>
{
    public MediaPlayerEndStatistic()
    {

    }

    public override void Upload(MediaPlayerEndStatisticData uploadData)
    {
        base.Upload(uploadData);

        // Whatever the caller filled in is sent as is; this class adds no fields.
        string str = JsonUtility.ToJson(uploadData);
        Debug.LogError("MediaPlayerEndStatistic" + str);
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
    }
}
