/*
 * Info event record; AppstoreInfoStatistic sends extra only when it is not null.
 */
using UnityEngine;
using System;

/// <summary>
/// Appstore激活数据统计数据
/// </summary>
[System.Serializable]
public class AppstoreInfoStatisticData : AbstractQualityStatisticData
    {
        public string eventTs;
        public AppstorenativeParams @params;
        public AppstoreExtra extra;
    }
