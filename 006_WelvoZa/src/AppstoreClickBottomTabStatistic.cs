/*
 * Uploads an Appstore bottom-tab click. After base.Upload it stamps the time, wraps type, time and
 * the page parameters in a flat string dictionary, and sends the JSON to Java as a
 * native_action_vr custom event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using IxvoRa.Class;

/// <summary>
/// appstore底部tab页面点击统计数据类
/// </summary>
public class AppstoreClickBottomTabStatistic : AbstractQualityStatistics<AppstoreClickBottomTabStatisticData>
    {
        /// <summary>
        /// 上传，具体实现
        /// </summary>
        /// <param name="uploadData"></param>
        public override void Upload(AppstoreClickBottomTabStatisticData uploadData)
        {
            base.Upload(uploadData);
            // Overwrites any eventTs the caller set with the upload-time value.
            data.eventTs = CommonUtils.GetTimeStampMiliseconds().ToString();
            Dictionary<string, string> unifyparams = new Dictionary<string, string>();
            unifyparams.Add("type", data.type);
            unifyparams.Add("eventTs", data.eventTs);
            // The params object becomes escaped JSON text, and the outer serializer escapes it
            // again. {"index":"1"} therefore appears as "{\\\"index\\\":\\\"1\\\"}" inside the
            // sent string.
            unifyparams.Add("params", JsonMapper.ToJson(data.@params).Replace("\"", "\\\""));

            string json = JsonMapper.ToJson(unifyparams);
            Debug.Log("XYZ AppstoreClickBottomTabStatistic :" + json);

            Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
        }
    }
