/// <summary>
/// Plain data for one video track: frame rate and resolution are stored as strings, and bitrate and
/// rotation as integers.
/// </summary>
public class MGVideoTrack
{
    ///<summary>视频轨道索引</summary>
    public int trackIndex;

    ///<summary>视频轨道名称</summary>
    public string name;

    ///<summary>视频帧率<summary>
    public string frameRate;

    ///<summary>视频分辨率<summary>
    public string resolution;

    ///<summary>视频码率<summary>
    public int bitrate;

    ///<summary>视频旋转角度<summary>
    public int rotation;
}
