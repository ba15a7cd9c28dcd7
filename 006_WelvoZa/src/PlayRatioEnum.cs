/// <summary>
/// 画面比例
/// </summary>
public enum PlayRatioEnum
{
    Default,
    Ratio_169,
    Ratio_43,
}
