using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200015F RID: 351
public class VideoDownloadRateGroup : DynamicGroup<VideoDownloadRateItem, SeriesDownRateData>
{
    // Token: 0x040007C1 RID: 1985
    public Sprite firstBg;

    // Token: 0x040007C2 RID: 1986
    public Sprite secondBg;

    // Token: 0x040007C3 RID: 1987
    public bool isDown;

    /// <summary>
    /// Only passes through to the base; firstBg, secondBg and isDown are not read here.
    /// </summary>
    public override void Init(List<SeriesDownRateData> dataList, Action<SeriesDownRateData> onGroupButtonClick)
    {
        base.Init(dataList, onGroupButtonClick);
    }
}
