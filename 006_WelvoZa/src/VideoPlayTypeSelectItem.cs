using UnityEngine.UI;

/// <summary>
/// 循环方式选项
/// </summary>
public class VideoPlayTypeSelectItem : SelectItem<VideoPlayType>
{
    public Button button;
}
