/// <summary>
/// 播放格式(立体): 2D、3D左右、3D上下、3D
/// </summary>
public enum PlayTypeEnum
{
    TwoD,
    ThreeD_LeftRight,
    ThreeD_TopBottom,
    ThreeD,
}
