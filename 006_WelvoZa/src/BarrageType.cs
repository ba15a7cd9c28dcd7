/// <summary>
/// 弹幕显示方式: 平面或三维
/// </summary>
public enum BarrageType
{
    Barrage2D,
    Barrage3D,
}
