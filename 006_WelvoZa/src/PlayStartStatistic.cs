/*
 * Uploads a jump to a detail page as a native_action_vr custom event. It carries a millisecond
 * eventTs, the preset type JUMP_DETAIL_PAGE, and eventParams as escaped JSON text.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using IxvoRa.Class;

/// <summary>
/// 底部tab页面跳转详情页统计类
/// </summary>
public class PlayStartStatistic : AbstractQualityStatistics<PlayStartStatisticData>
    {
        /// <summary>
        /// 上传，具体实现
        /// </summary>
        /// <param name="uploadData"></param>
        public override void Upload(PlayStartStatisticData uploadData)
        {
            base.Upload(uploadData);
            // Overwrites any eventTs the caller set.
            data.eventTs = CommonUtils.GetTimeStampMiliseconds().ToString();
            Dictionary<string, string> unifyparams = new Dictionary<string, string>();
            unifyparams.Add("type", data.type);
            unifyparams.Add("eventTs", data.eventTs);
            // StatisticParams is flattened to one string here, so the receiver must parse params a
            // second time.
            unifyparams.Add("params", JsonMapper.ToJson(data.eventParams).Replace("\"", "\\\""));

            string json = JsonMapper.ToJson(unifyparams);
            Debug.Log("PlayStartStatistic：" + json);

            Singleton<JavaObjectContainer>.Instance.Statistic.CallStatic("logCustomEvent", "native_action_vr", json);
        }
    }
