/// <summary>
/// 清晰度等级, 与播放地址的 rateType 数值相同(从 1 开始)
/// </summary>
public enum ResolutionType
{
    Fluent = 1,
    Standard = 2,
    High = 3,
    SuperHigh = 4,
    _2K = 5,
    _4K = 6,
    HDR = 7,
    _4KTV = 8,
}
