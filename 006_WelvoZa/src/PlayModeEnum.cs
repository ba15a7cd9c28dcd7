/// <summary>
/// 播放模式(投影网格): 普通、360全景、180全景、鱼眼、8K全景、立方体贴图、近眼
/// </summary>
public enum PlayModeEnum
{
    Normal,
    Panorama,
    HalfPanorama,
    FishEye,
    _8K_Panorama,
    Cubemap,
    NearEye,
}
