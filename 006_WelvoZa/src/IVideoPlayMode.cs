/// <summary>
/// 播放模式: 选择并设置播放网格
/// </summary>
public interface IVideoPlayMode
{
    PlayModeEnum GetPlayMode();

    void Init(TheatreWindow reference);

    void SetMesh();

    /// <summary>
    /// Hands over the format object that sets texture regions for each mode.
    /// </summary>
    void SetPlayTypeDependence(IVideoPlayType videoPlayType);
}
