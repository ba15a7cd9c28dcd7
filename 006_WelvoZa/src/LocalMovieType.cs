/// <summary>
/// 本地视频的存储位置：内部存储、外接存储（按钮下标与取值一致）
/// </summary>
public enum LocalMovieType
{
    @internal,
    external
}
