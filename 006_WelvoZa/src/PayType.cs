/// <summary>
/// 付费商品类型，取值即定价结果中的序号。
/// </summary>
public enum PayType
{
    MOVIE = 0
}
