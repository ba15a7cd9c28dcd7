/*
 * Sends the caller's play-start record unchanged as JSON to logQualityEvent and also writes it to
 * the Unity log.
 */
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 播放开始统计数据类
/// </summary>
public class MediaPlayerStartStatistic : AbstractNormalStatistics<MediaPlayerStartStatisticData>
{
    public override void Upload(MediaPlayerStartStatisticData uploadData)
    {
        base.Upload(uploadData);

        string str = JsonUtility.ToJson(uploadData);
        Debug.Log("MediaPlayerStartStatistic" + str);
        Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logQualityEvent", str);
    }
}
