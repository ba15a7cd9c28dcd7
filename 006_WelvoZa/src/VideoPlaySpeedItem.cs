using UnityEngine.UI;

/// <summary>
/// 倍速选项
/// </summary>
public class VideoPlaySpeedItem : SelectItem<VideoPlaySpeed>
{
    public Button button;
}
