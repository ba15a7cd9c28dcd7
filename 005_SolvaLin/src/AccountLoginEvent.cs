/*
 * Quality-log record for an account login, made of plain string fields, with type set to "4" by
 * default.
 */
namespace SolvaLin
{
    public sealed class AccountLoginEvent : AbstractStatisticEvent
    {
        public string account;
        public string userId;
        public string Logintype;
        public string result;
        public string localDns;
        public string networkType;
        public string loginDuration;
        public string promotionId;
        public string warning;
        public string clientID;
        public string channelID;
        public string type = "4";
        /// <summary>
        /// Local time formatted as text when the object is created; it is kept separate from the
        /// inherited eventTs.
        /// </summary>
        public string timestamp = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
