/*
 * Sends an appstore button-click event to the native Android statistics class. Upload stores the
 * data and stamps it with the current millisecond timestamp. It then flattens the data into a
 * string map and calls the static Java logCustomEvent method with the event name
 * "native_action_vr".
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;

public class AppstoreButtonClickDataStatistic : AbstractQualityStatistics<AppstoreButtonClickData>
{
    public override void Upload(AppstoreButtonClickData uploadData)
    {
        base.Upload(uploadData);
        data.eventTs = CommonUtils.GetTimeStampMiliseconds().ToString() ;
        Dictionary<string, string> _params = new Dictionary<string, string>();
        _params.Add("type", data.type);
        _params.Add("eventTs", data.eventTs);
        // The nested params object is serialized to JSON and its quotes are backslash-escaped, so
        // it is carried as one string value in the outer JSON.
        _params.Add("params", JsonMapper.ToJson(data.@params).Replace("\"", "\\\""));
        // extra is optional, and its key is left out of the map when it is null.
        if (data.extra != null)
        {
            _params.Add("extra", JsonMapper.ToJson(data.extra).Replace("\"", "\\\""));
        }

        var json = JsonMapper.ToJson(_params);
        Debug.Log("XYZ AppstoreInfoStatistic :" + json);
        JavaObjectContainer.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
    }
}
