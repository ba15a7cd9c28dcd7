/// <summary>
/// 应用详情页售卖方式显示状态。
/// </summary>
public enum AppShowUIStateEnum
{
    none,
    free,
    vip,
    onsale,
    limited,
    close
}
