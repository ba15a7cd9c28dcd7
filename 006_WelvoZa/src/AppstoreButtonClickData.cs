/*
 * Button-click event record with the same fields as the download-finished and info records.
 */
using UnityEngine;

/// <summary>
/// Appstore按钮点击数据统计
/// </summary>
public class AppstoreButtonClickData : AbstractQualityStatisticData
    {
        public string eventTs;
        public AppstorenativeParams @params;
        public AppstoreExtra extra;
    }
