/*
 * First-frame render event for the player, typed 56000004 by its constructor. It adds start,
 * first-frame and URL-fetch times, video and audio media info, and content pool and recommendation
 * context to the base player fields. All values are strings, so numbers must be formatted before
 * assignment.
 */
namespace SolvaLin
{
    public sealed class PlayerFirstRenderEvent : PlayerBaseEvent
    {

        public string LastSession;
        public string MG_MSG_START_TIME;
        public string MG_MSG_FFRAME_TIME;
        public string MG_MSG_GETURL_TIME;
        public string MG_MSG_PROGRAM_URL;
        public string MG_MSG_MEDIA_INFO_TYPE;
        public string MG_MSG_MEDIA_INFO_VIDEO_CODEC;
        public string MG_MSG_MEDIA_INFO_VIDEO_RESOLUTION;
        public string MG_MSG_MEDIA_INFO_VIDEO_FRAMERATE;
        public string MG_MSG_MEDIA_INFO_VIDEO_BITRATE;
        public string MG_MSG_MEDIA_INFO_AUDIO_CODEC;
        public string MG_MSG_MEDIA_INFO_AUDIO_CHANNELS;
        public string MG_MSG_MEDIA_INFO_AUDIO_SAMPLERATE;
        public string Status;
        public string MG_TOTAL_LOAD_TIME;
        public string MG_URL_LOAD_TIME;
        public string continuousPlayback;
        public string preloadHitStatus;
        public string last_location;
        public string programSourceType;
        public string guessType;
        public string blockId;
        public string channel;
        public string contentPoolId;
        public string contentPoolType;
        public string contentPoolReplaceFrequency;
        public string contentPoolReplaceMode;
        public string contentPoolReplaceStrategy;
        public string isTryPlay;

        /// <summary>
        /// Assigned here because PlayerBaseEvent leaves type null, and a null type would be dropped
        /// from the map.
        /// </summary>
        public PlayerFirstRenderEvent()
        {
            this.type = "56000004";
        }
    }
}
