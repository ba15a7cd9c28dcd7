/*
 * Uploads an Appstore info event. After base.Upload it stamps eventTs and puts type, time, escaped
 * params and, when present, escaped extra into a string dictionary. It then sends that JSON to
 * Java's logCustomEvent as native_action_vr.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using IxvoRa.Class;

/// <summary>
/// APPSTOREINFO统计数据类
/// </summary>
public class AppstoreInfoStatistic : AbstractQualityStatistics<AppstoreInfoStatisticData>
    {
        /// <summary>
        /// 上传，具体实现
        /// </summary>
        /// <param name="uploadData"></param>
        public override void Upload(AppstoreInfoStatisticData uploadData)
        {
            base.Upload(uploadData);
            // Any eventTs set by the caller is replaced with the upload-time value.
            data.eventTs = CommonUtils.GetTimeStampMiliseconds().ToString();
            Dictionary<string, string> unifyparams = new Dictionary<string, string>();
            unifyparams.Add("type", data.type);
            unifyparams.Add("eventTs", data.eventTs);
            unifyparams.Add("params", JsonMapper.ToJson(data.@params).Replace("\"", "\\\""));

            // When extra is null the payload simply has no extra key; the other three keys are
            // always sent.
            if (data.extra != null)
            {
                unifyparams.Add("extra", JsonMapper.ToJson(data.extra).Replace("\"", "\\\""));
            }

            string json = JsonMapper.ToJson(unifyparams);
            Debug.Log("XYZ AppstoreInfoStatistic :" + json);

            Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
        }
    }
