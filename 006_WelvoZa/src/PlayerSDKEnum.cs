/// <summary>
/// 播放器SDK
/// </summary>
public enum PlayerSDKEnum
{
    EasyMovieTexturePlayer,
    BitPlayer,
    Svr8KPlayer,
}
