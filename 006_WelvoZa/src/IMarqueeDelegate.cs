/// <summary>
/// 轮播数据代理: MarqueeGroup 由它取得 Cell 的总数与每个下标的 Cell
/// </summary>
public interface IMarqueeDelegate
{
    /// <summary>
    /// Cell 总数
    /// </summary>
    int GetMarqueeListCount();

    /// <summary>
    /// 创建并填充下标 index 的 Cell (通常用 group.GetPrefabInstance(group.marqueeCellPrefab))
    /// </summary>
    MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index);
}
