/*
 * Cycles through the trailer list. Each GetNextSource call advances a wrapping index, fetches that
 * trailer's play URL and plays it, and it logs and stops on an empty or failed response.
 */
using System.Collections.Generic;
using LorroLin;
using WelvoZa;

/// <summary>
/// 直播开始前的预告片: 依次循环播放 Trailers，不改变当前视频(直播节目)，倒计时结束后由播放窗口播放直播
/// </summary>
public class TrailerPlayerSource : OnDemandPlayerSource
{
    public List<Trailer> Trailers;

    /// <summary>
    /// Starts at -1 so the first call plays index 0.
    /// </summary>
    private int trailerIndex = -1;

    public override PlaySourceEnum GetSourceEnum()
    {
        return PlaySourceEnum.Trailer;
    }

    /// <summary>
    /// 播放下一个预告片，播到最后一个后从头开始
    /// </summary>
    public override void GetNextSource()
    {
        // An empty list leaves the index unchanged.
        if (Trailers == null || Trailers.Count == 0)
        {
            return;
        }

        // Example: with 3 trailers the index runs 0, 1, 2, 0.
        trailerIndex = (trailerIndex + 1) % Trailers.Count;
        Trailer trailer = Trailers[trailerIndex];
        // A missing trailer or one without an id is skipped for this call only; the index has
        // still moved on.
        if (trailer == null || string.IsNullOrEmpty(trailer.pID))
        {
            return;
        }

        if (!InTheatre)
        {
            // Playback ends go to the current source, so the trailer loop continues here.
            MediaPlayerManager.Instance.currentPlayerSource = this;
        }
        RequestCenter.GetPlayUrlData(trailer.pID, (VideoPlayUrlModel model, VideoPlayUrlResponseType type, string message) =>
        {
            if (model == null || model.UrlInfo == null || string.IsNullOrEmpty(model.UrlInfo.Url))
            {
                MGPLogger.LogError("Trailer play url is empty: " + trailer.pID + " " + message);
                return;
            }
            PlayUrl(model.UrlInfo.Url);
        }, error =>
        {
            MGPLogger.LogError("Get trailer play url failed: " + trailer.pID + " " + error);
        });
    }

    /// <summary>
    /// 预告片不上传播放历史
    /// </summary>
    public override void UploadHistory()
    {
    }
}
