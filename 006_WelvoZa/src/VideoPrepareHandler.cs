/*
 * Places the playhead once a video is prepared. OnVideoPrepared is meant to be subscribed to
 * MediaPlayerManager's OnPreparedToPlayDidChange, and it detaches itself once the position is
 * settled. An explicit seek time stored on VideoWindowManager wins. Otherwise the play history is
 * fetched asynchronously, and OnGetPlayHistory either seeks within the current content, switches
 * to the content last watched, or gives up. Seeks are always passed as fractions of the total
 * length.
 */
using LANMETO.Engine;
using WelvoZa;
using IxvoRa;
using IxvoRa.Class;
using UnityEngine;

public class VideoPrepareHandler
{
    /// <summary>
    /// percent is not read. Example: needSeekTime 30 with a total of 120 seeks to 0.25. A
    /// non-positive total skips the seek to avoid dividing by zero, but needSeekTime is still
    /// cleared and the handler still detached, so that request is dropped. Trial videos take
    /// neither path.
    /// </summary>
    public static void OnVideoPrepared(int percent)
    {
        if (!VideoWindowManager.Instance.isTrialVideo())
        {
            if (VideoWindowManager.Instance.needSeekTime > 0)
            {
                float totalTime = MediaPlayerManager.Instance.mediaPlayer.GetTotalTime();
                if (totalTime > 0)
                {
                    MediaPlayerManager.Instance.currentPlayerSource.Seek(VideoWindowManager.Instance.needSeekTime / totalTime);
                }

                VideoWindowManager.Instance.needSeekTime = 0;
                MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;
            }
            else
            {
                Singleton<BusinessManager>.Instance.GetBusiness<HistoryBusiness>(BusinessName.HistoryBusiness).GetPlayHistoryList(OnGetPlayHistory);
            }
        }
    }

    /// <summary>
    /// History with a zero currTime or totalTime is treated like a missing record, which also keeps
    /// the later division by totalTime from dividing by zero.
    /// </summary>
    private static void OnGetPlayHistory(PlayHistory history)
    {
        Debug.Log("dev++++ OnGetPlayHistory ");
        if (history != null && history.currTime != 0 && history.totalTime != 0)
        {
            LorroLin.MGPLogger.LogInfo("================>>history.contId = {0} cur ContId = {1}", history.contId, VideoWindowManager.Instance.VideoUrlInfo.Content.ContId);
            LorroLin.MGPLogger.LogInfo("================>>videoPlayUrlContId = {0} PID = {1}", VideoWindowManager.Instance.videoPlayUrlContId, VideoWindowManager.Instance.VideoContent.VideoContontPlayingData.PID);


            bool isCurrentEpsVideo = false;

            // The video counts as the current episode only when it has an episode id and the play
            // URL's content id equals the content's serialContentId.
            if (!string.IsNullOrEmpty(VideoSourceAdapter.currentVideo.EpsID) 
                && VideoWindowManager.Instance.videoPlayUrlContId == VideoWindowManager.Instance.VideoUrlInfo.Content.serialContentId )
            {
                isCurrentEpsVideo = true;
            }

            // When the history points at other content, a multi-episode video that is the current
            // episode loads that content and then requests its play URL. The handler stays
            // subscribed on this path, so the next preparation runs it again. In every other case
            // nothing happens.
            if (history.contId != VideoWindowManager.Instance.VideoUrlInfo.Content.ContId)
            {
                if (VideoWindowManager.Instance.VideoContent?.VideoContontDatasInData?.Count > 1
                    && isCurrentEpsVideo
                    )
                {
                    VideoWindowManager.Instance.GetVideoContentData(history.contId, VideoWindowManager.Instance.GetVideoPlayUrl);
                }
            }
            else
            {
                Debug.Log("dev++++ history.currTime " + history.currTime);
                Debug.Log("dev++++ history.totalTime " + history.totalTime);
                // A finished record, with currTime at or past totalTime, restarts from 0.
                // Otherwise, for example at 45 of 90, playback seeks to 0.5.
                if (history.currTime >= history.totalTime)
                {
                    MediaPlayerManager.Instance.currentPlayerSource.Seek(0);
                    MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;
                }
                else
                {
                    MediaPlayerManager.Instance.currentPlayerSource.Seek((float)history.currTime / (float)history.totalTime);
                    MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;

                    // The resume tip appears only outside VR mode. TV_PLAY content with several
                    // episodes names the episode index, falling back to "0" when the playing data
                    // is missing. Both tips offer an action that seeks back to 0.
                    if(LANMETO.Engine.LanmetoManager.SDK.IsVRMode == false)
                    {
                        if (VideoWindowManager.Instance.VideoContent?.VideoContontDatasInData?.Count > 1
                        && VideoWindowManager.Instance.VideoContent.ProgramType == "TV_PLAY"
                        && isCurrentEpsVideo)
                        {
                            string index = VideoWindowManager.Instance.VideoContent?.VideoContontPlayingData?.index.ToString();
                            HintManager.INSTANCE.ShowContinuationTips(string.Format("为您定位到第{0}集{1}，<b><color=#22AAF7>返回开头</color></b>", index ?? "0", MediaPlayerManager.Instance.currentPlayerSource.GetSeekBarCurrentTime()), () =>
                            {
                                MediaPlayerManager.Instance.currentPlayerSource.Seek(0);
                            });
                        }
                        else
                        {
                            HintManager.INSTANCE.ShowContinuationTips(string.Format("为您定位到{0}，<b><color=#22AAF7>返回开头</color></b>", MediaPlayerManager.Instance.currentPlayerSource.GetSeekBarCurrentTime()), () =>
                            {
                                MediaPlayerManager.Instance.currentPlayerSource.Seek(0);
                            });
                        }
                    }
                }
            }


        }
        else
        {
            // Missing or empty history detaches the handler, so it does not run again on later
            // preparations.
            Debug.Log("dev+++ history error");
            LorroLin.MGPLogger.LogError("history error");
            MediaPlayerManager.Instance.OnPreparedToPlayDidChange -= OnVideoPrepared;
        }
    }



}
