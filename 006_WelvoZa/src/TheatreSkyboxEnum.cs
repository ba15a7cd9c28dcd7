/// <summary>
/// 影院天空盒
/// </summary>
public enum TheatreSkyboxEnum
{
    Theatre,
    TheatreLight,
    TV,
}
