using System;

namespace WelvoZa
{
    /// <summary>
    /// 赛事详情: only the description text is read.
    /// </summary>
    [Serializable]
    public class LivingMatchDetailModel
    {
        public string description;
    }
}
