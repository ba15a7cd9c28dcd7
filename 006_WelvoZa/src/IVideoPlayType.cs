/// <summary>
/// 播放格式(2D/3D): 为各播放模式设置网格上的贴图区域
/// </summary>
public interface IVideoPlayType
{
    /// <summary>
    /// Each method sets the texture region for one play mode's mesh.
    /// </summary>
    void SetNormal();

    void SetPanorama();

    void SetHalfPanorama();

    void SetFishEye();

    void Set8K();

    void SetCubemap();
}
