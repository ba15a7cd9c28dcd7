/*
 * Shared base for player events, in which every field is a flat string. The type field has no
 * default, so PlayerClosedEvent, PlayerFirstRenderEvent and PlayerSubSessionEvent set it in their
 * constructors. Fields left null, including Session, Subsession and localDns, are dropped when the
 * object goes through TransferStatisticData.
 */
namespace SolvaLin
{
    public class PlayerBaseEvent : AbstractStatisticEvent
    {
        public string type;
        public string MG_MSG_TIME;
        public string networkType;
        public string ContentId;
        public string jid;
        public string userid;
        public string SourceID;
        public string PlayerID;
        public string contentType;
        public string PlaybackRate;
        public string title;
        public string account;
        public string rateType;
        public string chipSet;
        public string albumId;
        public string epsId;
        public string cellId;
        public string location;
        public string RSSI;
        public string is_autoplay;

        public string Session = null;
        public string Subsession = null;
        public string localDns = null;
    }
}
