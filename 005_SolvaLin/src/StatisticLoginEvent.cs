/*
 * Login details that the Android adapter sends as JSON. Because it does not derive from
 * AbstractStatisticEvent, it has no eventTs.
 */
namespace SolvaLin
{
    [System.Serializable]
    public sealed class StatisticLoginEvent
    {
        public string userId;
        public string accountName;
        public string accountType;
        public string loginType = "1"; // 1为自动登录，2为手动登录
    }
}
