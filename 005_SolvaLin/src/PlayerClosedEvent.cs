/*
 * Player-closed event that adds quit point, video length, durations and data usage to the base
 * player fields, and sets type to 70000000 on construction.
 */
namespace SolvaLin
{
    public sealed class PlayerClosedEvent : PlayerBaseEvent
    {
        public string MG_MSG_PROGRAM_URL;
        public string video_length;
        public string quit_point;
        public string PlayDuration;
        public string DataUsage;
        public string MG_MSG_PLAYER_VERSION;

        public PlayerClosedEvent()
        {
            this.type = "70000000";
        }
    }
}
