/// <summary>
/// Plain data record deserialized from JSON in ApplicationInit.VideoHistorySkip, where CurrTime
/// must parse as an integer and MId, ContId and ContName feed the video source.
/// </summary>
public class VideoHistoryInfo
{
    public bool IsSelect;
    public string HighResolutionH;
    public string Platform;
    public string NodeId;
    public string Source;
    public string UserId;
    public string ContId;
    public string HighResolutionV;
    public string CurrTime;
    public string LowResolutionH;
    public string UpdateTime;
    public string ContName;
    public string MId;
    public string CreateTime;
    public string Mobile;
    public string LowResolutionV;
    public string TotalTime;
}
