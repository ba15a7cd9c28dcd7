/*
 * Reply that holds the list of live-match programs.
 */
using System;
using System.Collections.Generic;

namespace WelvoZa
{
    /// <summary>
    /// 赛事列表 (直击赛场)
    /// </summary>
    [Serializable]
    public class LivingMatchModel
    {
        public List<PendantProgramModel> livingMatchDataList;
    }
}
