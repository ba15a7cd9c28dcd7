using System.Collections.Generic;
using WelvoZa;

/// <summary>
/// The video the player is to play: filled through the Set methods (each returns the source, so
/// calls chain) and handed to the player with Save().
/// </summary>
public class VideoSource
{
    public string contId;
    public string assetId;
    public string name;
    public string mgdbId;
    /// <summary>
    /// Series (episode list) content id; empty for a single program.
    /// </summary>
    public string EpsID;
    public string EpsAssetID;
    public string url;
    public string pictureUrl;
    public string msg;
    public string contentType;
    public string Location;
    public string M3U8Info;
    public string MediaSize;
    public float Duration;
    public int seekTime;
    public int episode;
    /// <summary>
    /// Milliseconds; 0 when the program has no start (on demand).
    /// </summary>
    public long startTime;
    public long endTime;
    public bool isTV;
    public bool isAutoplay;
    public PlaySourceEnum sourceEnum;
    public PlayModeEnum mode;
    public PlayTypeEnum playType;
    public ResolutionType resolutionType;
    public List<UrlInfoModel> urlinfos;
    public ActionModel dataAction;
    /// <summary>
    /// Set by Save(): one id per play, sent with the play requests.
    /// </summary>
    public string PlaySession;

    public PlayModeEnum playModeEnum
    {
        get { return mode; }
    }

    public VideoSource SetContId(string contId)
    {
        this.contId = contId;
        return this;
    }

    public VideoSource SetAssetId(string assetId)
    {
        this.assetId = assetId;
        return this;
    }

    public VideoSource SetName(string name)
    {
        this.name = name;
        return this;
    }

    public VideoSource SetMgdbId(string mgdbId)
    {
        this.mgdbId = mgdbId;
        return this;
    }

    /// <summary>
    /// The series id of the program (EpsID).
    /// </summary>
    public VideoSource SetMId(string mId)
    {
        this.EpsID = mId;
        return this;
    }

    public VideoSource SetEpsAssetID(string epsAssetID)
    {
        this.EpsAssetID = epsAssetID;
        return this;
    }

    public VideoSource SetUrl(string url)
    {
        this.url = url;
        return this;
    }

    public VideoSource SetPictrue(string pictureUrl)
    {
        this.pictureUrl = pictureUrl;
        return this;
    }

    public VideoSource SetMsg(string msg)
    {
        this.msg = msg;
        return this;
    }

    public VideoSource SetContentType(string contentType)
    {
        this.contentType = contentType;
        return this;
    }

    public VideoSource SetLocation(string location)
    {
        this.Location = location;
        return this;
    }

    public VideoSource SetM3U8Info(string m3U8Info)
    {
        this.M3U8Info = m3U8Info;
        return this;
    }

    public VideoSource SetMediaSize(string mediaSize)
    {
        this.MediaSize = mediaSize;
        return this;
    }

    public VideoSource SetDuration(float duration)
    {
        this.Duration = duration;
        return this;
    }

    /// <param name="seekTime">milliseconds</param>
    public VideoSource SetSeekTime(int seekTime)
    {
        this.seekTime = seekTime;
        return this;
    }

    public VideoSource SetEpisode(int episode)
    {
        this.episode = episode;
        return this;
    }

    /// <summary>
    /// Episode as the history records keep it (text); text that is not a number gives 0.
    /// </summary>
    public VideoSource SetEpisode(string episode)
    {
        int.TryParse(episode, out this.episode);
        return this;
    }

    public VideoSource SetStartTime(long startTime)
    {
        this.startTime = startTime;
        return this;
    }

    public VideoSource SetEndTime(long endTime)
    {
        this.endTime = endTime;
        return this;
    }

    public VideoSource SetIsTV(bool isTV)
    {
        this.isTV = isTV;
        return this;
    }

    public VideoSource SetSourceEnum(PlaySourceEnum sourceEnum)
    {
        this.sourceEnum = sourceEnum;
        return this;
    }

    public VideoSource SetMode(PlayModeEnum mode)
    {
        this.mode = mode;
        return this;
    }

    public VideoSource SetPlayType(PlayTypeEnum playType)
    {
        this.playType = playType;
        return this;
    }

    public VideoSource SetResolutionType(ResolutionType resolutionType)
    {
        this.resolutionType = resolutionType;
        return this;
    }

    public VideoSource SetUrlInfos(List<UrlInfoModel> urlinfos)
    {
        this.urlinfos = urlinfos;
        return this;
    }

    public VideoSource SetDataAction(ActionModel dataAction)
    {
        this.dataAction = dataAction;
        return this;
    }

    /// <summary>
    /// The page the player was opened from: the location given by the opener, else the page of
    /// the action that opened it.
    /// </summary>
    public string CurrentPlayerPageID()
    {
        if (!string.IsNullOrEmpty(Location))
        {
            return Location;
        }
        return dataAction?.@params?.pageID ?? string.Empty;
    }

    /// <summary>
    /// Makes this the current video of the player.
    /// </summary>
    public void Save()
    {
        VideoSourceAdapter.SaveVideoSource(this);
    }

    public override string ToString()
    {
        return string.Format("contId={0} assetId={1} name={2} source={3} url={4} seek={5}", contId, assetId, name, sourceEnum, url, seekTime);
    }
}
