/*
 * Reply with the live room's extra views, split by kind into three lists; a list missing from the
 * reply stays null.
 */
using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 直播间更多视角数据: 专家讲解直播、精彩回看、解说
    /// </summary>
    [Serializable]
    public class LivingRecommendModel
    {
        public List<LivingRecommendDataModel> explanationList;
        public List<LivingRecommendDataModel> replayList;
        public List<LivingRecommendDataModel> commentaryList;
    }
}
