using UnityEngine.UI;

/// <summary>
/// 画面设置选项
/// </summary>
public class PictureSetItem : SelectItem<VideoPictureSet>
{
    public Button button;
}
