/// <summary>
/// 画面尺寸: 影院内的缩放档位, 以及手机播放的平面(STANDARD)与 VR 空间(SPACE)尺寸
/// </summary>
public enum PlayScaleEnum
{
    Scale_Default,
    Scale_110,
    Scale_90,
    Scale_80,
    STANDARD,
    SPACE,
}
