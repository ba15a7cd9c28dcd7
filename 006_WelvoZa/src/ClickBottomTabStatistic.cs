/*
 * Uploads a bottom-tab click in the same way as the Appstore variant, but takes the params value
 * from eventParams. The outgoing type is CLICK_BOTTOM_TAB unless the caller changed it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using IxvoRa.Class;

/// <summary>
/// 底部tab页面点击统计数据类
/// </summary>
public class ClickBottomTabStatistic : AbstractQualityStatistics<ClickBottomTabStatisticData>
    {
        /// <summary>
        /// 上传，具体实现
        /// </summary>
        /// <param name="uploadData"></param>
        public override void Upload(ClickBottomTabStatisticData uploadData)
        {
            base.Upload(uploadData);
            // The millisecond timestamp replaces whatever eventTs the caller set.
            data.eventTs = CommonUtils.GetTimeStampMiliseconds().ToString();
            Dictionary<string, string> unifyparams = new Dictionary<string, string>();
            unifyparams.Add("type", data.type);
            unifyparams.Add("eventTs", data.eventTs);
            // eventParams is escaped into JSON text, so the receiver gets params as a nested
            // string rather than an object.
            unifyparams.Add("params", JsonMapper.ToJson(data.eventParams).Replace("\"", "\\\""));

            string json = JsonMapper.ToJson(unifyparams);
            Debug.Log("ClickBottomTabStatistic :" + json);

            Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
        }
    }
