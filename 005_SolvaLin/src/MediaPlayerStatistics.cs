/*
 * Private string codes for player events; the first-frame, end and sub-session values equal the
 * types set by the matching player event constructors.
 */
namespace SolvaLin
{
    public class MediaPlayerStatistics
    {
        private const string Heartbeat = "60000000";
        private const string FirstFrame = "56000004";
        private const string PlayerError = "58000000";
        private const string PlayerStuck = "56000015";
        private const string PlayerEnd = "70000000";
        private const string PlaySubSession = "57000000";
    }
}
